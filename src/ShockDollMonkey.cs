/*
 * Runs one monkey doll as a timer-driven state machine kept in the integer mode. Start maps
 * dollLevel to a starting mode. Appear starts hidden and shows the doll only once its base room is
 * out of the player's sight. Each creep level instead waits, plays a breath, laugh or cymbal
 * performance while the player is in baseRoomID, and returns to idle when that clip ends, with the
 * wait rerolled between minDelay and maxDelay each cycle.
 */
using UnityEngine;
public class ShockDollMonkey : MonoBehaviour
{
   
	public DollLevel dollLevel;
	public int mode;
	private Animation dollAnimation;
	public float minDelay;
	public float maxDelay;
	public float delay;
	public int baseRoomID;
	
	private GameObject doll;
	
	private void Start ()
	{
		doll = transform.Find("Monkey").gameObject;
		
		dollAnimation = doll.GetComponent<Animation>();
		dollAnimation.Play("idle");
		
		if (dollLevel == DollLevel.CreepLevel01)
		{
			mode = 10; // Breath Creepy
		}
		else if (dollLevel == DollLevel.CreepLevel02)
		{
			mode = 20; // Laugh Creepy
		}
		else if (dollLevel == DollLevel.CreepLevel03)
		{
			mode = 30; // Cymbals Creepy
		}
		else
		{
			mode = 0;
		}
		
		if (mode == 0) // Wait until sneaky level
		{
			doll.SetActive(false);
		}
		else // OnLevel
		{
			doll.SetActive(true);
		}
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	}
	
	/// <summary>
	/// Appear is the only level that reaches the else branch in Start and starts in mode 0.
	/// </summary>
	public enum DollLevel { Appear, CreepLevel01, CreepLevel02, CreepLevel03 }

	private void Update ()
	{
		if (mode == 0) // Sneeky Mode
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (!GameGlobals.roomInfo.isRoomVisibleFromPlayer(baseRoomID))
				{
					doll.SetActive(true);
					// No branch in Update handles -1, so once shown the doll stays visible and
					// idle for good.
					mode = -1;
				}
			}
		}
		else if (mode == 10) // Breath (Creepy)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (GameGlobals.roomInfo.roomID == baseRoomID)
				{
					dollAnimation.Play("breath");
					mode = 11;
				}
				else
				{
					// If the player is elsewhere when the timer runs out, it retries after a short
					// 3 to 7 seconds instead of a full minDelay to maxDelay wait.
					delay = UnityEngine.Random.Range(3.0f, 7.0f);
				}
			}
		}
		else if (mode == 11)
		{
			// Waiting on isPlaying means the next countdown starts only after the clip finishes,
			// so performances of this doll do not overlap.
			if (!dollAnimation.isPlaying)
			{
				dollAnimation.Play("idle");
				delay = UnityEngine.Random.Range(minDelay, maxDelay);
				mode = 10;
			}
		}
		else if (mode == 20) // Laugh (Creepy)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (GameGlobals.roomInfo.roomID == baseRoomID)
				{
					MasterAudio.soundPlayAtPosition("monkeyLaugh", doll.transform.position, 1.0f, 0.01f);
					dollAnimation.Play("breath");
					mode = 21;
				}
				else
				{
					delay = UnityEngine.Random.Range(3.0f, 7.0f);
				}
			}
		}
		else if (mode == 21)
		{
			if (!dollAnimation.isPlaying)
			{
				dollAnimation.Play("idle");
				delay = UnityEngine.Random.Range(minDelay, maxDelay);
				mode = 20;
			}
		}
		else if (mode == 30) // Cymbals (Creepy)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (GameGlobals.roomInfo.roomID == baseRoomID)
				{
					// Random.Range with int bounds excludes the upper one, so this yields 0 or 1:
					// an even chance of cymbals or a laugh, both leading to mode 31.
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						MasterAudio.soundPlayAtPosition("monkeyCymbals", doll.transform.position, 1.0f, 0.01f);
						dollAnimation.Play("cymbals");
						mode = 31;
					}
					else
					{
						MasterAudio.soundPlayAtPosition("monkeyLaugh", doll.transform.position, 1.0f, 0.01f);
						dollAnimation.Play("breath");
						mode = 31;
					}
				}
				else
				{
					delay = UnityEngine.Random.Range(3.0f, 7.0f);
				}
			}
		}
		else if (mode == 31)
		{
			if (!dollAnimation.isPlaying)
			{
				dollAnimation.Play("idle");
				delay = UnityEngine.Random.Range(minDelay, maxDelay);
				mode = 30;
			}
		}
	}
}
