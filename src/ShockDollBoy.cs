/*
 * Drives a seated boy doll whose level, set by dollLevel, becomes a mode number that Update checks
 * each frame. Start freezes the idle clip, maps the level to mode 0, 10, 20 or 30, hides the doll
 * only for mode 0 and draws the first random delay. In levels 1 and 2, the countdown plays a creep
 * clip with a laugh, then waits for the clip to end, goes back to idleSitting and redraws the
 * delay.
 */
using UnityEngine;

public class ShockDollBoy : MonoBehaviour
{
    public enum DollLevel { Appear, CreepLevel01, CreepLevel02, CreepLevel03 };
	
	public DollLevel dollLevel;
	public int mode = 0;		// 0: invisible 10-11: creeplevel 1 20-21: creeplevel 2 30-31: creeplevel 3
	private Animation dollAnimation;
	public float minDelay, maxDelay, delay;
	public int baseRoomID;
	


	private GameObject doll;
	void Start () 
	{
	    doll = transform.Find("BoyDoll").gameObject;
		dollAnimation = doll.GetComponent<Animation>();
		// Speed 0 freezes idleSitting, so playing it again holds a still seated pose instead of
		// animating.
		dollAnimation["idleSitting"].speed = 0;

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
			// No Update branch matches 30, so a CreepLevel03 boy is shown but never animates.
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
				mode = -1;
			} 
		}
		else
	// ************ CreepLevel01 ************
		if (mode == 10)
		{
			delay -= Time.deltaTime;
			
			// Here there is no room check. The clip runs wherever the player is, and the laugh
			// goes through soundInRoomPlayAtPosition tied to baseRoomID.
			if (delay < 0)
			{
			    dollAnimation.Play("sittingCreep02");
			    MasterAudio.soundInRoomPlayAtPosition("dollBoyLaugh", doll.transform.position, 0.44f, 0.01f, baseRoomID); 
				mode = 11;
			} 
		} 
		else  
		if (mode == 11)
		{
		    if (!dollAnimation.isPlaying)
			{
			    dollAnimation.Play("idleSitting");
				delay = Random.Range(minDelay, maxDelay);
				mode = 10;
			}
		} 
		else 
	// ************ CreepLevel02 ************
		if (mode == 20)
		{
			delay -= Time.deltaTime;
			if (delay < 0) 
			{
			    MasterAudio.soundInRoomPlayAtPosition("dollBoyLaugh", doll.transform.position, 1f, 0.01f, baseRoomID);
			     
			    // Random.Range(0, 2) gives 0 or 1, so each sitting creep has an even chance. The
			    // full-volume laugh before it plays either way.
			    if (Random.Range(0, 2) == 0)
				{
				    dollAnimation.Play("sittingCreep02");
			        
				}
				else
				{
				    dollAnimation.Play("sittingCreep01");
			       
				}
				mode = 21;
			} 
		} 
		else  
		if (mode == 21)
		{
		    if (!dollAnimation.isPlaying)
			{
			    dollAnimation.Play("idleSitting");
				delay = Random.Range(minDelay, maxDelay);
				mode = 20;
			}
		}  


	}




}
