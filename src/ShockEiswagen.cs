/*
 * Drives the eiswagen object along a chain of waypoints at random intervals, with an optional stop
 * partway. Awake copies the waypoints from the child objects, then hides the object. Update runs a
 * mode machine. Mode 0 counts down the delay, then places the object at waypoint 0 and shows it.
 * Mode 1 moves it toward the next waypoint. Mode 2 parks it with the lights off, then restarts the
 * motor and melody. Every movement goes through drawCar, which is the only place that writes the
 * transform and the wheel rotation.
 */
using UnityEngine;

public class ShockEiswagen : MonoBehaviour 
{
	public bool shockEiswagenDone;
	
	/// <summary>
	/// minDelay and maxDelay only set the first delay in Awake; later runs use the fixed 350–700 s
	/// range in Update.
	/// </summary>
	public float minDelay = 60;
	public float maxDelay = 180;

	public int mode;
	public float delay;

	public bool allowEiswagenStop = true;
	public bool isOuttro;

	//Eiswagen
	Vector3[] waypointPos;
	Quaternion[] waypointRot;
	GameObject eiswagen;
	Transform reifen1;
	Transform reifen2;
	Transform reifen3;
	Transform reifen4;
	GameObject lights;

	Vector3 currentPos;
	Quaternion currentRotation;
	
	Vector3 destPos;
	Quaternion destRotation;
	Vector3 direction;

	float speed = 3;
	float wheelAngle;
	int destWP;
	int pauseWP;

	MIVEZOAudioSource eiswagenMelodie;
	MIVEZOAudioSource soundMotor;
	
	void Awake() 
	{
		mode = 0;
		
		delay = Random.Range(minDelay, maxDelay);
		
				
		//Waypoints für den Eiswagen auslesen
		Transform waypoints = transform.Find("waypoints");
		waypointPos = new Vector3[waypoints.childCount];
		waypointRot = new Quaternion[waypoints.childCount];
		
		for (int i=0; i<waypointPos.Length; i++)
		{
			// Children must be named pos_00, pos_01 and so on up to childCount-1; a missing name
			// makes Find return null and throws here.
			waypointPos[i] = waypoints.transform.Find("pos_"+i.ToString("00")).position;
			waypointRot[i] = waypoints.transform.Find("pos_"+i.ToString("00")).rotation;
		}
		
		// The positions and rotations are copied as value types, so the waypoint objects can be
		// destroyed after reading.
		Destroy(waypoints.gameObject);
		
		
		//Eiswagen auslesen:
		eiswagen = transform.Find("Eiswagen").gameObject;
		
		reifen1 = eiswagen.transform.Find("reifen1");
		reifen2 = eiswagen.transform.Find("reifen2");
		reifen3 = eiswagen.transform.Find("reifen3");
		reifen4 = eiswagen.transform.Find("reifen4");
		
		lights = eiswagen.transform.Find("lights").gameObject;

		soundMotor = eiswagen.transform.Find("soundMotor").GetComponent<MIVEZOAudioSource>();
		
		eiswagen.SetActive(false);	//deaktivieren

		eiswagenMelodie = eiswagen.GetComponent<MIVEZOAudioSource>();
		
		
	} //Awake
	

	void drawCar()
	{
		eiswagen.transform.position = currentPos;
		eiswagen.transform.rotation = currentRotation;
		
		//Reifen:
		Vector3 rotation = new Vector3(wheelAngle, 0, 0);
		// The angle is advanced after the rotation vector is built, so the wheels show the
		// previous frame's angle; with speed 3 they turn 3*60 = 180 degrees per second.
		wheelAngle = (wheelAngle + Time.deltaTime*speed*60) % 360;
		reifen1.transform.localEulerAngles = rotation;
		reifen2.transform.localEulerAngles = rotation;
		reifen3.transform.localEulerAngles = rotation;
		reifen4.transform.localEulerAngles = rotation;
	} //drawCar
	

