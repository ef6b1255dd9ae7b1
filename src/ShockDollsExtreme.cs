/*
 * Stages a one-off doll scare in room roomID as a linear state machine on mode. After a random
 * wait, once the room is out of the player's sight and its door is at doorMode 0, it destroys
 * objectToRemove and shows the monkey. When the player next enters, the door is temporarily locked
 * and five more dolls appear one at a time, each once the player stands close to a rendered
 * marker. The last step sets global pressure, flashlight and flash flags and drives every doll
 * through doDolls for 20 seconds. It then resets those flags, hides five dolls, unlocks the door
 * and requests the level-end note.
 */
using UnityEngine;

public class ShockDollsExtreme : MonoBehaviour
{

	public int mode; // 0 = waiting; -1 = deactivated;
	public float minDelay = 30.0f;
	public float maxDelay = 180.0f;
	public float delay;
	public GameObject objectToRemove;
	private GameObject dollBaby;
	private GameObject dollBoy;
	private GameObject dollHalloween;
	private GameObject dollDemonic;
	private GameObject dollLaughing;
	private GameObject dollMonkey;
	private Animation animDollBoy;
	private Animation animDollBaby;
	private Animation animDollHalloween;
	private Animation animDollDemonic;
	private Animation animDollLaughing;
	private Animation animDollMonkey;
	public int roomID;
	public ObjectDoor door;
	
	/// <summary>
	/// Markers for the five reveals in order: refPos1 for the boy, then the baby, Halloween,
	/// laughing and demonic dolls. Each needs Renderer.isVisible and the player within 1.2 units.
	/// </summary>
	public Renderer refPos1;
	public Renderer refPos2;
	public Renderer refPos3;
	public Renderer refPos4;
	public Renderer refPos5;

	// Use this for initialization
	void Start ()
	{
		mode = 0;
		// All six dolls must be direct children under these names; Find returns null otherwise and
		// the .gameObject access throws.
		dollBoy = transform.Find("BoyDoll").gameObject;
		dollBaby = transform.Find("BabyDoll").gameObject;
		dollHalloween = transform.Find("HalloweenDoll").gameObject;
		dollLaughing = transform.Find("LaughingDoll").gameObject;
		dollDemonic = transform.Find("DemonicDoll").gameObject;
		dollMonkey = transform.Find("Monkey").gameObject;

		animDollBoy = dollBoy.GetComponent<Animation>();
		animDollBaby = dollBaby.GetComponent<Animation>();
		animDollHalloween = dollHalloween.GetComponent<Animation>();
		animDollDemonic = dollDemonic.GetComponent<Animation>();
		animDollLaughing = dollLaughing.GetComponent<Animation>();
		animDollMonkey = dollMonkey.GetComponent<Animation>();

		dollBoy.SetActive(false);
		dollBaby.SetActive(false);
		dollHalloween.SetActive(false);
		dollLaughing.SetActive(false);
		dollDemonic.SetActive(false);
		dollMonkey.SetActive(false);
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	}

