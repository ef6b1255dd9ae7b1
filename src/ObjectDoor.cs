/*
 * Drives a hinged door as a frame-by-frame state machine held in doorMode. Update reads the
 * Interact button while a handle is highlighted and picks one of three paths: a locked handle
 * rattle, a key unlock, or a normal open. It then moves the handle and door angles each frame
 * until the door swings shut again. The lock state is mirrored into GameGlobals.doorIsLockedStatus
 * at itemDoorID; Start seeds it or reads it back, and Update writes it every frame. A linked
 * secondDoor is opened by setting its openDoorNow and dontPlayOwnSound flags, which that door acts
 * on in its own mode 0.
 */
using UnityEngine;
using Rewired;
using HighlightingSystem;

public class ObjectDoor : MonoBehaviour
{
	/// <summary>
	/// Opened along with this door through its request flags; after a key unlock its doorIsLocked
	/// is also cleared, so it opens even if it was locked.
	/// </summary>
	public ObjectDoor secondDoor;

	/// <summary>
	/// Used unchecked as the index into GameGlobals.doorIsLockedStatus in both Start and Update, so
	/// it must be valid for that table.
	/// </summary>
	public int itemDoorID = -1;

	/// <summary>
	/// Can be cleared by using the matching key.
	/// </summary>
	public bool doorIsLocked;
	/// <summary>
	/// Checked before doorIsLocked, so while it is set the door only rattles, even when the player
	/// holds the right key.
	/// </summary>
	public bool doorTempLocked;
	/// <summary>
	/// True adds doorAngle to the closed yaw and uses the handle angle as is; false subtracts
	/// doorAngle and mirrors the handle angle.
	/// </summary>
	public bool doorLeftSide = true; //true - links, false - rechts
	/// <summary>
	/// -1 means no key can open a locked door; any other value indexes
	/// GameGlobals.collectedKeyList.
	/// </summary>
	public int keyID = -1;

	public DoorTyp doorTyp;

	/// <summary>
	/// Open request from another door, read only in mode 0 and only in a frame when neither handle
	/// is highlighted; cleared once used.
	/// </summary>
	public bool openDoorNow;
	public bool closeDoorNow;
	/// <summary>
	/// Set while an opening swing is between 55 and 90 degrees, and cleared when the door reaches
	/// full open.
	/// </summary>
	public bool doorHalfOpen;
	public bool doorIsOpening;

	/// <summary>
	/// doorAngle / 90, so 0 means closed and 1 fully open; the scare opening stops near 12 / 90 ≈
	/// 0.13.
	/// </summary>
	public float doorOpenValue;

	/// <summary>
	/// Read only in mode 0 and ignored while doorIsLocked; starts the slow partial opening in modes
	/// 7 to 10.
	/// </summary>
	public bool scareOpenDoorABit;
	public Transform scareOpenDoorABitTriggerPos;

	public int doorMode;
	/* 0: idle
	 * 1: open handle
	 * 2: open door
	 * 3: wait seconds and than close door
	 * 4: close door, open handle automatically
	 * 5: door locked (handle open and close)
	 * 6: 1 second wait, than open door quickly (key)
	 * 7: open handle (scare open door bit)
	 * 8: open door slowly
	 * 9: wait until player is near door
	 * 10: close door slowly
	 */

	public bool interactionDisabled;
	/// <summary>
	/// Set true whenever a closing swing ends; Start sets it false only for doors placed open.
	/// </summary>
	public bool doorIsClosed = true;

	/// <summary>
	/// Silences this door's open and close sounds when a partner door already plays them; cleared
	/// in Awake and when a close finishes in mode 4 or 10.
	/// </summary>
	[HideInInspector] public bool dontPlayOwnSound;

	/// <summary>
	/// Local yaw of the closed door, captured in Awake; every rotation is written as this value
	/// plus or minus doorAngle.
	/// </summary>
	private float doorClosedAngle;
	private float doorAngle;
	private float doorHandleAngle;
	/// <summary>
	/// Counts down from 1 second in mode 3 and counts up to 1.2 seconds in mode 6.
	/// </summary>
	private float timer;
	/// <summary>
	/// Completed handle rattles in mode 5; the second one returns the door to mode 0.
	/// </summary>
	private int lockedCount;
	private int doorLockedMode; //Mode for door locked opening/closing handle
	private HighlightableObject highlightHandleLeft;
	private HighlightableObject highlightHandleRight;
	/// <summary>
	/// Point halfway between the hinge pivot and the front handle, one unit above the pivot; mode 3
	/// measures the player's distance from it before closing.
	/// </summary>
	private Vector3 doorCenterPos;
	private BoxCollider doorCollider;

