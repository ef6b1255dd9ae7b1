/*
 * Runs a scripted call sequence on the `anrufbeantworter` object as a per-frame state machine
 * keyed on `mode`, and also lets the player replay one of two message lists by interacting with
 * it. Start reads the shared `GameGlobals.anrufbeantworterStatus` to choose the entry state.
 * Status 0 goes to mode 20 (replay `message1`), status 1 with `ehemannEnabled` goes to mode 0
 * (timed call), and status 2 goes to mode 30 (replay `message2`). The call path, modes 0 to 13,
 * waits a random delay, then rings until the player reaches `refPos`. It then locks movement and
 * chains subtitled voice lines through `hudDisplay`, and finally stores status 2 and moves to mode
 * 30. Both replay paths end by storing status 1 and idling in mode -1, and the component destroys
 * itself whenever electrical light is off.
 */
using UnityEngine;

public class ShockAnrufbeantworter : MonoBehaviour
{
	public bool shockEhemannDone;
	public bool ehemannEnabled;
	
	/// <summary>
	/// Bounds in seconds for the random wait drawn in Start before ringing can begin; with the
	/// defaults the wait falls between 30 and 180 s.
	/// </summary>
	public float minDelay = 30.0f;
	public float maxDelay = 180.0f;
	
	/// <summary>
	/// Reused countdown: it holds the initial wait in mode 0, the 3 s ring repeat in mode 2 and the
	/// 3 s pause in mode 13.
	/// </summary>
	public float delay;
	/// <summary>
	/// Update state: -1 is idle, 0 to 13 the call, 20 and 21 the first replay, 30 and 31 the second
	/// replay.
	/// </summary>
	public int mode = 0;
	
	/// <summary>
	/// Volume for the ID_HUSBAND_CALL lines during the call; the two fields below set the volume
	/// for replaying `message1` and `message2`.
	/// </summary>
	public float volumeHusbandCall = 0.8f;
	public float volumeABCall01 = 0.33f;
	public float volumeABCall02 = 0.33f;
	
	public GameObject anrufbeantworter;
	public ObjectDoor door;
	
	private GameObject flare;
	private HighlightableObject highlighAnrufbeantworter;
	private BoxCollider colliderAnrufbeantworter;
	/// <summary>
	/// World position copied from the "refPos" child in Start; the child is then destroyed, so only
	/// this copy remains.
	/// </summary>
	private Vector3 refPos;
	
	/// <summary>
	/// Latest ring, beep or vocal returned by MasterAudio; mode 3 waits for it to compare equal to
	/// null before beeping.
	/// </summary>
	private GameObject sound;
	/// <summary>
	/// Replaced with a new "event_stinger_06" whenever it becomes null in modes 5 to 10, so a
	/// stinger keeps running under the dialogue.
	/// </summary>
	private GameObject soundStinger;
	
	// ABCall
	public string[] message1;
	/// <summary>
	/// Localization keys shown one per cleared HUD text in mode 31; `message1` plays the same role
	/// for mode 21.
	/// </summary>
	public string[] message2;
	
	// ABCall
	private int textID;
	
