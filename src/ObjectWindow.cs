/*
 * Animates a window of one, two or four sashes plus two wind-driven shutters, and keeps each
 * sash's mode in the shared GameGlobals status arrays. Start finds the child parts for the
 * configured WINDOW_TYPE, rolls each sash's opening limit and the wobble phases, and restores
 * sashes stored as open, or locks every sash when windowLocked is set. Each frame Update advances
 * the wobble counters and applies the one-shot slam requests. It then runs the per-sash state
 * machines, which open or close a sash when the player presses Interact while its handle is
 * highlighted. Last it computes windowOpenValue, swings the shutters by wind intensity and writes
 * every sash mode back.
 */
using Rewired;
using UnityEngine;

public class ObjectWindow : MonoBehaviour
{
	//States
	public enum WINDOW_MODE
	{
		WINDOW_IS_CLOSED,
		WINDOW_IS_OPENING,
		WINDOW_IS_OPEN,
		WINDOW_IS_CLOSING,
		WINDOW_SLAM_OPEN,
		WINDOW_SLAM_CLOSE,
		WINDOW_LOCKED
	}

	/// <summary>
	/// Decides which sashes exist: SMALL animates only the left1 sash, NORMAL left1 and right1,
	/// DOUBLE all four; both shutters are looked up for every type.
	/// </summary>
	public enum WINDOW_TYPE
	{
		SMALL,
		NORMAL,
		DOUBLE
	}

	public bool windowAllowedForEffects;
	/// <summary>
	/// One-shot request: Update clears it on the next frame and slams every closed sash of this
	/// type open.
	/// </summary>
	public bool windowSlamOpen;
	/// <summary>
	/// One-shot request: Update clears it, slams open or moving sashes shut, locks the rest and
	/// sets windowLocked.
	/// </summary>
	public bool windowSlamClose;
	/// <summary>
	/// While true, sashes in WINDOW_LOCKED stay there; once cleared, each locked sash drops back to
	/// WINDOW_IS_CLOSED on its next update.
	/// </summary>
	public bool windowLocked;

	//Constant
	public WINDOW_TYPE windowType;

	//Variable
	public WINDOW_MODE windowModeLeft1;
	/// <summary>
	/// Modes of all four sashes are kept, slam-closed and saved even for sashes the window type
	/// lacks, but only existing sashes are animated.
	/// </summary>
	public WINDOW_MODE windowModeRight1;
	public WINDOW_MODE windowModeLeft2;
	public WINDOW_MODE windowModeRight2;
	/// <summary>
	/// Average opening of the existing sashes, from 0 when shut to 1 when every sash is at 75
	/// degrees or more; recomputed each Update.
	/// </summary>
	public float windowOpenValue;

	//Teile
	Transform fensterfluegelLinks1;
	/// <summary>
	/// Transforms and handle highlights are only assigned for the sashes the window type has; the
	/// others stay null and their update methods are never called.
	/// </summary>
	Transform fensterfluegelRechts1;
	Transform fensterfluegelLinks2;
	Transform fensterfluegelRechts2;
	HighlightableObject highlightGriffLinks1;
	HighlightableObject highlightGriffRechts1;
	HighlightableObject highlightGriffLinks2;
	HighlightableObject highlightGriffRechts2;
	Transform fensterladenLinks;
	Transform fensterladenRechts;

	//Offset
	float angleFensterfluegelLinks1;
	/// <summary>
	/// Current sash angles in degrees, from 0 up to the matching Max value; Start rolls each Max
	/// between 75 and 93 so every sash stops at its own angle.
	/// </summary>
	float angleFensterfluegelRechts1;
	float angleFensterfluegelLinks2;
	float angleFensterfluegelRechts2;
	/// <summary>
	/// Shutter swing in degrees away from the rest pose, recomputed from the wind each frame.
	/// </summary>
	float angleFensterladenLinks;
	float angleFensterladenRechts;
	float angleFensterfluegelLinks1Max;
	float angleFensterfluegelRechts1Max;
	float angleFensterfluegelLinks2Max;
	float angleFensterfluegelRechts2Max;

	//Animation
	float sinCounter1;
	/// <summary>
	/// Phases for the small wobble added to sash angles; Update advances them at different rates,
	/// sinCounter3 backwards, and each sash combines two or three of their sines into at most about
	/// plus or minus 2 degrees.
	/// </summary>
	float sinCounter2;
	float sinCounter3;

	int fensterladenLinksMode;
	int fensterladenRechtsMode;
	/// <summary>
	/// Shutter oscillator phases, advanced only while wind is at least 0.1, each at its own rate so
	/// the two shutters swing out of step.
	/// </summary>
	float fensterladenLinksSinCount1;
	float fensterladenLinksSinCount2;
	float fensterladenRechtsSinCount1;
	float fensterladenRechtsSinCount2;
	/// <summary>
	/// Armed once a shutter swings to 8 degrees or more; the knock sound plays when it falls back
	/// to 1 degree or less and then disarms, giving one knock per large swing.
	/// </summary>
	bool fensterladenLinksSoundEnabled;
	bool fensterladenRechtsSoundEnabled;