	private float baseAngle;

	/// <summary>
	/// False places the door fully open at start, with interaction disabled, waiting in mode 3.
	/// </summary>
	public bool initialStateClosed = true;

	private Transform door;
	private Transform handleLeft;
	private Transform handleRight;

	public bool playShockEffect;
	public string shockEffectSoundGroup;
	public string shockEffectSoundClip;

	public enum DoorTyp
	{
		WOOD,
		METAL
	};

	/* ObjectDoor Script Functions 
	 * Awake() - Load the references
	 * Start()
	 * Update() - Check player opening/closing door
	 */

	void Awake()
	{
		dontPlayOwnSound = false;
		//Set variables which have no relation to the serialization
		door = gameObject.transform;
		// Both handle children must exist under these names, because their highlight components
		// and positions are used without null checks.
		handleLeft = transform.Find("griff_vorne");
		handleRight = transform.Find("griff_hinten");
		// Captured before Start rotates an open-placed door, so the reference stays the closed
		// pose.
		doorClosedAngle = door.localEulerAngles.y;
		highlightHandleLeft = handleLeft.gameObject.GetComponent<HighlightableObject>();
		highlightHandleRight = handleRight.gameObject.GetComponent<HighlightableObject>();
		// Blocking collider of the door leaf; the opening and closing modes turn it off while the
		// door swings.
		doorCollider = transform.Find("tuere").GetComponent<BoxCollider>();
		doorCollider.enabled = true;

		doorHandleAngle = 0f;
		doorAngle = 0f;

		doorTempLocked = false;

		doorLockedMode = 0;

		Vector3 center;
		// Either branch gives the plain average of the two coordinates; e.g. pivot x 4 and handle
		// x 2 give (4 - 2) / 2 + 2 = 3.
		if(transform.position.x > handleLeft.position.x)
		{
			center.x = (transform.position.x - handleLeft.position.x)/2f + handleLeft.position.x;
		}
		else
		{
			center.x = (handleLeft.position.x - transform.position.x)/2f + transform.position.x;
		}
		if(transform.position.z > handleLeft.position.z)
		{
			center.z = (transform.position.z - handleLeft.position.z)/2f + handleLeft.position.z;
		}
		else
		{
			center.z = (handleLeft.position.z - transform.position.z)/2f + transform.position.z;
		}

		doorCenterPos = new Vector3(center.x, transform.position.y+1f, center.z);
	}

