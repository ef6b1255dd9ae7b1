/*
 * Rings a doorbell at door on timers and, when isEvent is set, escalates to a clown scare. In the
 * plain cycle a random wait is followed by one ring as soon as the player is in one of rooms 1, 4,
 * 7, 8, 10 or 11. The event path rings only while the player is outside that room set, going from
 * single to double to triple rings. It then shows the clown in rooms 4 or 7 and, once the clown
 * has been seen for 8 seconds, ends with a flash and activation of nightfallModul. The same six
 * room IDs appear in every check and must be kept in step.
 */
using UnityEngine;
public class ShockDoorbell : MonoBehaviour
{
   
	public bool isEvent;
	public Transform door;
	public int roomID;
	public float minDelay = 60.0f;
	public float maxDelay = 180.0f;
	public float delay;
	public int mode; // Playing Bell Sounds

	
	private GameObject clown;
	private Animation clownAnimation;
	
	public Renderer refObjectRenderer;
	private Renderer clownRenderer;

	private Vector3 refPos1;
	private Vector3 refPos2;
	public GameObject nightfallModul;

	void Start ()
	{
		mode = 0;
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
		
		clown = transform.Find("clown").gameObject;
		clown.SetActive(false);
		// Body's renderer is looked up before the clown may be destroyed, so the clown needs a
		// Body child even when isEvent is false.
		clownRenderer = clown.transform.Find("Body").GetComponent<Renderer>();
		
		if (isEvent)
		{
			clownAnimation = clown.GetComponent<Animation>();
		}
		else
		{
			Destroy(clown);
		}
		
		// Only the world positions of the markers are kept; the marker objects are destroyed once
		// read.
		refPos1 = transform.Find("refPos1").position;
		refPos2 = transform.Find("refPos2").position;
		Destroy(transform.Find("refPos1").gameObject);
		Destroy(transform.Find("refPos2").gameObject);
	}

