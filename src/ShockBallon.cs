/*
 * Sways the object with a sine-based tilt, can grow it from near-zero scale while the player is
 * near, and can pop it with an effect. Update runs a mode machine: 0 waits to inflate, 1 inflates,
 * 2 sways and may pop, and 3 waits 3 s, then destroys the object. Start enters mode 0 when
 * `inflateOnTime` is set; otherwise it enters mode 2 at full scale.
 */
using UnityEngine;

public class ShockBallon : MonoBehaviour
{
	public bool inflateOnTime = false;
	public bool explodeOnTime = false;
	public float actionDistToPlayer = 3.0f;
	public bool doScareSound = false;
	
	public float delay;
	public int mode = 0;
	
	private float scale;
	
	/// <summary>
	/// A value of -1 makes Start look up the room from the object's position; any other value is
	/// kept.
	/// </summary>
	public int roomID = -1;
	
	public GameObject explodeEffect;
	
	private LODDynamics lod;
	
	// Sinus Bewegung
	private float ballonSinIndexX1;
	private float ballonSinIndexX2;
	private float ballonSinIndexZ1;
	private float ballonSinIndexZ2;
	
	// Use this for initialization
	void Start ()
	{
		lod = GetComponent<LODDynamics>();
		
		if(roomID == -1)
			roomID = GameGlobals.roomInfo.getRoomIDForPosition(transform.position);

		mode = 0;
		
		if(inflateOnTime == true)
		{
			lod.enabled = false;
			gameObject.GetComponent<Renderer>().enabled = false;
			
			// Stays hidden at 0.001 scale, with renderer and LODDynamics off, until the trigger in
			// mode 0 fires.
			scale = 0.001f;
			transform.localScale = new Vector3(scale, scale, scale);
			
			delay = Random.Range(1.0f,4.0f);
		}	
		else
		{
			lod.enabled = true;
			gameObject.GetComponent<Renderer>().enabled = true;
			
			scale = 1.0f;
			transform.localScale = new Vector3(scale, scale, scale);
			
			delay = Random.Range(30.0f,90.0f);
			mode = 2;
		}
		
		// Random phases keep several copies from swaying in step.
		ballonSinIndexX1 = Random.Range(0.0f,360.0f);
		ballonSinIndexX2 = Random.Range(0.0f,360.0f);
		ballonSinIndexZ1 = Random.Range(0.0f,360.0f);
		ballonSinIndexZ2 = Random.Range(0.0f,360.0f);
	}
	
	
	private void doSinMovement()
	{
		// Each axis averages two sines of amplitude 2, giving a tilt within ±2 degrees; the
		// differing rates of 17, -23, 25 and -13 per second make the pattern irregular.
		float x = (Mathf.Sin(ballonSinIndexX1)*2.0f + Mathf.Sin(ballonSinIndexX2)*2.0f) / 2.0f;
		float z = (Mathf.Sin(ballonSinIndexZ1)*2.0f + Mathf.Sin(ballonSinIndexZ2)*2.0f) / 2.0f;
		transform.localEulerAngles = new Vector3(x, 0.0f, z);
		
		ballonSinIndexX1 += Time.deltaTime * 17.0f;
		ballonSinIndexX2 -= Time.deltaTime * 23.0f;
		ballonSinIndexZ1 += Time.deltaTime * 25.0f;
		ballonSinIndexZ2 -= Time.deltaTime * 13.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mode == 0)
		{
			delay -= Time.deltaTime;
			
			if(delay < 0.0f)
			{
				if(roomID == GameGlobals.roomInfo.roomID)
				{
					// Inflation needs the player in the same room and within 20 units (squared
					// distance under 400); otherwise it retries after 2 to 4 s.
					if((transform.position - GameGlobals.player.transform.position).sqrMagnitude < (20.0f*20.0f))
					{
						gameObject.GetComponent<Renderer>().enabled = true;
						lod.enabled = true;
						scale = 0.001f;
						transform.localScale = new Vector3(scale, scale, scale);
						
						MasterAudio.soundInRoomPlayClipAtPosition("ballon", "balloon_inflate", transform.position, 1.0f, 0.0f, roomID);
						
						mode = 1;
					}
					else
					{
						delay = Random.Range(2.0f,4.0f);	
					}
				}
				else
				{
					delay = Random.Range(2.0f,4.0f);	
				}
			}
		}
		else if(mode == 1)
		{
			doSinMovement();
			
			// Growing 0.35 per second takes about 2.9 s to pass 1.0, and the final scale
			// overshoots 1 by at most one frame's step.
			scale += Time.deltaTime * 0.35f;
			
			if(scale > 1.0f)
			{
				mode = 2;
				
				delay = Random.Range(20.0f,50.0f);
			}
			
			transform.localScale = new Vector3(scale, scale, scale);
		}
		else if(mode == 2)
		{
			doSinMovement();
			
			if(explodeOnTime == true)
			{
				delay -= Time.deltaTime;
				
				if(delay < 0.0f)
				{
					if(roomID == GameGlobals.roomInfo.roomID)
					{
						// A pop needs the same room and a distance under `actionDistToPlayer`; a
						// failed check retries after 2 to 4 s.
						if((transform.position - GameGlobals.player.transform.position).sqrMagnitude < (actionDistToPlayer*actionDistToPlayer))
						{
							lod.enabled = false;
							gameObject.GetComponent<Renderer>().enabled = false;
							
							MasterAudio.soundInRoomPlayClipAtPosition("ballon", "balloon_pop", transform.position, 1.0f, 0.0f, roomID);
							
							GameObject instance = Instantiate(explodeEffect);
							// The effect is parented here, so the Destroy in mode 3 also removes
							// it, after 3 s.
							instance.transform.parent = gameObject.transform;
							instance.transform.localPosition = new Vector3(0.0f,0.3f,0.0f);
							
							if(doScareSound)
							{
								GameGlobals.hudDisplay.screenFlashValue = 0.3f;
								GameGlobals.hudDisplay.showScreenFlash = true;
								MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_05", 1.0f, 0.0f);
							}
							
							mode = 3;
							delay = 3.0f;
						}
						else
						{
							delay = Random.Range(2.0f,4.0f);	
						}
					}
					else
					{
						delay = Random.Range(2.0f,4.0f);	
					}
				}
			}
		}
		else if(mode == 3)
		{
			delay -= Time.deltaTime;
			
			if(delay < 0.0f)
			{
				mode = -1;
				Destroy(gameObject);
			}
		}
	}
}