	// Use this for initialization
	void Start ()
	{
		// Without electrical light, the highlight is disabled and the object removes itself before
		// any child lookups run.
		if(!GameGlobals.electricalLightEnabled)
		{
			anrufbeantworter.GetComponent<HighlightableObject>().enabled = false;
			Destroy(gameObject);
			return;	
		}
		
		flare = transform.Find("flare").gameObject;
		flare.SetActive(false);
		
		delay = Random.Range(minDelay,maxDelay);
		
		highlighAnrufbeantworter = anrufbeantworter.GetComponent<HighlightableObject>();
		colliderAnrufbeantworter = anrufbeantworter.GetComponent<BoxCollider>();
		// The collider starts off; each status branch below decides whether interaction is
		// possible.
		colliderAnrufbeantworter.enabled = false;
		
		refPos = transform.Find("refPos").position;
		Destroy(transform.Find("refPos").gameObject);
		
		// Enabling the call forces status 1, so the branch below picks mode 0 whatever status was
		// stored.
		if(ehemannEnabled)
			GameGlobals.anrufbeantworterStatus = 1;
		
		if(GameGlobals.anrufbeantworterStatus == 0)
		{
			colliderAnrufbeantworter.enabled = true;
			flare.SetActive(true);
			mode = 20;
		}
		else if(GameGlobals.anrufbeantworterStatus == 1)
		{
			colliderAnrufbeantworter.enabled = false;
			flare.SetActive(false);	
			
			// Status 1 without the call has nothing left to do, so the component idles.
			if(ehemannEnabled)
				mode = 0;
			else
				mode = -1;
		}
		else if(GameGlobals.anrufbeantworterStatus == 2)
		{
			colliderAnrufbeantworter.enabled = true;
			flare.SetActive(true);
			mode = 30;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Repeated every frame, so turning lights off mid-sequence removes the component in
		// whatever state it is in.
		if(!GameGlobals.electricalLightEnabled)
		{
			anrufbeantworter.GetComponent<HighlightableObject>().enabled = false;
			Destroy(gameObject);
			return;	
		}
		
		if(mode == 0)
		{
			delay -= Time.deltaTime;
			
			if(delay < 0.0f)
				mode = 1;
		}
		else if(mode == 1)
		{
			// Ringing waits for the player to be in room 8 with `door.doorMode` at 0; delay is
			// zeroed so mode 2 rings on its first frame.
			if((GameGlobals.roomInfo.roomID == 8) && (door.doorMode == 0))
			{
				delay = 0.0f;
				mode = 2;	
			}
		}
		else if(mode == 2)
		{
			delay -= Time.deltaTime;
			
			if(delay <= 0.0f)
			{
				// While the player stays away, a ring is started every 3 s.
				sound = MasterAudio.soundInRoomPlayAtPosition("phoneRing", anrufbeantworter.transform.position, 1.0f, 0.01f, 4);
				delay = 3.0f;
			}
			
			// Coming within 2 units of `refPos` in room 7 answers the call: movement is locked,
			// pressure restarts at 0, and chapter music stops before the stinger.
			if(GameGlobals.roomInfo.roomID == 7 && Vector3.Distance(GameGlobals.player.transform.position, refPos) < 2.0f)
			{
				GameGlobals.playerCantMove = true;
				GameGlobals.playerUnderPressure = true;
				GameGlobals.playerPressureValue = 0.0f;
				
				GameGlobals.chapterDefines.chapterMusicControllerEnabled = false;
				MasterAudio.musicStopAll();
				
				soundStinger = MasterAudio.sound2DPlayClip("stinger", "event_stinger_01", 1.0f, 0.01f);
				
				mode = 3;	
			}
		}
		else if(mode == 3)
		{
			if(sound == null)
			{
				MasterAudio.soundInRoomPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f, 4);	
				mode = 4;
			}
			
			// Pressure grows by 0.05 per second from here through mode 13; for example, 10 s of
			// dialogue adds 0.5.
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
		}
		else if(mode == 4)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			// Each dialogue step sets the HUD text and sample, then the next state waits for
			// `showQuestText` to turn false before showing the following line.
			GameGlobals.hudDisplay.showQuestText = true;
			
			GameGlobals.hudDisplay.questText = Localization.Get("ID_HUSBAND_CALL_01", true);
			GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_HUSBAND_CALL_01, anrufbeantworter.transform.position, volumeHusbandCall);
			
			GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
			