	void Update ()
	{
		if (mode == 0)
		{
			// Keeps nightfallModul hidden for as long as the timer waits; mode 11 is what switches
			// it on.
			if ((nightfallModul != null) && nightfallModul.activeInHierarchy)
			{
				nightfallModul.SetActive(false);
			}
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				mode = 1;
				// Mode 1 does not count these 20 seconds down. They become the next wait when mode
				// 1 returns to mode 0 from rooms 1, 8 or 11, whereas rooms 4, 7 and 10 flash the
				// screen and reroll a minDelay to maxDelay wait. Example: a ring heard in room 8
				// can repeat 20 seconds later.
				delay = 20.0f;
				if (isEvent)
				{
					mode = 5;
				}
			}
		}
		else if (mode == 1) // Wait for Player to enter a room
		{
			if (GameGlobals.roomInfo.roomID == 1 ||
				GameGlobals.roomInfo.roomID == 4 ||
				GameGlobals.roomInfo.roomID == 7 ||
				GameGlobals.roomInfo.roomID == 8 ||
				GameGlobals.roomInfo.roomID == 10 ||
				GameGlobals.roomInfo.roomID == 11)
			{
				MasterAudio.soundInRoomPlayAtPosition("doorbellSingle", door.position, 1.0f, 0.01f, 4);
				if (GameGlobals.roomInfo.roomID == 4 || GameGlobals.roomInfo.roomID == 7 || GameGlobals.roomInfo.roomID == 10)
				{
					GameGlobals.hudDisplay.screenFlashValue = 0.3f;
					GameGlobals.hudDisplay.showScreenFlash = true;
					delay = UnityEngine.Random.Range(minDelay, maxDelay);
				}
				mode = 0;
			}
		}
		else if (mode == 5) // Event steosc
		{
			// Event rings sound only while the player is outside all six rooms; otherwise this
			// step keeps waiting.
			if (GameGlobals.roomInfo.roomID != 1 &&
				GameGlobals.roomInfo.roomID != 4 &&
				GameGlobals.roomInfo.roomID != 7 &&
				GameGlobals.roomInfo.roomID != 8 &&
				GameGlobals.roomInfo.roomID != 10 &&
				GameGlobals.roomInfo.roomID != 11)
			{
				MasterAudio.soundPlayAtPosition("doorbellSingle", door.position, 1.0f, 0.01f);
				delay = 30.0f;
				mode = 6;
			}
		}
		else if (mode == 6)
		{
			// Entering room 4 skips the 30 second wait and the repeat ring and moves straight on
			// with a 15 to 30 second delay; mode 8 does the same for the triple ring.
			if (GameGlobals.roomInfo.roomID == 4)
			{
				delay = UnityEngine.Random.Range(15.0f, 30.0f);
				mode = 7;
			}
			else
			{
				delay -= Time.deltaTime;
				if (delay < 0.0f)
				{
					if (GameGlobals.roomInfo.roomID != 1 &&
						GameGlobals.roomInfo.roomID != 4 &&
						GameGlobals.roomInfo.roomID != 7 &&
						GameGlobals.roomInfo.roomID != 8 &&
						GameGlobals.roomInfo.roomID != 10 &&
						GameGlobals.roomInfo.roomID != 11)
					{
						MasterAudio.soundPlayAtPosition("doorbellSingle", door.position, 1.0f, 0.01f);
						delay = UnityEngine.Random.Range(15.0f, 30.0f);
						mode = 7;
					}
				}
			}
		}
		else if (mode == 7)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (GameGlobals.roomInfo.roomID != 1 &&
					GameGlobals.roomInfo.roomID != 4 &&
					GameGlobals.roomInfo.roomID != 7 &&
					GameGlobals.roomInfo.roomID != 8 &&
					GameGlobals.roomInfo.roomID != 10 &&
					GameGlobals.roomInfo.roomID != 11)
				{
					MasterAudio.soundPlayAtPosition("doorbellDouble", door.position, 1.0f, 0.01f);
					delay = 30.0f;
					mode = 8;
				}
			}
		}
		else if (mode == 8)
		{
			if (GameGlobals.roomInfo.roomID == 4)
			{
				delay = UnityEngine.Random.Range(15.0f, 30.0f);
				mode = 9;
			}
			else
			{
				delay -= Time.deltaTime;
				if (delay < 0.0f)
				{
					if (GameGlobals.roomInfo.roomID != 1 &&
						GameGlobals.roomInfo.roomID != 4 &&
						GameGlobals.roomInfo.roomID != 7 &&
						GameGlobals.roomInfo.roomID != 8 &&
						GameGlobals.roomInfo.roomID != 10 &&
						GameGlobals.roomInfo.roomID != 11)
					{
						MasterAudio.soundPlayAtPosition("doorbellDouble", door.position, 1.0f, 0.01f);
						delay = UnityEngine.Random.Range(15.0f, 30.0f);
						mode = 9;
					}
				}
			}
		}
		else if (mode == 9)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (GameGlobals.roomInfo.roomID != 1 &&
					GameGlobals.roomInfo.roomID != 4 &&
					GameGlobals.roomInfo.roomID != 7 &&
					GameGlobals.roomInfo.roomID != 8 &&
					GameGlobals.roomInfo.roomID != 10 &&
					GameGlobals.roomInfo.roomID != 11)
				{
					MasterAudio.soundPlayAtPosition("doorbellTripple", door.position, 1.0f, 0.01f);
					delay = 30.0f;
					mode = 10;
				}
			}
		}
		else if (mode == 10)
		{
			if (GameGlobals.roomInfo.roomID == 4 || GameGlobals.roomInfo.roomID == 7)
			{
				// The clown is switched on only while refObjectRenderer is out of view, so it is
				// not shown appearing. The wave starts once refObjectRenderer is seen again and
				// the player is within 0.5 units of either marker.
				if (refObjectRenderer.isVisible && clown.activeInHierarchy)
				{
					if (Vector3.Distance(GameGlobals.player.transform.position, refPos1) < 0.5f || Vector3.Distance(GameGlobals.player.transform.position, refPos2) < 0.5f)
					{
						clownAnimation.Play("wave");
						delay = 0.0f;
						mode = 11;
					}
				}
				else if (!refObjectRenderer.isVisible)
				{
					clown.SetActive(true);
				}
			}
			else
			{
				// Outside rooms 4 and 7 the clown is hidden again when unseen, and the triple ring
				// repeats every 15 to 30 seconds while the player is outside the six rooms.
				if (!refObjectRenderer.isVisible)
				{
					clown.SetActive(false);
				}
			
				delay -= Time.deltaTime;
				if (delay < 0.0f)
				{
					if (GameGlobals.roomInfo.roomID != 1 &&
						GameGlobals.roomInfo.roomID != 4 &&
						GameGlobals.roomInfo.roomID != 7 &&
						GameGlobals.roomInfo.roomID != 8 &&
						GameGlobals.roomInfo.roomID != 10 &&
						GameGlobals.roomInfo.roomID != 11)
					{
						MasterAudio.soundPlayAtPosition("doorbellTripple", door.position, 1.0f, 0.01f);
						delay = UnityEngine.Random.Range(15.0f, 30.0f);
					}
				}
			}
		}
		else if (mode == 11) // Clown is waving
		{
			if (clownRenderer.isVisible)
			{
				// delay, set to 0 on entry, now counts up and only while the clown's body is
				// rendered. The finale therefore needs 8 seconds of viewing in total, not 8
				// seconds in a row.
				delay += Time.deltaTime;
				if (delay > 8.0f)
				{
					GameGlobals.hudDisplay.showScreenFlash = true;
					GameGlobals.hudDisplay.screenFlashValue = 0.6f;
					clown.SetActive(false);
					MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_03", 1.0f, 0.01f);
					nightfallModul.SetActive(true);
					// No branch handles mode 12, so the event ends here.
					mode = 12;
				}
			}
			// Keeps the clown waving by picking one of three wave clips whenever the current one
			// ends.
			if (!clownAnimation.isPlaying)
			{
				switch(UnityEngine.Random.Range(0, 3))
				{
					case 0: clownAnimation.Play("wave"); break;
					case 1: clownAnimation.Play("wave2"); break;
					case 2: clownAnimation.Play("wave3"); break;
				}
			}
		}
	}
}
