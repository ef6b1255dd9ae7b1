/*
 * Stages a scare with a toy train as a timed state machine. After a random wait (mode 0), the
 * player stepping near one of three reference points starts it (1). Three doors then open one
 * second apart (2–3), the music fades and a stinger plays (4), and the partList pieces appear one
 * every 0.2 s (5). Three train cars then follow the path waypoints, speeding up (6). The cars
 * reaching the player clears all effects, raises the level-end flag and deactivates this object.
 */
using UnityEngine;
using System;

public class ShockToyTrain : MonoBehaviour
{
	public float minDelay = 30f;
	public float maxDelay = 180f;
	
	public float trainSpeed = 1f;
	
	public bool shockToyTrainDone = false;
	
	public int mode;
	
	public float delay;
	
	public ObjectDoor door1;
	public ObjectDoor door2;
	public ObjectDoor door3;
	
	private Vector3 refPos1;
	private Vector3 refPos2;
	private Vector3 refPos3;
	
	public GameObject[] partList;
	private int currentPart;
	
	public Transform[] path;
	public GameObject[] zug;
	
	private GameObject tunnel;
	
	private Vector3[] currentPos;
	private Quaternion[] currentRotation;
	private Vector3[] destPos;
	private Quaternion[] destRotation;
	private Vector3[] direction;
	private int[] destWaypoint;
	
	void Start ()
	{
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	
		// The marker positions are copied before the markers are destroyed, so only the cached
		// vectors are used later.
		refPos1 = transform.Find("refPos1").position;
		refPos2 = transform.Find("refPos2").position;
		refPos3 = transform.Find("refPos3").position;
		
		Destroy(transform.Find("refPos1").gameObject);
		Destroy(transform.Find("refPos2").gameObject);
		Destroy(transform.Find("refPos3").gameObject);
		
		for (int i = 0; i < partList.Length; i++)
		{
			partList[i].SetActive(false);
		}
		
		// The path is rebuilt by name from the child count. With four children, for example, it
		// looks up pos_00 to pos_03, so the children must follow that numbering.
		Transform refPathObject = transform.Find("path");
		path = new Transform[refPathObject.childCount];
		for (int i = 0; i < path.Length; i++)
		{
			path[i] = refPathObject.transform.Find("pos_" + i.ToString("00"));
		}
		
		for (int i = 0; i < zug.Length; i++)
		{
			zug[i].SetActive(false);
		}
		
		tunnel = transform.Find("tunnel").gameObject;
		tunnel.SetActive(false);
		
		// Sized for exactly three cars, so zug needs at least three entries.
		currentPos = new Vector3[3];
		currentRotation = new Quaternion[3];
		destPos = new Vector3[3];
		destRotation = new Quaternion[3];
		direction = new Vector3[3];
		destWaypoint = new int[3];
	}
	