	void Update() 
	{
		//Eiswagen:
		if (mode==0)
		{
			// Forcing delay to 0 makes the subtraction below drop it under zero, so the run starts
			// on this same frame.
			if (isOuttro)
			{
				delay = 0;
			}
			
			delay -= Time.deltaTime;
			if (delay<0)
			{
				destWP = 0;
				currentPos = waypointPos[destWP];
				currentRotation = waypointRot[destWP];
		
				drawCar();
				eiswagen.SetActive(true);	//aktivieren
		
				// A run needs at least two waypoints, because waypoint 1 is read right away.
				destWP++;
				destPos = waypointPos[destWP];
				destRotation = waypointRot[destWP];
				direction = (destPos-currentPos).normalized;
		
				// The integer Random.Range excludes the upper bound, so this picks a stop at
				// waypoint 6 to 9; with fewer waypoints the stop never happens.
				pauseWP = Random.Range(6,10);
				
				mode = 1;
			}
		}
		else if (mode==1)
		{
			// The direction is fixed when each leg starts, so the object moves in a straight line
			// at 3 units per second; the Slerp only eases the rotation toward the waypoint's
			// rotation.
			currentPos += Time.deltaTime*direction*speed;
			currentRotation = Quaternion.Slerp(currentRotation, destRotation, Time.deltaTime*2);
			
			
			// A waypoint counts as reached within 1 unit, because sqrMagnitude below 1 means a
			// distance below 1. The position is not snapped, so the next direction is computed
			// from wherever the object stands.
			if ((currentPos-destPos).sqrMagnitude<1)
			{
				if (allowEiswagenStop && destWP == pauseWP && GameGlobals.roomInfo.roomID!=0)
				{
					mode = 2;
					lights.SetActive(false);	//deaktivieren
					delay = Random.Range(30f, 90f);
					soundMotor.stopNow = true;
					MasterAudio.soundInRoomPlayClipAtPosition("eiswagen", "motor_stop", soundMotor.transform.position, 1.0f, 0.01f, 0);
					
					// Setting this to -1 stops the object from parking a second time in the same
					// run.
					pauseWP = -1;
								
					drawCar();
					
					// The return skips the drawCar call at the end of the mode, since the object
					// has just been drawn.
					return;
				}
				else
				{
					destWP++;
					if (destWP>=waypointPos.Length)
					{
						eiswagen.SetActive(false);	//deaktivieren
					
						// A finished run waits 350–700 s, then mode 0 starts again from waypoint
						// 0.
						delay = Random.Range(350f, 700f);
						mode = 0; //beenden
					}
					else
					{
						destPos = waypointPos[destWP];
						destRotation = waypointRot[destWP];
						direction = (destPos-currentPos).normalized;
					}
				}
			}
			
			drawCar();
		}
		else if (mode==2)
		{
			delay -=Time.deltaTime;
			if (delay<0)
			{
				// Once the wait is over, the object stays parked in mode 2 until the player's
				// roomID is no longer 0.
				if (GameGlobals.roomInfo.roomID!=0)
				{
					lights.SetActive(true);	//aktivieren
					
					if (!eiswagenMelodie.isPlaying)
					{
						eiswagenMelodie.playNow = true;
					}
					
					// When chapterIndex is 10, departing from the stop also sets
					// createLevelEndNotizNow.
					if (GameGlobals.chapterIndex==10)
					{
						GameGlobals.chapterDefines.createLevelEndNotizNow = true;
					}
					
					MasterAudio.soundInRoomPlayClipAtPosition("eiswagen", "motor_start", soundMotor.transform.position, 1.0f, 0.01f, 0);
					soundMotor.playNow = true;
					
					// The object continues from the waypoint where it parked toward the next one.
					destWP++;
					destPos = waypointPos[destWP];
					destRotation = waypointRot[destWP];
					direction = (destPos-currentPos).normalized;
					mode = 1;
				}				
			}
			else
			{
				// While the object waits and the player's roomID is 0, the melody is told to stop.
				if (GameGlobals.roomInfo.roomID==0)
				{
					eiswagenMelodie.stopNow = true;
				}
			}
		}
	}
}
