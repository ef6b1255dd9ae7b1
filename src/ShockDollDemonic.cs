/*
 * Drives a demonic doll through one of four behaviours picked by dollLevel, with mode as the state
 * number Update checks each frame. Start maps the level to mode 0, 10, 20 or 30, shows the doll
 * unless the mode is 0 and draws the first delay. Levels 1 and 3 play a clip when their countdown
 * expires while the player is in baseRoomID, then wait for the clip to end and idle. Level 2 needs
 * no room check. It can turn the head and hold it, using modes 22 and 23, before the matching End
 * clip and mode 21 bring the doll back to idle.
 */
using UnityEngine;

public class ShockDollDemonic : MonoBehaviour
{
    public enum DollLevel { Appear, CreepLevel01, CreepLevel02, CreepLevel03 };
	
	public DollLevel dollLevel;
	public int mode = 0;		// 0: invisible 10-11: creeplevel 1 20-23: creeplevel 2 30-31: creeplevel 3
	private Animation dollAnimation;
	public float minDelay, maxDelay, delay;
	public int baseRoomID;
	


	private GameObject doll;
	void Start () 
	{
	    doll = transform.Find("DemonicDoll").gameObject;
		dollAnimation = doll.GetComponent<Animation>();
 
		if (dollLevel == DollLevel.CreepLevel01)
		{
			mode = 10;  
		}
		else
		if (dollLevel == DollLevel.CreepLevel02)
		{
			mode = 20;
		}
		else
		if (dollLevel == DollLevel.CreepLevel03)
		{
			mode = 30;
		}
		else
		{
			mode = 0;
		}
	
		if (mode == 0)
		{
			doll.SetActive(false);
		}
		else
		{
			doll.SetActive(true);
		}


		delay = Random.Range(minDelay, maxDelay);
	}


 
	void Update () 
	{
	// ************ appear ************
		if (mode == 0)
		{
			delay -= Time.deltaTime;
			if (delay < 0 && !GameGlobals.roomInfo.isRoomVisibleFromPlayer(baseRoomID))
			{
			    
				doll.SetActive(true);
				// No branch matches -1, so after this reveal the doll stays still.
				mode = -1;
			} 
		}
		else
	// ************ CreepLevel01 ************
		if (mode == 10)
		{
			delay -= Time.deltaTime;
			if (delay < 0 && GameGlobals.roomInfo.roomID == baseRoomID)
			{
			    dollAnimation.Play("breath");
				mode = 11;
			} 
		} 
		else  
		if (mode == 11)
		{
		    if (!dollAnimation.isPlaying)
			{
			    dollAnimation.Play("idleStill");
				delay = Random.Range(minDelay, maxDelay);
				mode = 10;
			}
		} 
		else 
	// ************ CreepLevel02 ************
		if (mode == 20)
		{
			delay -= Time.deltaTime;
			// Level 2 fires without checking the player's room. Only the neck sounds are bound to
			// baseRoomID.
			if (delay < 0) 
			{
			    // Random.Range(0, 4) gives 0 to 3 evenly. Breath and laugh go straight to mode 21,
			    // while lookLeft or lookRight lead to modes 22 or 23, which hold the turned head
			    // for 15 to 30 seconds.
			    switch (Random.Range(0, 4))
				{
				    case 0: dollAnimation.Play("breath");
					        mode = 21;
					        break;
				    
					case 1: dollAnimation.Play("laugh"); 
					        mode = 21;
					        break;
				    
					case 2: dollAnimation.Play("lookLeft"); 
					        MasterAudio.soundInRoomPlayAtPosition("demonicNeckStart", doll.transform.position, 0.33f, 0.01f, baseRoomID); 
					        delay = Random.Range(15f, 30f);
					        mode = 22;
						    break;
				    
					case 3: dollAnimation.Play("lookRight"); 
					        MasterAudio.soundInRoomPlayAtPosition("demonicNeckStart", doll.transform.position, 0.33f, 0.01f, baseRoomID); 
					        delay = Random.Range(15f, 30f);
					        mode = 23;
						    break;
				    
					
				} 
				    
			} 
		}
		else
		if (mode == 21)
		{
		    if (!dollAnimation.isPlaying)
			{
			    dollAnimation.Play("idleStill");
				delay = Random.Range(minDelay, maxDelay);
				mode = 20;
			}
		}  
		else
		if (mode == 22)			// lookLeft
		{
		    // delay is only reduced after the lookLeft clip has finished, so the hold counts from
		    // the fully turned pose. For example, a 2 s clip and a 20 s draw keep the head turned
		    // about 22 s.
		    if (!dollAnimation.isPlaying)
			{
			    delay -= Time.deltaTime;
				if (delay < 0)
				{
				    dollAnimation.Play("lookLeftEnd");
					// Mode 21 redraws delay when lookLeftEnd finishes, so the idle wait starts
					// from that later draw.
					delay = Random.Range(minDelay, maxDelay);
				    MasterAudio.soundInRoomPlayAtPosition("demonicNeckEnd", doll.transform.position, 0.33f, 0.01f, baseRoomID); 
					
					mode = 21;
				}
			} 
		} 
		else  
		if (mode == 23)			// lookRight
		{
		    // Same hold and return as mode 22, mirrored to the right.
		    if (!dollAnimation.isPlaying)
			{
			    delay -= Time.deltaTime;
				if (delay < 0)
				{
				    dollAnimation.Play("lookRightEnd");
					delay = Random.Range(minDelay, maxDelay);
				    MasterAudio.soundInRoomPlayAtPosition("demonicNeckEnd", doll.transform.position, 0.33f, 0.01f, baseRoomID); 
					
					mode = 21;
				}
			} 
		} 
		else 
	// ************ CreepLevel03 ************
		if (mode == 30)
		{
			delay -= Time.deltaTime;
			// Level 3 fires only while the player is in baseRoomID, and each of its three clips
			// comes with the positional demonicLaugh.
			if (delay < 0 && GameGlobals.roomInfo.roomID == baseRoomID)
			{
			    switch (Random.Range(0, 3))
				{
				    case 0: dollAnimation.Play("laugh");
					        MasterAudio.soundPlayAtPosition("demonicLaugh", doll.transform.position, 0.66f, 0.01f);
					        mode = 31;
						    break;
				    
					case 1: dollAnimation.Play("creep"); 
					        MasterAudio.soundPlayAtPosition("demonicLaugh", doll.transform.position, 0.66f, 0.01f);
					        mode = 31;
					        break;
				    
					case 2: dollAnimation.Play("seek");  
					        MasterAudio.soundPlayAtPosition("demonicLaugh", doll.transform.position, 0.66f, 0.01f); 
					        mode = 31;
					        break;
					    
				}
			    
			} 
		} 
		else  
		if (mode == 31)
		{
		    if (!dollAnimation.isPlaying)
			{
			    dollAnimation.Play("idleStill");
				delay = Random.Range(minDelay, maxDelay);
				mode = 30;
			}
		}  
		 



	}




}