	void Update ()
	{	
		if (mode == 0)
		{
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				mode = 1;
			}
		}
		else if (mode == 1)
		{
			// Triggers when the player is within 0.4 units of any of the three cached points.
			if ((Vector3.Distance(GameGlobals.player.transform.position, refPos1) < 0.4f) || (Vector3.Distance(GameGlobals.player.transform.position, refPos2) < 0.4f) || (Vector3.Distance(GameGlobals.player.transform.position, refPos3) < 0.4f))
			{
				MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_01", 1, 0.01f);
				GameGlobals.hudDisplay.screenFlashValue = 0.3f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				GameGlobals.playerDisabled = true;
				
				GameGlobals.playerUnderPressure = true;
				GameGlobals.playerPressureValue = 0f;
				GameGlobals.flashlightDistortion = true;
				
				tunnel.SetActive(true);
				
				door1.openDoorNow = true;
				door1.interactionDisabled = true;
				
				// Each door opens one second after the previous one, and door3 is followed by a
				// 2.5 s pause.
				delay = 1f;
				
				mode = 2;
			}
		}
		else if (mode == 2)
		{
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				door2.openDoorNow = true;
				door2.interactionDisabled = true;
				
				delay = 1f;
				
				mode = 3;
			}
		}
		else if (mode == 3)
		{
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				door3.openDoorNow = true;
				door3.interactionDisabled = true;
				
				delay = 2.5f;
			
				mode = 4;
			}
		}
		else if (mode == 4)
		{
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				GameGlobals.chapterDefines.chapterMusicControllerEnabled = false;
				MasterAudio.musicFadeOffAllTracks(1);
				MasterAudio.sound2DPlayClip("stinger", "event_stinger_06", 1, 0.01f);
				
				// A delay of 0 makes the first piece appear on the next frame. partList needs at
				// least one entry.
				delay = 0;
				currentPart = 0;
				
				mode = 5;
			}
		}
		else if (mode == 5)
		{
			// Pressure rises by 0.05 per second while the pieces appear.
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				delay = 0.2f;
				
				partList[currentPart].SetActive(true);
				MasterAudio.soundPlayAtPosition("toyTrainAppear", partList[currentPart].transform.position, 1, 0.01f);
				GameGlobals.hudDisplay.screenFlashValue = 0.02f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				
				currentPart++;
				
				// After the last piece, music control is handed back, and each car is aimed at
				// waypoint 0 from its own start position.
				if (currentPart >= partList.Length)
				{
					GameGlobals.chapterDefines.chapterMusicControllerEnabled = true;
					
					zug[0].SetActive(true);
					zug[1].SetActive(true);
					zug[2].SetActive(true);
					
					for (int i = 0; i < 3; i++)
					{
						destWaypoint[i] = 0;
						
						currentPos[i] = zug[i].transform.position;
						currentRotation[i] = zug[i].transform.rotation;
						destPos[i] = path[destWaypoint[i]].position;
						destRotation[i] = path[destWaypoint[i]].rotation;
						
						direction[i] = (destPos[i] - currentPos[i]).normalized;
					}
					
					mode = 6;
				}
			}
		}
		else if (mode == 6)
		{
			// Speed rises by 0.33 per second and is capped at 4. Starting from the default of 1,
			// it reaches the cap after about 9.1 s.
			trainSpeed += Time.deltaTime * 0.33f;
			
			if (trainSpeed >= 4f)
			{
				trainSpeed = 4f;
			}
			
			for (int i = 0; i < 3; i++)
			{
				currentPos[i] += Time.deltaTime * direction[i] * trainSpeed;
				// Slerping by Time.deltaTime * 2 eases each car toward the waypoint rotation
				// rather than snapping to it.
				currentRotation[i] = Quaternion.Slerp(currentRotation[i], destRotation[i], Time.deltaTime * 2);
				
				zug[i].transform.position = currentPos[i];
				zug[i].transform.rotation = currentRotation[i];
				
				// Only car 0's distance to the player is checked, inside every car's iteration.
				// Within 1.4 units the scare ends and all three cars vanish. The return stops the
				// remaining cars from moving this frame.
				if (Vector3.Distance(GameGlobals.player.transform.position, zug[0].transform.position) < 1.4f)
				{
					zug[0].SetActive(false);
					zug[1].SetActive(false);
					zug[2].SetActive(false);
					
					GameGlobals.hudDisplay.screenFlashValue = 0.8f;
					GameGlobals.hudDisplay.showScreenFlash = true;
					MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_04", 1, 0.01f);
					
					GameGlobals.playerUnderPressure = false;
					GameGlobals.flashlightDistortion = false;	
					
					GameGlobals.playerDisabled = false;
					
					door1.interactionDisabled = false;
					door2.interactionDisabled = false;
					door3.interactionDisabled = false;
					
					GameGlobals.chapterDefines.createLevelEndNotizNow = true;
					
					gameObject.SetActive(false);
					mode = -1;

					return;
				}
				else
				{
					// An sqrMagnitude below 0.2 means within about 0.45 units. The car then
					// targets the next waypoint, and direction is recomputed from its actual
					// position.
					if ((currentPos[i] - destPos[i]).sqrMagnitude < 0.2f)
					{
						destWaypoint[i]++;
						
						currentPos[i] = zug[i].transform.position;
						currentRotation[i] = zug[i].transform.rotation;
						destPos[i] = path[destWaypoint[i]].position;
						destRotation[i] = path[destWaypoint[i]].rotation;
						
						direction[i] = (destPos[i] - currentPos[i]).normalized;
					}
				}	
			}
		}
	}
}