			mode = 5;	
		}
		else if(mode == 5)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(soundStinger == null)
				soundStinger = MasterAudio.sound2DPlayClip("stinger", "event_stinger_06", 1.0f, 0.01f);
			
			// Only once the HUD has cleared the previous line does the next one start.
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				GameGlobals.hudDisplay.showQuestText = true;
			
				GameGlobals.hudDisplay.questText = Localization.Get("ID_HUSBAND_CALL_02", true);
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_HUSBAND_CALL_02, anrufbeantworter.transform.position, volumeHusbandCall);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
				
				mode = 6;
			}
		}
		else if(mode == 6)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(soundStinger == null)
				soundStinger = MasterAudio.sound2DPlayClip("stinger", "event_stinger_06", 1.0f, 0.01f);
			
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				GameGlobals.hudDisplay.showQuestText = true;
			
				GameGlobals.hudDisplay.questText = Localization.Get("ID_HUSBAND_CALL_03", true);
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_HUSBAND_CALL_03, anrufbeantworter.transform.position, volumeHusbandCall);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
				
				mode = 7;
			}
		}
		else if(mode == 7)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(soundStinger == null)
				soundStinger = MasterAudio.sound2DPlayClip("stinger", "event_stinger_06", 1.0f, 0.01f);
			
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				GameGlobals.hudDisplay.showQuestText = true;
			
				GameGlobals.hudDisplay.questText = Localization.Get("ID_HUSBAND_CALL_04", true);
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_HUSBAND_CALL_04, anrufbeantworter.transform.position, volumeHusbandCall);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
				
				mode = 8;	
			}
			
		}
		else if(mode == 8)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(soundStinger == null)
				soundStinger = MasterAudio.sound2DPlayClip("stinger", "event_stinger_06", 1.0f, 0.01f);
			
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_30", true);
				// ID_WIFE lines use vocalPlay without a position, unlike the call lines, which
				// play at the `anrufbeantworter` position.
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_30, 1.0f);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
				
				mode = 9;
			}
		}
		else if(mode == 9)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(soundStinger == null)
				soundStinger = MasterAudio.sound2DPlayClip("stinger", "event_stinger_06", 1.0f, 0.01f);
			
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				GameGlobals.hudDisplay.showQuestText = true;
			
				GameGlobals.hudDisplay.questText = Localization.Get("ID_HUSBAND_CALL_05", true);
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_HUSBAND_CALL_05, anrufbeantworter.transform.position, volumeHusbandCall);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
				
				mode = 10;	
			}
		}
		else if(mode == 10)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(soundStinger == null)
				soundStinger = MasterAudio.sound2DPlayClip("stinger", "event_stinger_06", 1.0f, 0.01f);
			
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_31", true);
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_31, 1.0f);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
				
				// Chapter music control is handed back here, two lines before the call ends.
				GameGlobals.chapterDefines.chapterMusicControllerEnabled = true;
				
				mode = 11;	
			}
		}
		else if(mode == 11)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				GameGlobals.hudDisplay.showQuestText = true;
			
				GameGlobals.hudDisplay.questText = Localization.Get("ID_HUSBAND_CALL_06", true);
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_HUSBAND_CALL_06, anrufbeantworter.transform.position, volumeHusbandCall);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
				
				mode = 12;	
			}
		}
		else if(mode == 12)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				// After the last call line, movement and pressure are released, and a flash and
				// shock sound start a 3 s pause.
				GameGlobals.playerCantMove = false;
				GameGlobals.playerUnderPressure = false;
				GameGlobals.playerPressureValue = 0.0f;
				
				GameGlobals.hudDisplay.screenFlashValue = 0.5f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_12", 1.0f, 0.01f);
				
				delay = 3.0f;
				mode = 13;	
			}
		}
		else if(mode == 13)
		{
			GameGlobals.playerPressureValue += Time.deltaTime * 0.05f;
			
			delay -= Time.deltaTime;
			
			if(delay < 0.0f)
			{
				MasterAudio.soundInRoomPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f, 4);
				
				GameGlobals.hudDisplay.showQuestText = true;
				
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_32", true);
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_32, 1.0f);
				
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				// Finishes the call: the flare and collider turn on, status 2 makes later Starts
				// enter mode 30, and `createLevelEndNotizNow` is raised.
				flare.SetActive(true);
				
				GameGlobals.anrufbeantworterStatus = 2;
				colliderAnrufbeantworter.enabled = true;
				
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				
				mode = 30;
			}
		}
		else if(mode == 20)
		{
			// An interaction needs the highlight to be active and "Interact" pressed on Rewired
			// player 0 in the same frame.
			if(highlighAnrufbeantworter.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				sound = MasterAudio.soundPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f);
				
				// textID starts at -1 because mode 21 increments before use, so index 0 is shown
				// first.
				textID = -1;
				mode = 21;
			}	
		}
		else if(mode == 21)
		{
			// Advances one message per cleared HUD; with three keys, indexes 0 to 2 play and the
			// fourth pass ends the replay.
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				textID++;
				
				if(textID < message1.Length)
				{
					// Playback only continues while the player is in room 4, 7 or 10; elsewhere it
					// ends just as if the messages had run out.
					if(GameGlobals.roomInfo.roomID == 4 || GameGlobals.roomInfo.roomID == 7 || GameGlobals.roomInfo.roomID == 10)
					{
						GameGlobals.hudDisplay.showQuestText = true;
			
						GameGlobals.hudDisplay.questText = Localization.Get(message1[textID], true);
						sound = MasterAudio.vocalPlayAtPosition((VocalManager.VocalSample)textID, anrufbeantworter.transform.position, volumeABCall01);
						GameGlobals.hudDisplay.questTextSample = sound;
						
						GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
					}
					else
					{
						GameGlobals.anrufbeantworterStatus = 1;
						sound = MasterAudio.soundPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f);
						flare.SetActive(false);
						colliderAnrufbeantworter.enabled = false;
						
						mode = -1;		
					}
				}
				else
				{
					GameGlobals.anrufbeantworterStatus = 1;
					sound = MasterAudio.soundPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f);
					flare.SetActive(false);
					colliderAnrufbeantworter.enabled = false;
					
					mode = -1;	
				}
			}
			 
		}
		else if(mode == 30)
		{
			if(highlighAnrufbeantworter.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				sound = MasterAudio.soundPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f);
				
				textID = -1;
				mode = 31;
			}	
		}
		else if(mode == 31)
		{
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				textID++;
				
				if(textID < message2.Length)
				{
					if(GameGlobals.roomInfo.roomID == 4 || GameGlobals.roomInfo.roomID == 7 || GameGlobals.roomInfo.roomID == 10)
					{
						GameGlobals.hudDisplay.showQuestText = true;
						
						GameGlobals.hudDisplay.questText = Localization.Get(message2[textID], true);
						// The sample is offset from ID_HUSBAND_CALL_01 by textID, so message2[i]
						// plays the sample i positions after it.
						sound = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_HUSBAND_CALL_01+textID, anrufbeantworter.transform.position, volumeABCall02);
						GameGlobals.hudDisplay.questTextSample = sound;
						
						GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;	
					}
					else
					{
						GameGlobals.anrufbeantworterStatus = 1;
						sound = MasterAudio.soundPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f);
						flare.SetActive(false);
						colliderAnrufbeantworter.enabled = false;
						
						mode = -1;
					}
				}
				else
				{
					GameGlobals.anrufbeantworterStatus = 1;
					sound = MasterAudio.soundPlayAtPosition("voiceboxBeep", anrufbeantworter.transform.position, 1.0f, 0.01f);
					flare.SetActive(false);
					colliderAnrufbeantworter.enabled = false;
					
					mode = -1;
				}
			}			
		}
	}
}
