/*
 * Drives a baby doll through one of four behaviours chosen by dollLevel, using mode as a state
 * number that Update checks every frame. Start maps the level to mode 0, 10, 20 or 30, hides the
 * doll only for mode 0, and draws the first random delay. Each creep level alternates between two
 * states. In the first, the countdown runs and a clip starts when the player is in baseRoomID. In
 * the second, it waits for the clip to end, returns to idleStill and draws a new delay.
 */
using UnityEngine;

public class ShockDollBaby : MonoBehaviour
{
    public enum DollLevel { Appear, CreepLevel01, CreepLevel02, CreepLevel03 };
	
	public DollLevel dollLevel;
	/// <summary>
	/// -1 is set once a hidden doll has been shown. No branch of Update matches it, so from then on
	/// the doll does nothing.
	/// </summary>
	public int mode = 0;		// 0: invisible 10-11: creeplevel 1 20-21: creeplevel 2 30-31: creeplevel 3
	private Animation dollAnimation;
	/// <summary>
	/// delay is a countdown in seconds. Each wait redraws it with the float Random.Range(minDelay,
	/// maxDelay), which can return either end.
	/// </summary>
	public float minDelay, maxDelay, delay;
	public int baseRoomID;
	


	private GameObject doll;
	void Start () 
	{
	    doll = transform.Find("BabyDoll").gameObject;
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
			// The doll is revealed only while baseRoomID is not visible from the player, so it
			// appears out of sight.
			if (delay < 0 && !GameGlobals.roomInfo.isRoomVisibleFromPlayer(baseRoomID))
			{
			    
				doll.SetActive(true);
				mode = -1;
			} 
		}
		else
	// ************ CreepLevel01 ************
		if (mode == 10)
		{
			// The countdown keeps running while the player is elsewhere, so once it is below zero
			// the clip starts in the first frame the player is in baseRoomID.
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
		    // Waits for the one-shot clip to finish before idling and arming a new delay, so modes
		    // 10 and 11 alternate for as long as the component runs.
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
			if (delay < 0 && GameGlobals.roomInfo.roomID == baseRoomID)
			{
			    // Random.Range(0, 3) yields 0, 1 or 2, so breath has a one-in-three chance and
			    // lookLeft with its head sound two in three.
			    if (Random.Range(0, 3) == 0)
				{
				    dollAnimation.Play("breath");
				}
				else
				{
				    dollAnimation.Play("lookLeft");
				    MasterAudio.soundPlayAtPosition("dollHeadMove", doll.transform.position, 0.66f, 0.01f); 
				}
				mode = 21;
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
	// ************ CreepLevel03 ************
		if (mode == 30)
		{
			delay -= Time.deltaTime;
			if (delay < 0 && GameGlobals.roomInfo.roomID == baseRoomID)
			{
			    switch (Random.Range(0, 3))
				{
				    case 0: dollAnimation.Play("headRotation");
				            MasterAudio.soundPlayAtPosition("babyDollLaugh", doll.transform.position, 0.66f, 0.01f); 
					        mode = 31;
					        break;
				    
					case 1: dollAnimation.Play("creep02"); 
					        MasterAudio.soundPlayAtPosition("babyDollLaugh", doll.transform.position, 0.66f, 0.01f); 
					        mode = 31;
					        break;
				    
					case 2: dollAnimation.Play("lookLeft");  
					        MasterAudio.soundPlayAtPosition("babyDollLaugh", doll.transform.position, 0.66f, 0.01f); 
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