	/// <summary>
	/// Gives each doll a new randomly chosen clip as soon as its previous one finishes. Calling it
	/// every frame in mode 9 therefore keeps all six moving without cutting clips short.
	/// Random.Range(0, 3) yields 0, 1 or 2, so each three-way choice always plays something.
	/// </summary>
	void doDolls()
	{
		if (!animDollBaby.isPlaying)
		{
			int random = UnityEngine.Random.Range(0, 3);
			if (random == 0)
			{
				animDollBaby.Play("headRotation");
				MasterAudio.soundPlayAtPosition("babyDollLaugh", dollBaby.transform.position, 0.66f, 0.01f);
			}
			else if (random == 1)
			{
				animDollBaby.Play("creep02");
				MasterAudio.soundPlayAtPosition("babyDollLaugh", dollBaby.transform.position, 0.66f, 0.01f);
			}
			else if (random == 2)
			{
				animDollBaby.Play("lookLeft");
				MasterAudio.soundPlayAtPosition("babyDollLaugh", dollBaby.transform.position, 0.66f, 0.01f);
			}
		}

		if (!animDollBoy.isPlaying)
		{
			// The boy's laugh plays before his clip is picked, so it sounds with either of his two
			// clips.
			MasterAudio.soundPlayAtPosition("dollBoyLaugh", dollBoy.transform.position, 1.0f, 0.01f);
			int random = UnityEngine.Random.Range(0, 2);
			if (random == 0)
			{
				animDollBoy.Play("sittingCreep02");
			}
			else if (random == 1)
			{
				animDollBoy.Play("sittingCreep01");
			}
		}

		if (!animDollHalloween.isPlaying)
		{
			int random = UnityEngine.Random.Range(0, 3);
			if (random == 0)
			{
				animDollHalloween.Play("creep01");
				MasterAudio.soundPlayAtPosition("halloweenLaugh2", dollHalloween.transform.position, 0.66f, 0.01f);
			}
			else if (random == 1)
			{
				animDollHalloween.Play("creepTurnLeft");
				MasterAudio.soundPlayAtPosition("halloweenLaugh2", dollHalloween.transform.position, 0.66f, 0.01f);
			}
			else if (random == 2)
			{
				animDollHalloween.Play("creepTurnRight");
				MasterAudio.soundPlayAtPosition("halloweenLaugh2", dollHalloween.transform.position, 0.66f, 0.01f);
			}
		}

		// The monkey always plays cymbals; the laugh is added when Random.Range(0, 2) returns 0,
		// about half the time.
		if (!animDollMonkey.isPlaying)
		{
			animDollMonkey.Play("cymbals");

			int random = UnityEngine.Random.Range(0, 2);
			if (random == 0)
			{
				MasterAudio.soundPlayAtPosition("monkeyLaugh", dollMonkey.transform.position, 1.0f, 0.01f);
			}
			MasterAudio.soundPlayAtPosition("monkeyCymbals", dollMonkey.transform.position, 1.0f, 0.01f);
		}

		if (!animDollLaughing.isPlaying)
		{
			int random = UnityEngine.Random.Range(0, 3);
			if (random == 0)
			{
				// Only the swing clip is slowed, to a third of normal speed, and it plays without
				// a sound.
				animDollLaughing["swing"].speed = 0.33f;
				animDollLaughing.Play("swing");
			}
			else if (random == 1)
			{
				animDollLaughing.Play("headMove01");
				MasterAudio.soundPlayAtPosition("laughingDollLaugh", dollLaughing.transform.position, 0.66f, 0.01f);
			}
			else if (random == 2)
			{
				animDollLaughing.Play("headMove02");
				MasterAudio.soundPlayAtPosition("laughingDollLaugh", dollLaughing.transform.position, 0.66f, 0.01f);
			}
		}

		if (!animDollDemonic.isPlaying)
		{
			int random = UnityEngine.Random.Range(0, 3);
			if (random == 0)
			{
				animDollDemonic.Play("laugh");
				MasterAudio.soundPlayAtPosition("demonicLaugh", dollDemonic.transform.position, 0.66f, 0.01f);
			}
			else if (random == 1)
			{
				animDollDemonic.Play("creep");
				MasterAudio.soundPlayAtPosition("demonicLaugh", dollDemonic.transform.position, 0.66f, 0.01f);
			}
			else if (random == 2)
			{
				animDollDemonic.Play("seek");
				MasterAudio.soundPlayAtPosition("demonicLaugh", dollDemonic.transform.position, 0.66f, 0.01f);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (mode == 0) // Wating
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				mode = 1;
			}
		}
		else if (mode == 1) // Wating for Player to leave the Room
		{
			// Both the room being out of sight and the door at doorMode 0 are needed before
			// objectToRemove is destroyed; until then this check repeats every frame.
			if (!GameGlobals.roomInfo.isRoomVisibleFromPlayer(roomID))
			{
				if (door.doorMode == 0)
				{
					Destroy(objectToRemove);
					dollMonkey.SetActive(true);
					mode = 2;
				}
			}
		}
		else if (mode == 2) // Activate animagtronic, wait until room is entered
		{
			if (GameGlobals.roomInfo.roomID == roomID)
			{
				if (door.doorMode == 0)
				{
					// Fires only on entry with the door at doorMode 0; doorTempLocked stays set
					// until the end of mode 9.
					MasterAudio.soundPlayAtPosition("doorGetLocked", door.transform.position, 1.0f, 0.01f);
					MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_01", 1.0f, 0.01f);
					delay = UnityEngine.Random.Range(5.0f, 10.0f);
					door.doorTempLocked = true;
					mode = 3;
				}
			}
		}
		else if (mode == 3)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				// A step needs both the elapsed countdown and the player within 1.2 units of a
				// rendered marker, so a slow player only postpones it. The new 3 to 6 second delay
				// must pass in the next mode before the following marker is checked.
				if (refPos1.isVisible && Vector3.Distance(GameGlobals.player.transform.position, refPos1.transform.position) < 1.2f)
				{
					delay = UnityEngine.Random.Range(3.0f, 6.0f);
					dollBoy.SetActive(true);
					mode = 4;
				}
			}
		}
		else if (mode == 4)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (refPos2.isVisible && Vector3.Distance(GameGlobals.player.transform.position, refPos2.transform.position) < 1.2f)
				{
					delay = UnityEngine.Random.Range(3.0f, 6.0f);
					dollBaby.SetActive(true);
					mode = 5;
				}
			}
		}
		else if (mode == 5)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (refPos3.isVisible && Vector3.Distance(GameGlobals.player.transform.position, refPos3.transform.position) < 1.2f)
				{
					delay = UnityEngine.Random.Range(3.0f, 6.0f);
					dollHalloween.SetActive(true);
					mode = 6;
				}
			}
		}
		else if (mode == 6)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (refPos4.isVisible && Vector3.Distance(GameGlobals.player.transform.position, refPos4.transform.position) < 1.2f)
				{
					delay = UnityEngine.Random.Range(3.0f, 6.0f);
					dollLaughing.SetActive(true);
					mode = 7;
				}
			}
		}
		else if (mode == 7)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (refPos5.isVisible && Vector3.Distance(GameGlobals.player.transform.position, refPos5.transform.position) < 1.2f)
				{
					// The demonic doll, the last of the five, is followed by a longer 5 to 10
					// second wait before the outburst in mode 8.
					delay = UnityEngine.Random.Range(5.0f, 10.0f);
					dollDemonic.SetActive(true);
					mode = 8;
				}
			}
		}
		else if (mode == 8)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				GameGlobals.playerUnderPressure = true;
				GameGlobals.playerPressureValue = 0.3f;
				GameGlobals.flashlightDistortion = true;
				GameGlobals.hudDisplay.screenFlashValue = 0.3f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				MasterAudio.sound2DPlayClip("stinger", "event_stinger_01", 1.0f, 0.01f);
				// Stopping the monkey makes its isPlaying false, so the doDolls call right after
				// restarts it with cymbals together with the others.
				animDollMonkey.Stop();
				doDolls();
				mode = 9;
				// Length of the outburst: mode 9 runs doDolls every frame until these 20 seconds
				// pass.
				delay = 20.0f;
			}
		}
		else if (mode == 9)
		{
			doDolls();
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				GameGlobals.playerUnderPressure = false;
				GameGlobals.playerPressureValue = 0.0f;
				GameGlobals.flashlightDistortion = false;
				GameGlobals.hudDisplay.screenFlashValue = 0.6f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				// The monkey is not deactivated here and remains in the room after the event.
				dollBaby.SetActive(false);
				dollBoy.SetActive(false);
				dollDemonic.SetActive(false);
				dollHalloween.SetActive(false);
				dollLaughing.SetActive(false);
				MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_11", 1.0f, 0.01f);
				door.doorTempLocked = false;
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				mode = 10;
				delay = 3.0f;
			}
		}
		else if (mode == 10)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				MasterAudio.sound2DPlay("clownLaughLong", 1.0f, 0.01f);
				// No branch handles -1, so the component does nothing further.
				mode = -1;
			}
		}
	}
}