	void Start()
	{
		doorMode = 0; 
		interactionDisabled = false;

		//Load door status
		if(GameGlobals.chapterIndex == 0) //only save door lock states from chapter 1
		{
			GameGlobals.doorIsLockedStatus[itemDoorID] = doorIsLocked;
		}
		else
		{
			doorIsLocked = GameGlobals.doorIsLockedStatus[itemDoorID];
		}

		// Because interaction stays disabled, mode 3 skips its timer branch, so only closeDoorNow
		// can shut this door.
		if(!initialStateClosed)
		{
			interactionDisabled = true;
			doorAngle = 90f;
			doorOpenValue = 1f;
			doorIsClosed = false;
			if(doorLeftSide)
			{
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle + doorAngle, 0);
			}
			else
			{
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle - doorAngle, 0);
			}
			doorMode = 3;
		}
		else	
		{
			doorIsClosed = true;
		}
		scareOpenDoorABit = false;
	}

	void Update()
	{
		//Interaction disabled
		if(interactionDisabled)
		{
			highlightHandleLeft.enabled = false;
			highlightHandleRight.enabled = false;
		}
		else
		{
			highlightHandleLeft.enabled = true;
			highlightHandleRight.enabled = true;
		}

		//Check player mode interactions
		if(doorMode == 0) //Handle closed and door closed
		{
			// Input counts only while the player has one of the handles highlighted.
			if(highlightHandleLeft.currentState || highlightHandleRight.currentState)
			{
				if(ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
				{
					if(doorTempLocked) //Play sound and nothing else
					{
						doorMode = 5;
						doorLockedMode = 0;
						doorHandleAngle = 0f;
						lockedCount = 0;
						switch(doorTyp)
						{
							case DoorTyp.WOOD: MasterAudio.soundPlayAtPosition("doorWoodLocked", handleLeft.position, 1f, 0.01f); break;
							case DoorTyp.METAL: MasterAudio.soundPlayAtPosition("doorMetalLocked", handleLeft.position, 1f, 0.01f); break;
						}
					}
					else if(doorIsLocked) //Check if player has key
					{
						// With no key assigned, a locked door only rattles and shows the lock
						// symbol on the HUD.
						if(keyID == -1) //No key, door can't open
						{
							doorMode = 5;
							doorLockedMode = 0;
							doorHandleAngle = 0f;
							lockedCount = 0;
							switch(doorTyp)
							{
								case DoorTyp.WOOD: MasterAudio.soundPlayAtPosition("doorWoodLocked", handleLeft.position, 1f, 0.01f); break;
								case DoorTyp.METAL: MasterAudio.soundPlayAtPosition("doorMetalLocked", handleLeft.position, 1f, 0.01f); break;
							}
							GameGlobals.hudDisplay.showLockSymbol = true;
						}
						else
						{
							// The key is used up: its list entry is cleared and keysCollected
							// drops by one, clamped at zero. The status table gets the new
							// unlocked value when Update ends.
							if(GameGlobals.collectedKeyList[keyID]) //Player has key, open lock
							{
								GameGlobals.doorIsLockedStatus[itemDoorID] = doorIsLocked;
								GameGlobals.collectedKeyList[keyID] = false;
								doorIsLocked = false;
								GameGlobals.keysCollected--;
								if(GameGlobals.keysCollected < 0)
								{
									GameGlobals.keysCollected = 0;
								}
								// Mode 6 waits 1.2 seconds after the unlock sound before the
								// handle starts to turn.
								doorMode = 6;
								timer = 0f;
								switch(doorTyp)
								{
									case DoorTyp.WOOD: MasterAudio.soundPlayAtPosition("doorWoodUnlock", handleLeft.position, 1f, 0.01f); break;
									case DoorTyp.METAL: MasterAudio.soundPlayAtPosition("doorMetalUnlock", handleLeft.position, 1f, 0.01f); break;
								}
								// One-shot effect: the flag is cleared after firing. With an empty
								// group nothing plays; with an empty clip the group plays on its
								// own.
								if(playShockEffect)
								{
									if(shockEffectSoundGroup != string.Empty)
									{
										if(shockEffectSoundClip != string.Empty)
										{
											MasterAudio.sound2DPlayClip(shockEffectSoundGroup, shockEffectSoundClip, 1f, 0.01f);
										}
										else
										{
											MasterAudio.sound2DPlay(shockEffectSoundGroup, 1f, 0.01f);
										}
									}
									playShockEffect = false;
								}
							}
							else //Player don't has key, door can't open
							{
								doorMode = 5;
								doorLockedMode = 0;
								doorHandleAngle = 0f;
								lockedCount = 0;
								switch(doorTyp)
								{
									case DoorTyp.WOOD: MasterAudio.soundPlayAtPosition("doorWoodLocked", handleLeft.position, 1f, 0.01f); break;
									case DoorTyp.METAL: MasterAudio.soundPlayAtPosition("doorMetalLocked", handleLeft.position, 1f, 0.01f); break;
								}
								GameGlobals.hudDisplay.showLockSymbol = true;
							}
						}
					}
					else //Door couldn't lock and open door normally
					{
						doorMode = 1;
						doorHandleAngle = 0f;
						doorAngle = 0f;
						switch(doorTyp)
						{
							case DoorTyp.WOOD: MasterAudio.soundPlayAtPosition("doorWoodOpen", handleLeft.position, 1f, 0.01f); break;
							case DoorTyp.METAL: MasterAudio.soundPlayAtPosition("doorMetalOpen", handleLeft.position, 1f, 0.01f); break;
						}
						// The partner door opens silently because this door's sound covers both.
						if(secondDoor != null) //Open second door too
						{
							secondDoor.openDoorNow = true;
							secondDoor.dontPlayOwnSound = true;
						}
					}
				}
			}
			else if(openDoorNow) //Open door from other doors
			{
				doorMode = 1;
				doorHandleAngle = 0f;
				doorAngle = 0f;
				if(!dontPlayOwnSound)
				{
					switch(doorTyp)
					{
						case DoorTyp.WOOD: MasterAudio.soundPlayAtPosition("doorWoodOpen", handleLeft.position, 1f, 0.01f); break;
						case DoorTyp.METAL: MasterAudio.soundPlayAtPosition("doorMetalOpen", handleLeft.position, 1f, 0.01f); break;
					}
				}
				openDoorNow = false;
			}

			// Runs after the input branch, so in a frame where both happen the scare sequence
			// replaces a mode just set by input.
			if(scareOpenDoorABit && !doorIsLocked) //Scare effect, door opens slow
			{
				scareOpenDoorABit = false;
				interactionDisabled = true;
				doorMode = 7;
				doorHandleAngle = 0f;
				doorAngle = 0f;
			}
		}
		else if(doorMode == 1) //Handle open, door closed
		{
			// At 110 degrees per second the handle reaches -32 in about 0.29 s; the collider then
			// turns off and the swing starts.
			doorHandleAngle -= Time.deltaTime * 110f;
			if(doorHandleAngle < -32f)
			{
				doorIsOpening = true;
				doorCollider.enabled = false;
				doorMode = 2;
			}

			if(doorLeftSide)
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
			}
			else
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
			}
		}
		else if(doorMode == 2) //Handle open, door opening
		{
			// The handle springs back at 80 degrees per second while the door swings at 120, so a
			// 90-degree swing takes 0.75 s and doorHalfOpen turns on after about 0.46 s.
			doorHandleAngle += Time.deltaTime * 80f;
			if(doorHandleAngle >= 0f)
			{
				doorHandleAngle = 0f;
			}
			doorAngle += Time.deltaTime * 120f;
			// At full open the collider comes back and mode 3 starts with a 1-second delay.
			if(doorAngle >= 90f)
			{
				doorMode = 3;
				timer = 1f;
				doorHalfOpen = false;
				doorIsOpening = false;
				doorCollider.enabled = true;
			}
			else if(doorAngle >= 55f)
			{
				doorHalfOpen = true;
			}
		
			if(doorLeftSide)
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle + doorAngle, 0);
			}
			else
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle - doorAngle, 0);
			}

			doorOpenValue = doorAngle/90f;
		}
		else if(doorMode == 3) //Wait seconds until next mode action
		{
			// With interaction enabled, the door closes once the delay has run out and the player
			// is more than 2 units from doorCenterPos (4 = 2²); until then it checks again each
			// frame.
			if(!interactionDisabled)
			{
				timer -= Time.deltaTime;
				if(timer <= 0f)
				{
					if((GameGlobals.player.transform.position - doorCenterPos).sqrMagnitude > 4f) //Player is not in door zone
					{
						// Wood doors play their close sound as the swing starts; metal doors play
						// theirs when it ends in mode 4.
						if(!dontPlayOwnSound && doorTyp == DoorTyp.WOOD) 
						{
							MasterAudio.soundPlayAtPosition("doorWoodClose", handleLeft.position, 1f, 0.01f);
						}
						doorMode = 4;
						doorCollider.enabled = false;
					}
				}
			}
			else if(closeDoorNow)
			{
				if(!dontPlayOwnSound && doorTyp == DoorTyp.WOOD) 
				{
					MasterAudio.soundPlayAtPosition("doorWoodClose", handleLeft.position, 1f, 0.01f);
				}
				doorMode = 4;
				doorCollider.enabled = false;
			}
		}
		else if(doorMode == 4) //Close door, open handle
		{
			// Closing at 150 degrees per second takes 0.6 s from 90; the handle angle is left
			// where mode 2 put it.
			doorAngle -= Time.deltaTime * 150f;
			if(doorAngle <= 0f)
			{
				doorAngle = 0;
				doorMode = 0;
				doorIsClosed = true;
				doorCollider.enabled = true;
				if(doorTyp == DoorTyp.METAL && !dontPlayOwnSound) //Metal door needs more time
				{
					MasterAudio.soundPlayAtPosition("doorMetalClose", handleLeft.position, 1f, 0.01f);
				}
				dontPlayOwnSound = false;
			}

			if(doorLeftSide)
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle + doorAngle, 0);
			}
			else
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle - doorAngle, 0);
			}

			doorOpenValue = doorAngle/90f;
		}
		else if(doorMode == 5) //Door locked, open/close handle
		{
			// Each rattle pushes the handle down at 250 degrees per second past -32 and brings it
			// back at 300, about 0.24 s per cycle; two cycles take about 0.47 s.
			if(doorLockedMode == 0)
			{
				doorHandleAngle -= Time.deltaTime * 250f;
				if(doorHandleAngle < -32f)
				{
					doorLockedMode = 1;
				}
			}
			else if(doorLockedMode == 1)
			{
				doorHandleAngle += Time.deltaTime * 300f;
				if(doorHandleAngle >= 0f)
				{
					doorHandleAngle = 0f;
					doorLockedMode = 0;
					lockedCount++;
					if(lockedCount >= 2)
					{
						doorMode = 0;
					}
				}
			}

			if(doorLeftSide)
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
			}
			else
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
			}
		}
		else if(doorMode == 6) //Door unlocked, wait one second and open door
		{
			// Counts up from the 0 set at unlock.
			timer += Time.deltaTime;
			if(timer >= 1.2f)
			{
				doorMode = 1;
				doorHandleAngle = 0f;
				doorAngle = 0f;

				if(!dontPlayOwnSound)
				{
					switch(doorTyp)
					{
						case DoorTyp.WOOD: MasterAudio.soundPlayAtPosition("doorWoodOpen", handleLeft.position, 1f, 0.01f); break;
						case DoorTyp.METAL: MasterAudio.soundPlayAtPosition("doorMetalOpen", handleLeft.position, 1f, 0.01f); break;
					}
				}

				if(secondDoor != null) //Open second door too
				{
					secondDoor.openDoorNow = true;
					secondDoor.dontPlayOwnSound = true;
					secondDoor.doorIsLocked = false;
				}
			}
		}
		else if(doorMode == 7) //Scare open door bit - open handle (no wait because door is already closed!)
		{
			// The slower 50 degrees per second makes the handle take about 0.64 s to reach -32.
			doorHandleAngle -= Time.deltaTime * 50f;
			if(doorHandleAngle < -32f)
			{
				doorIsOpening = true;
				doorCollider.enabled = false;
				MasterAudio.soundPlayAtPosition("doorSlowOpen", transform.position, 1f, 0.01f);
				doorMode = 8;
			}

			if(doorLeftSide)
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
			}
			else
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
			}
		}
		else if(doorMode == 8) //Open door slowly
		{	
			doorHandleAngle += Time.deltaTime * 80f;
			if(doorHandleAngle >= 0f)
			{
				doorHandleAngle = 0f;
			}
			// At 29 degrees per second the door reaches 12 degrees in about 0.41 s and then holds
			// there.
			doorAngle += Time.deltaTime * 29f;
			if(doorAngle >= 12f)
			{
				doorMode = 9;
				timer = 1f;
				doorHalfOpen = false;
				doorIsOpening = false;
				doorCollider.enabled = true;
			}
		
			if(doorLeftSide)
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle + doorAngle, 0);
			}
			else
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle - doorAngle, 0);
			}

			doorOpenValue = doorAngle/90f;
		}
		else if(doorMode == 9) //Check player position
		{
			// Waits until the player is within 3 units of the hinge pivot (9 = 3²); interaction
			// stays disabled while waiting.
			if((GameGlobals.player.transform.position - transform.position).sqrMagnitude < 9f)
			{
				doorMode = 10;
			}
		}
		else if(doorMode == 10) //Close door slowly
		{
			// Slams the 12-degree gap shut in about 0.05 s, then gives back handle interaction.
			doorAngle -= Time.deltaTime * 250f;
			if(doorAngle <= 0f)
			{
				doorAngle = 0;
				doorMode = 0;
				doorIsClosed = true;
				doorCollider.enabled = true;
				if(doorTyp == DoorTyp.WOOD && !dontPlayOwnSound) //Wood door needs more time, too
				{
					MasterAudio.soundPlayAtPosition("doorHardClose", transform.position, 1f, 0.01f);
				}
				dontPlayOwnSound = false;
				interactionDisabled = false;
			}
			
			if(doorLeftSide)
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle + doorAngle, 0);
			}
			else
			{
				handleLeft.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				handleRight.localEulerAngles = new Vector3(0f, 0f, -doorHandleAngle);
				gameObject.transform.localEulerAngles = new Vector3(0, doorClosedAngle - doorAngle, 0);
			}

			doorOpenValue = doorAngle/90f;
		}

		// Written every frame in every mode, so the global table always holds this door's current
		// lock state.
		GameGlobals.doorIsLockedStatus[itemDoorID] = doorIsLocked;
	}
}