	//System
	public int itemWindowID = -1;
	/// <summary>
	/// Scopes the room sounds and which candles a slam-open blows out.
	/// </summary>
	public int roomID = -1;
	/// <summary>
	/// Last locked-rattle sound, shared by all four sashes: while it is non-null no sash starts
	/// another rattle.
	/// </summary>
	GameObject sound;

	//################################################# Funktionen #################################################
	void Start()
	{
		//Referenzen
		if (windowType == WINDOW_TYPE.DOUBLE)
		{
			// Child names differ per type: DOUBLE uses numbered sash names, NORMAL and SMALL
			// unnumbered ones. Each sash needs a child named griff carrying a HighlightableObject,
			// whose state gates the player's Interact.
			fensterfluegelLinks1 = transform.Find("fensterfluegel_links_01");
			fensterfluegelRechts1 = transform.Find("fensterfluegel_rechts_01");
			fensterfluegelLinks2 = transform.Find("fensterfluegel_links_02");
			fensterfluegelRechts2 = transform.Find("fensterfluegel_rechts_02");
			fensterladenLinks = transform.Find("fensterladen_links");
			fensterladenRechts = transform.Find("fensterladen_rechts");
			highlightGriffLinks1 = fensterfluegelLinks1.transform.Find("griff").GetComponent<HighlightableObject>();
			highlightGriffRechts1 = fensterfluegelRechts1.transform.Find("griff").GetComponent<HighlightableObject>();
			highlightGriffLinks2 = fensterfluegelLinks2.transform.Find("griff").GetComponent<HighlightableObject>();
			highlightGriffRechts2 = fensterfluegelRechts2.transform.Find("griff").GetComponent<HighlightableObject>();
		}
		else if (windowType == WINDOW_TYPE.NORMAL)
		{
			fensterfluegelLinks1 = transform.Find("fensterfluegel_links");
			fensterfluegelRechts1 = transform.Find("fensterfluegel_rechts");
			fensterladenLinks = transform.Find("fensterladen_links");
			fensterladenRechts = transform.Find("fensterladen_rechts");
			highlightGriffLinks1 = fensterfluegelLinks1.transform.Find("griff").GetComponent<HighlightableObject>();
			highlightGriffRechts1 = fensterfluegelRechts1.transform.Find("griff").GetComponent<HighlightableObject>();
		}
		else
		{
			fensterfluegelLinks1 = transform.Find("fensterfluegel_links");
			fensterladenLinks = transform.Find("fensterladen_links");
			fensterladenRechts = transform.Find("fensterladen_rechts");
			highlightGriffLinks1 = fensterfluegelLinks1.transform.Find("griff").GetComponent<HighlightableObject>();
		}

		//Werte Initialisieren
		angleFensterfluegelLinks1 = 0;
		angleFensterfluegelRechts1 = 0;
		angleFensterfluegelLinks2 = 0;
		angleFensterfluegelRechts2 = 0;
		angleFensterladenLinks = 0;
		angleFensterladenRechts = 0;
		fensterladenLinksMode = 0;
		fensterladenRechtsMode = 1;
		// Random start phases between 0 and 360 put shutters of different windows out of step; the
		// first modulo in the update folds them into range.
		fensterladenLinksSinCount1 = Random.Range(0f, 360f);
		fensterladenLinksSinCount2 = Random.Range(0f, 360f);
		fensterladenRechtsSinCount1 = Random.Range(0f, 360f);
		fensterladenRechtsSinCount2 = Random.Range(0f, 360f);
		fensterladenLinksSoundEnabled = false;
		fensterladenRechtsSoundEnabled = false;
		
		// Each sash stops at its own random angle between 75 and 93 degrees; windowOpenValue
		// clamps at 75, so any of these counts as fully open.
		angleFensterfluegelLinks1Max = Random.Range(75f, 93f);
		angleFensterfluegelRechts1Max = Random.Range(75f, 93f);
		angleFensterfluegelLinks2Max = Random.Range(75f, 93f);
		angleFensterfluegelRechts2Max = Random.Range(75f, 93f);
		sinCounter1 = Random.Range(0f, 360f);
		sinCounter2 = Random.Range(0f, 360f);
		sinCounter3 = Random.Range(0f, 360f);
		windowOpenValue = 0;

		//Status laden
		if (windowLocked == false)
		{
			//Status laden
			if (GameGlobals.windowLeft1Status[itemWindowID] == (int)WINDOW_MODE.WINDOW_IS_OPEN)
			{
				// Only a stored WINDOW_IS_OPEN is restored, placing the sash straight at its max
				// angle; any other stored mode, including a mid-swing one, leaves the mode as it
				// was before Start and the angle at 0. All four arrays are read whatever the
				// window type.
				angleFensterfluegelLinks1 = angleFensterfluegelLinks1Max;
				windowModeLeft1 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			if (GameGlobals.windowRight1Status[itemWindowID] == (int)WINDOW_MODE.WINDOW_IS_OPEN)
			{
				angleFensterfluegelRechts1 = angleFensterfluegelRechts1Max;
				windowModeRight1 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			if (GameGlobals.windowLeft2Status[itemWindowID] == (int)WINDOW_MODE.WINDOW_IS_OPEN)
			{
				angleFensterfluegelLinks2 = angleFensterfluegelLinks2Max;
				windowModeLeft2 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			if (GameGlobals.windowRight2Status[itemWindowID] == (int)WINDOW_MODE.WINDOW_IS_OPEN)
			{
				angleFensterfluegelRechts2 = angleFensterfluegelRechts2Max;
				windowModeRight2 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
		}
		else
		{
			// A locked window overrides stored state: every sash starts locked at angle 0 until
			// windowLocked is cleared.
			windowModeLeft1 = WINDOW_MODE.WINDOW_LOCKED;
			windowModeLeft2 = WINDOW_MODE.WINDOW_LOCKED;
			windowModeRight1 = WINDOW_MODE.WINDOW_LOCKED;
			windowModeRight2 = WINDOW_MODE.WINDOW_LOCKED;
		}
		
		sound = null;
	}

	/// <summary>
	/// State machine for the left1 sash, run each frame by Update. Interact while the handle is
	/// highlighted turns closed into opening and open into closing; both move 90 degrees per
	/// second, so an 84 degree limit takes about 0.93 s. Slams move faster, and a slam close ends
	/// locked. The other three sash methods follow the same pattern with their own wobble mix.
	/// </summary>
	void fensterLinks1Update()
	{
		// Wobble of at most plus or minus 2 degrees, added to the written angle while the sash is
		// open or moving.
		float sinOffset = Mathf.Sin(sinCounter1) + Mathf.Sin(sinCounter2);

		// The closed branch writes no rotation, so the sash keeps the pose written on the frame it
		// finished closing.
		if (windowModeLeft1 == WINDOW_MODE.WINDOW_IS_CLOSED)
		{
			//Button Down?
			if (highlightGriffLinks1.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowOpen", transform.position, 1.0f, 0.0f); //SOUND

				windowModeLeft1 = WINDOW_MODE.WINDOW_IS_OPENING;
				// Restart from zero so every opening begins at the closed pose.
				angleFensterfluegelLinks1 = 0;
			}
		}
		else if (windowModeLeft1 == WINDOW_MODE.WINDOW_IS_OPENING)
		{
			//Öffnen Links
			angleFensterfluegelLinks1 += Time.deltaTime * 90;
			// Clamp the overshoot: at 60 fps each frame adds 1.5 degrees, so the last step can
			// pass the max.
			if (angleFensterfluegelLinks1 >= angleFensterfluegelLinks1Max)
			{
				angleFensterfluegelLinks1 = angleFensterfluegelLinks1Max;
				windowModeLeft1 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelLinks1.localEulerAngles = new Vector3(0, angleFensterfluegelLinks1 + sinOffset, 0);
		}
		else if (windowModeLeft1 == WINDOW_MODE.WINDOW_IS_OPEN)
		{
			//Button Down?
			if (highlightGriffLinks1.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowClose", transform.position, 1.0f, 0.0f); //SOUND
				windowModeLeft1 = WINDOW_MODE.WINDOW_IS_CLOSING;
			}
			// Written every frame while open so the wobble keeps moving the sash.
			fensterfluegelLinks1.localEulerAngles = new Vector3(0, angleFensterfluegelLinks1 + sinOffset, 0);
		}
		else if (windowModeLeft1 == WINDOW_MODE.WINDOW_IS_CLOSING)
		{
			//Schließen Links
			angleFensterfluegelLinks1 -= Time.deltaTime * 90;
			if (angleFensterfluegelLinks1 <= 0)
			{
				angleFensterfluegelLinks1 = 0;
				windowModeLeft1 = WINDOW_MODE.WINDOW_IS_CLOSED;
				// Drop the wobble on the closing frame so the sash comes to rest exactly at 0
				// degrees.
				sinOffset = 0;
			}
			fensterfluegelLinks1.localEulerAngles = new Vector3(0, angleFensterfluegelLinks1 + sinOffset, 0);
		}
		else if (windowModeLeft1 == WINDOW_MODE.WINDOW_SLAM_OPEN)
		{
			//Öffnen Links
			angleFensterfluegelLinks1 += Time.deltaTime * 190;
			if (angleFensterfluegelLinks1 >= angleFensterfluegelLinks1Max)
			{
				angleFensterfluegelLinks1 = angleFensterfluegelLinks1Max;
				windowModeLeft1 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelLinks1.localEulerAngles = new Vector3(0, angleFensterfluegelLinks1 + sinOffset, 0);
		}
		else if (windowModeLeft1 == WINDOW_MODE.WINDOW_SLAM_CLOSE)
		{
			//Schließen Links
			angleFensterfluegelLinks1 -= Time.deltaTime * 250;
			if (angleFensterfluegelLinks1 <= 0)
			{
				angleFensterfluegelLinks1 = 0;
				// A slam close ends locked, not closed, so the sash cannot be opened until
				// windowLocked is cleared.
				windowModeLeft1 = WINDOW_MODE.WINDOW_LOCKED;
				sinOffset = 0;
			}
			fensterfluegelLinks1.localEulerAngles = new Vector3(0, angleFensterfluegelLinks1 + sinOffset, 0);
		}
		else if (windowModeLeft1 == WINDOW_MODE.WINDOW_LOCKED)
		{
			//Button Down?
			if (highlightGriffLinks1.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact") && sound == null)
			{
				// The returned sound object goes into the shared field, blocking further rattles
				// from any sash while it is non-null.
				sound = MasterAudio.soundPlayAtPosition("windowLocked", highlightGriffLinks1.transform.position, 1.0f, 0.01f);
			}

			// Checked every frame, so clearing windowLocked unlocks the sash without any
			// interaction.
			if (windowLocked == false)
			{
				windowModeLeft1 = WINDOW_MODE.WINDOW_IS_CLOSED;
			}
		}
	}

	/// <summary>
	/// Mirror of the left1 machine for the right1 sash: angles are negated when written so it
	/// swings the other way, its wobble mixes counters 2 and 3, and a slam opens it at 205 degrees
	/// per second.
	/// </summary>
	void fensterRechts1Update()
	{
		float sinOffset = Mathf.Sin(sinCounter2) + Mathf.Sin(sinCounter3);

		if (windowModeRight1 == WINDOW_MODE.WINDOW_IS_CLOSED)
		{
			//Button Down?
			if (highlightGriffRechts1.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowOpen", transform.position, 1.0f, 0.0f); //SOUND

				windowModeRight1 = WINDOW_MODE.WINDOW_IS_OPENING;
				angleFensterfluegelRechts1 = 0;
			}
		}
		else if (windowModeRight1 == WINDOW_MODE.WINDOW_IS_OPENING)
		{
			//Öffnen Rechts
			angleFensterfluegelRechts1 += Time.deltaTime * 90;
			if (angleFensterfluegelRechts1 >= angleFensterfluegelRechts1Max)
			{
				angleFensterfluegelRechts1 = angleFensterfluegelRechts1Max;
				windowModeRight1 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelRechts1.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts1 + sinOffset, 0);
		}
		else if (windowModeRight1 == WINDOW_MODE.WINDOW_IS_OPEN)
		{
			//Button Down?
			if (highlightGriffRechts1.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowClose", transform.position, 1.0f, 0.0f); //SOUND
				windowModeRight1 = WINDOW_MODE.WINDOW_IS_CLOSING;
			}
			fensterfluegelRechts1.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts1 + sinOffset, 0);
		}
		else if (windowModeRight1 == WINDOW_MODE.WINDOW_IS_CLOSING)
		{
			//Schließen Rechts
			angleFensterfluegelRechts1 -= Time.deltaTime * 90;
			if (angleFensterfluegelRechts1 <= 0)
			{
				angleFensterfluegelRechts1 = 0;
				windowModeRight1 = WINDOW_MODE.WINDOW_IS_CLOSED;
				sinOffset = 0;
			}
			fensterfluegelRechts1.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts1 + sinOffset, 0);
		}
		else if (windowModeRight1 == WINDOW_MODE.WINDOW_SLAM_OPEN)
		{
			//Öffnen Rechts
			angleFensterfluegelRechts1 += Time.deltaTime * 205;
			if (angleFensterfluegelRechts1 >= angleFensterfluegelRechts1Max)
			{
				angleFensterfluegelRechts1 = angleFensterfluegelRechts1Max;
				windowModeRight1 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelRechts1.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts1 + sinOffset, 0);
		}
		else if (windowModeRight1 == WINDOW_MODE.WINDOW_SLAM_CLOSE)
		{
			//Schließen Rechts
			angleFensterfluegelRechts1 -= Time.deltaTime * 250;
			if (angleFensterfluegelRechts1 <= 0)
			{
				angleFensterfluegelRechts1 = 0;
				windowModeRight1 = WINDOW_MODE.WINDOW_LOCKED;
				sinOffset = 0;
			}
			fensterfluegelRechts1.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts1 + sinOffset, 0);
		}
		else if (windowModeRight1 == WINDOW_MODE.WINDOW_LOCKED)
		{
			//Button Down?
			if (highlightGriffRechts1.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact") && sound == null)
			{
				sound = MasterAudio.soundPlayAtPosition("windowLocked", highlightGriffRechts1.transform.position, 1.0f, 0.01f);
			}

			if (windowLocked == false)
			{
				windowModeRight1 = WINDOW_MODE.WINDOW_IS_CLOSED;
			}
		}
	}

	/// <summary>
	/// Same machine for the left2 sash, with wobble from counters 1 and 3; only DOUBLE windows call
	/// it.
	/// </summary>
	void fensterLinks2Update()
	{
		float sinOffset = Mathf.Sin(sinCounter1) + Mathf.Sin(sinCounter3);

		if (windowModeLeft2 == WINDOW_MODE.WINDOW_IS_CLOSED)
		{
			//Button Down?
			if (highlightGriffLinks2.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowOpen", transform.position, 1.0f, 0.0f); //SOUND

				windowModeLeft2 = WINDOW_MODE.WINDOW_IS_OPENING;
				angleFensterfluegelLinks2 = 0;
			}
		}
		else if (windowModeLeft2 == WINDOW_MODE.WINDOW_IS_OPENING)
		{
			//Öffnen Links
			angleFensterfluegelLinks2 += Time.deltaTime * 90;
			if (angleFensterfluegelLinks2 >= angleFensterfluegelLinks2Max)
			{
				angleFensterfluegelLinks2 = angleFensterfluegelLinks2Max;
				windowModeLeft2 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelLinks2.localEulerAngles = new Vector3(0, angleFensterfluegelLinks2 + sinOffset, 0);
		}
		else if (windowModeLeft2 == WINDOW_MODE.WINDOW_IS_OPEN)
		{
			//Button Down?
			if (highlightGriffLinks2.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowClose", transform.position, 1.0f, 0.0f); //SOUND
				windowModeLeft2 = WINDOW_MODE.WINDOW_IS_CLOSING;
			}
			fensterfluegelLinks2.localEulerAngles = new Vector3(0, angleFensterfluegelLinks2 + sinOffset, 0);
		}
		else if (windowModeLeft2 == WINDOW_MODE.WINDOW_IS_CLOSING)
		{
			//Schließen Links
			angleFensterfluegelLinks2 -= Time.deltaTime * 90;
			if (angleFensterfluegelLinks2 <= 0)
			{
				angleFensterfluegelLinks2 = 0;
				windowModeLeft2 = WINDOW_MODE.WINDOW_IS_CLOSED;
				sinOffset = 0;
			}
			fensterfluegelLinks2.localEulerAngles = new Vector3(0, angleFensterfluegelLinks2 + sinOffset, 0);
		}
		else if (windowModeLeft2 == WINDOW_MODE.WINDOW_SLAM_OPEN)
		{
			//Öffnen Links
			angleFensterfluegelLinks2 += Time.deltaTime * 190;
			if (angleFensterfluegelLinks2 >= angleFensterfluegelLinks2Max)
			{
				angleFensterfluegelLinks2 = angleFensterfluegelLinks2Max;
				windowModeLeft2 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelLinks2.localEulerAngles = new Vector3(0, angleFensterfluegelLinks2 + sinOffset, 0);
		}
		else if (windowModeLeft2 == WINDOW_MODE.WINDOW_SLAM_CLOSE)
		{
			//Schließen Links
			angleFensterfluegelLinks2 -= Time.deltaTime * 250;
			if (angleFensterfluegelLinks2 <= 0)
			{
				angleFensterfluegelLinks2 = 0;
				windowModeLeft2 = WINDOW_MODE.WINDOW_LOCKED;
				sinOffset = 0;
			}
			fensterfluegelLinks2.localEulerAngles = new Vector3(0, angleFensterfluegelLinks2 + sinOffset, 0);
		}
		else if (windowModeLeft2 == WINDOW_MODE.WINDOW_LOCKED)
		{
			//Button Down?
			if (highlightGriffLinks2.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact") && sound == null)
			{
				sound = MasterAudio.soundPlayAtPosition("windowLocked", highlightGriffLinks2.transform.position, 1.0f, 0.0f);
			}

			if (windowLocked == false)
			{
				windowModeLeft2 = WINDOW_MODE.WINDOW_IS_CLOSED;
			}
		}
	}

	/// <summary>
	/// Right2 version, negated like right1; its wobble adds half the sum of the sines of counters 2
	/// and 3 to the sine of counter 1, still within plus or minus 2 degrees, and a slam opens it at
	/// 197 degrees per second.
	/// </summary>
	void fensterRechts2Update()
	{
		float sinOffset = Mathf.Sin(sinCounter1) + ((Mathf.Sin(sinCounter3) + Mathf.Sin(sinCounter2)) / 2.0f);

		if (windowModeRight2 == WINDOW_MODE.WINDOW_IS_CLOSED)
		{
			//Button Down?
			if (highlightGriffRechts2.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowOpen", transform.position, 1.0f, 0.0f); //SOUND

				windowModeRight2 = WINDOW_MODE.WINDOW_IS_OPENING;
				angleFensterfluegelRechts2 = 0;
			}
		}
		else if (windowModeRight2 == WINDOW_MODE.WINDOW_IS_OPENING)
		{
			//Öffnen Rechts
			angleFensterfluegelRechts2 += Time.deltaTime * 90;
			if (angleFensterfluegelRechts2 >= angleFensterfluegelRechts2Max)
			{
				angleFensterfluegelRechts2 = angleFensterfluegelRechts2Max;
				windowModeRight2 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelRechts2.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts2 + sinOffset, 0);
		}
		else if (windowModeRight2 == WINDOW_MODE.WINDOW_IS_OPEN)
		{
			//Button Down?
			if (highlightGriffRechts2.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("windowClose", transform.position, 1.0f, 0.0f); //SOUND
				windowModeRight2 = WINDOW_MODE.WINDOW_IS_CLOSING;
			}
			fensterfluegelRechts2.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts2 + sinOffset, 0);
		}
		else if (windowModeRight2 == WINDOW_MODE.WINDOW_IS_CLOSING)
		{
			//Schließen Rechts
			angleFensterfluegelRechts2 -= Time.deltaTime * 90;
			if (angleFensterfluegelRechts2 <= 0)
			{
				angleFensterfluegelRechts2 = 0;
				windowModeRight2 = WINDOW_MODE.WINDOW_IS_CLOSED;
				sinOffset = 0;
			}
			fensterfluegelRechts2.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts2 + sinOffset, 0);
		}
		else if (windowModeRight2 == WINDOW_MODE.WINDOW_SLAM_OPEN)
		{
			//Öffnen Rechts
			angleFensterfluegelRechts2 += Time.deltaTime * 197;
			if (angleFensterfluegelRechts2 >= angleFensterfluegelRechts2Max)
			{
				angleFensterfluegelRechts2 = angleFensterfluegelRechts2Max;
				windowModeRight2 = WINDOW_MODE.WINDOW_IS_OPEN;
			}
			fensterfluegelRechts2.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts2 + sinOffset, 0);
		}
		else if (windowModeRight2 == WINDOW_MODE.WINDOW_SLAM_CLOSE)
		{
			//Schließen Rechts
			angleFensterfluegelRechts2 -= Time.deltaTime * 250;
			if (angleFensterfluegelRechts2 <= 0)
			{
				angleFensterfluegelRechts2 = 0;
				windowModeRight2 = WINDOW_MODE.WINDOW_LOCKED;
				sinOffset = 0;
			}
			fensterfluegelRechts2.localEulerAngles = new Vector3(0, -angleFensterfluegelRechts2 + sinOffset, 0);
		}
		else if (windowModeRight2 == WINDOW_MODE.WINDOW_LOCKED)
		{
			//Button Down?
			if (highlightGriffRechts2.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact") && sound == null)
			{
				sound = MasterAudio.soundPlayAtPosition("windowLocked", highlightGriffRechts2.transform.position, 1.0f, 0.0f);
			}

			if (windowLocked == false)
			{
				windowModeRight2 = WINDOW_MODE.WINDOW_IS_CLOSED;
			}
		}
	}

	/// <summary>
	/// Swings both shutters from the global wind intensity. Below 0.1 they rest at 0; otherwise 0.1
	/// is subtracted and the angle is (sin a + sin b + 2) times the reduced intensity times 5,
	/// spanning 0 to 20 times that value. Example: wind 0.6 gives 0.5, a swing of 0 to 10 degrees.
	/// </summary>
	void fensterladenUpdate()
	{
		float intensity = GameGlobals.weatherController.globalWindIntensity;

		if (intensity < 0.1f)
		{
			angleFensterladenLinks = 0;
			angleFensterladenRechts = 0;
		}
		else
		{
			// Subtracting the threshold makes the swing grow from zero at wind 0.1 instead of
			// jumping.
			intensity -= 0.1f;

			// Phase speed scales with the wind; wrapping at 20 pi, a whole number of sine periods,
			// keeps the value small without a jump in the sine.
			fensterladenLinksSinCount1 = (fensterladenLinksSinCount1 + (Time.deltaTime * 7.1f * intensity)) % 62.831856f;
			fensterladenLinksSinCount2 = (fensterladenLinksSinCount2 + (Time.deltaTime * 5.9f * intensity)) % 62.831856f;

			fensterladenRechtsSinCount1 = (fensterladenRechtsSinCount1 + (Time.deltaTime * 9.3f * intensity)) % 62.831856f;
			fensterladenRechtsSinCount2 = (fensterladenRechtsSinCount2 + (Time.deltaTime * 4.2f * intensity)) % 62.831856f;

			angleFensterladenLinks = (Mathf.Sin(fensterladenLinksSinCount1) + Mathf.Sin(fensterladenLinksSinCount2) + 2) * intensity * 5f;
			angleFensterladenRechts = (Mathf.Sin(fensterladenRechtsSinCount1) + Mathf.Sin(fensterladenRechtsSinCount2) + 2) * intensity * 5f;

			// Reaching 8 degrees needs a reduced intensity of at least 0.4, that is wind 0.5 or
			// more, so gentler wind never arms a knock.
			if (angleFensterladenLinks >= 8)
			{
				fensterladenLinksSoundEnabled = true;
			}
			if (angleFensterladenRechts >= 8)
			{
				fensterladenRechtsSoundEnabled = true;
			}

			if (fensterladenLinksSoundEnabled && angleFensterladenLinks <= 1.0f)
			{
				fensterladenLinksSoundEnabled = false;
				// Knock volume follows the reduced intensity.
				MasterAudio.soundInRoomPlayAtPosition("fensterladen", fensterladenLinks.position, intensity * 1.0f, 0.01f, 0); //SOUND
			}
			if (fensterladenRechtsSoundEnabled && angleFensterladenRechts <= 1.0f)
			{
				fensterladenRechtsSoundEnabled = false;
				MasterAudio.soundInRoomPlayAtPosition("fensterladen", fensterladenRechts.position, intensity * 1.0f, 0.01f, 0); //SOUND
			}
		}

		// Rest pose is 180 degrees; the left shutter subtracts its angle and the right one adds
		// it, so they swing in mirrored directions.
		fensterladenLinks.transform.localEulerAngles = new Vector3(0, 180 - angleFensterladenLinks, 0);
		fensterladenRechts.transform.localEulerAngles = new Vector3(0, -180 + angleFensterladenRechts, 0);
	}

	/// <summary>
	/// Per-frame driver. Slam requests are applied before the sash machines so the new modes
	/// animate this frame, windowOpenValue is computed from the angles just updated, and the modes
	/// are written to GameGlobals last so the stored status matches this frame.
	/// </summary>
	void Update()
	{
		//Animation-Counter
		sinCounter1 = (sinCounter1 + Time.deltaTime * 2.5f) % 62.831856f;
		sinCounter2 = (sinCounter2 + Time.deltaTime * 6) % 62.831856f;
		sinCounter3 = (sinCounter3 - Time.deltaTime * 3.7f) % 62.831856f;

		//Fenster zuschlagen
		if (windowSlamOpen)
		{
			// Cleared first so the request acts only once.
			windowSlamOpen = false;

			int windowOpenCount = 0;
			
			// Only closed sashes that exist for this type slam open; open, moving or locked ones
			// are left alone. Left1 exists for every type.
			if (windowModeLeft1 == WINDOW_MODE.WINDOW_IS_CLOSED)
			{
				windowModeLeft1 = WINDOW_MODE.WINDOW_SLAM_OPEN;
				windowOpenCount++;
			}
			if (windowModeLeft2 == WINDOW_MODE.WINDOW_IS_CLOSED && windowType == WINDOW_TYPE.DOUBLE)
			{
				windowModeLeft2 = WINDOW_MODE.WINDOW_SLAM_OPEN;
				windowOpenCount++;
			}
			if (windowModeRight1 == WINDOW_MODE.WINDOW_IS_CLOSED && windowType != WINDOW_TYPE.SMALL)
			{
				windowModeRight1 = WINDOW_MODE.WINDOW_SLAM_OPEN;
				windowOpenCount++;
			}
			if (windowModeRight2 == WINDOW_MODE.WINDOW_IS_CLOSED && windowType == WINDOW_TYPE.DOUBLE)
			{
				windowModeRight2 = WINDOW_MODE.WINDOW_SLAM_OPEN;
				windowOpenCount++;
			}

			// Gust, slam sound and candle blow-out happen only if at least one sash actually
			// opened.
			if (windowOpenCount > 0)
			{
				MasterAudio.soundInRoomPlayAtPosition("windGust", transform.position, 1.0f, 0.0f, roomID); //SOUND
				MasterAudio.soundInRoomPlayAtPosition("windowSlamOpen", transform.position, 1.0f, 0.0f, roomID); //SOUND
				
				//Candle Blowout
				for (int i = 0; i < GameGlobals.numCandlesInScene; i++)
				{
					// Only candles in this window's room are blown out.
					if (GameGlobals.candlesInScene[i].roomID == roomID)
					{
						GameGlobals.candlesInScene[i].blowOutCandle();
					}
				}
			}
		}
		if (windowSlamClose)
		{
			windowSlamClose = false;

			int windowCloseCount = 0;

			// Open or moving sashes, including ones mid-slam-open, slam shut; every other mode,
			// closed included, becomes locked at once. This applies to all four sashes regardless
			// of window type.
			if (windowModeLeft1 == WINDOW_MODE.WINDOW_IS_OPEN || windowModeLeft1 == WINDOW_MODE.WINDOW_IS_OPENING || windowModeLeft1 == WINDOW_MODE.WINDOW_IS_CLOSING || windowModeLeft1 == WINDOW_MODE.WINDOW_SLAM_OPEN)
			{
				windowModeLeft1 = WINDOW_MODE.WINDOW_SLAM_CLOSE;
				windowCloseCount++;
			}
			else
			{
				windowModeLeft1 = WINDOW_MODE.WINDOW_LOCKED;
			}
			if (windowModeLeft2 == WINDOW_MODE.WINDOW_IS_OPEN || windowModeLeft2 == WINDOW_MODE.WINDOW_IS_OPENING || windowModeLeft2 == WINDOW_MODE.WINDOW_IS_CLOSING || windowModeLeft2 == WINDOW_MODE.WINDOW_SLAM_OPEN)
			{
				windowModeLeft2 = WINDOW_MODE.WINDOW_SLAM_CLOSE;
				windowCloseCount++;
			}
			else
			{
				windowModeLeft2 = WINDOW_MODE.WINDOW_LOCKED;
			}
			if (windowModeRight1 == WINDOW_MODE.WINDOW_IS_OPEN || windowModeRight1 == WINDOW_MODE.WINDOW_IS_OPENING || windowModeRight1 == WINDOW_MODE.WINDOW_IS_CLOSING || windowModeRight1 == WINDOW_MODE.WINDOW_SLAM_OPEN)
			{
				windowModeRight1 = WINDOW_MODE.WINDOW_SLAM_CLOSE;
				windowCloseCount++;
			}
			else
			{
				windowModeRight1 = WINDOW_MODE.WINDOW_LOCKED;
			}
			if (windowModeRight2 == WINDOW_MODE.WINDOW_IS_OPEN || windowModeRight2 == WINDOW_MODE.WINDOW_IS_OPENING || windowModeRight2 == WINDOW_MODE.WINDOW_IS_CLOSING || windowModeRight2 == WINDOW_MODE.WINDOW_SLAM_OPEN)
			{
				windowModeRight2 = WINDOW_MODE.WINDOW_SLAM_CLOSE;
				windowCloseCount++;
			}
			else
			{
				windowModeRight2 = WINDOW_MODE.WINDOW_LOCKED;
			}
			// Holds the sashes locked: each locked branch returns to closed only once this is
			// false again.
			windowLocked = true;
			
			if (windowCloseCount > 0)
			{
				// Plays only if at least one sash was open or moving.
				MasterAudio.soundInRoomPlayAtPosition("doorHardClose", transform.position, 2.0f, 0.0f, roomID); //SOUND
			}
		}

		////FENSTERFLÜGEL#############################
		//DOUBLE
		//NORMAL
		//SMALL
		fensterLinks1Update();
		
		// Right1 runs for NORMAL and DOUBLE; its transform and handle are null for SMALL.
		if (windowType != WINDOW_TYPE.SMALL)
		{
			fensterRechts1Update();
		}

		//DOUBLE
		if (windowType == WINDOW_TYPE.DOUBLE)
		{
			fensterLinks2Update();
			fensterRechts2Update();
		}
		
		//Wert errechnen
		if (windowType == WINDOW_TYPE.SMALL)
		{
			windowOpenValue = Mathf.Clamp(angleFensterfluegelLinks1, 0f, 75f) / 75f;
		}
		else if (windowType == WINDOW_TYPE.NORMAL)
		{
			// Example for NORMAL: left at 84 degrees clamps to 75 and gives 1.0, right at 37.5
			// gives 0.5, so the average is 0.75.
			windowOpenValue = (Mathf.Clamp(angleFensterfluegelLinks1, 0f, 75f) / 75f + Mathf.Clamp(angleFensterfluegelRechts1, 0f, 75f) / 75f) / 2f;
		}
		else
		{
			windowOpenValue = (Mathf.Clamp(angleFensterfluegelLinks1, 0f, 75f) / 75f + Mathf.Clamp(angleFensterfluegelRechts1, 0f, 75f) / 75f +
				Mathf.Clamp(angleFensterfluegelLinks2, 0f, 75f) / 75f + Mathf.Clamp(angleFensterfluegelRechts2, 0f, 75f) / 75f) / 4f;
		}

		//FENSTERLÄDEN

		fensterladenUpdate();

		//Aktualisieren
		GameGlobals.windowLeft1Status[itemWindowID] = (int)windowModeLeft1;
		// Written every frame, transient modes included; on the next Start only WINDOW_IS_OPEN is
		// restored from these arrays.
		GameGlobals.windowRight1Status[itemWindowID] = (int)windowModeRight1;
		GameGlobals.windowLeft2Status[itemWindowID] = (int)windowModeLeft2;
		GameGlobals.windowRight2Status[itemWindowID] = (int)windowModeRight2;
	}
}
