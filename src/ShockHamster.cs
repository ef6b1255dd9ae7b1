/*
 * Runs two hamster scares as a per-frame state machine on `mode`, starting from an idle state 0: a
 * disappear path (modes 1 to 7) and a kill path (modes 10 to 14). In mode 0 the caged hamster
 * jumps between random cage positions while one countdown runs; the disappear countdown takes
 * precedence whenever both paths are enabled. Mode 3 is a shared footsteps sub-state that plays a
 * burst of rodent steps near the player and then returns to the mode stored in returnMode. The
 * disappear path places a hamster pickup in the oven or the fridge, waits for that container to
 * open, for the pickup to be taken and for the hamster to be put back through the inventory. The
 * kill path hands over to the microwave through its flags and waits for its results. Finishing
 * either path sets its done flag, clears its enable flag and asks chapterDefines to create the
 * level-end note.
 */
using UnityEngine;
using Rewired;

public class ShockHamster : MonoBehaviour {
	
	
	/// <summary>
	/// Set true when the matching sequence completes (mode 7 or mode 14); Start resets both to
	/// false.
	/// </summary>
	public bool shockHamsterDisappearDone;
	public bool shockHamsterKillSDone;
	
	/// <summary>
	/// Bounds in seconds for the random countdowns that start the disappear and kill sequences from
	/// mode 0.
	/// </summary>
	public float minDelayDisappear = 30;
	public float maxDelayDisappear = 180;
	public float minDelayKill = 30;
	public float maxDelayKill = 180;
	
	/// <summary>
	/// Read only in mode 0; when both are true only the disappear countdown runs, and the kill
	/// countdown stays frozen until mode 7 clears hamsterDisappearEnabled.
	/// </summary>
	public bool hamsterDisappearEnabled;
	public bool hamsterKillEnabled;
	
	
	
	
	
	
	public ObjectFridgeDoor kuehlschrankTuere;
	
	GameObject hamster;
	Animation hamsterAnimation;
	public ObjectMikrowelle mikrowelle;
	
	Renderer kaefigRenderer;
	public Transform kaefigTuere;
	BoxCollider colliderKaefig;
	
	HighlightableObject highlightKaefig;
	
	public GameObject ItemHamster;
	
	public Transform hamsterPosBackofen;
	public Transform hamsterPosKuehlschrank;
	
	//modes
	// 0 = hamster sleep in cage and move in cage to random positions
	// 1 = hamster vanishes, door opens
	
	// 2 = wait on player cage position
	// 3 = footsteps
	// 4 = wait until oven or fridge is opened, reminder
	// 5 = wait until hamster is taken, reminder
	// 6 = wait until hamster is put back into the cage
	// 7 = close cage door
	
	// 10 = hamster dies, door opens
	// 11 = wait on player cage position
	// 12 = wait for explosion
	
	public int mode;
	/// <summary>
	/// Countdown in seconds to the next random hamster reposition in mode 0.
	/// </summary>
	public float delay;
	public float delayDisappear;
	public float delayKill;
	
	
	/// <summary>
	/// Cage spots the hamster jumps between in mode 0; an empty array would make the index lookup
	/// fail.
	/// </summary>
	public Transform[] hamsterPosList;
	
	/// <summary>
	/// Seconds until the next footstep burst in modes 2, 4 and 11, and inside mode 3 the 0.1 s gap
	/// between single steps.
	/// </summary>
	public float footstepDelay;
	public int footstepCount;
	Vector3 footStepsPos;
	/// <summary>
	/// Mode that mode 3 goes back to after its burst: 2, 4 or 11.
	/// </summary>
	int returnMode;
	
	
	/// <summary>
	/// Cage door X rotation in degrees while it swings shut in mode 7.
	/// </summary>
	float angle;
	
	
	/// <summary>
	/// Pickup instance placed in the oven or fridge; after it is destroyed it compares equal to
	/// null through Unity's overloaded equality, which the code treats as the player having taken
	/// it.
	/// </summary>
	GameObject hamsterClone;	
	
	
	/// <summary>
	/// Seconds until the next reminder line; each time it expires it is set back to 120.
	/// </summary>
	public float reminderDelay;
	/// <summary>
	/// Records which container holds the pickup, so mode 4 watches the oven (objectHerd.mode 1) or
	/// the fridge door (mode 1).
	/// </summary>
	bool hamsterInOfen;
	/// <summary>
	/// Caches the child "hamster" and the cage pieces found through kaefigTuere's parent: its
	/// renderer for the visibility test, its highlight for interaction and its collider, which
	/// stays off until the hamster can be put back.
	/// </summary>
	void Start () {
		hamster = transform.Find("hamster").gameObject;
		hamsterAnimation = hamster.GetComponent<Animation>();
		
		kaefigRenderer = kaefigTuere.parent.GetComponent<Renderer>();
		highlightKaefig = kaefigTuere.transform.parent.GetComponent<HighlightableObject>();
		colliderKaefig = kaefigTuere.transform.parent.GetComponent<BoxCollider>();
		colliderKaefig.enabled = false;
		
		mode = 0;
		delay = Random.Range(15f, 60f);
		
		delayDisappear = Random.Range(minDelayDisappear, maxDelayDisappear);
		delayKill = Random.Range(minDelayKill, maxDelayKill);
		
		
		hamsterClone = null;
		
		shockHamsterDisappearDone = false;
		shockHamsterKillSDone = false;
		
	}
	
	void Update () {
		
		// Whenever no clip is playing, picks "idle" or "eat" with equal chance; this runs in every
		// mode, including while the hamster is hidden.
		if (!hamsterAnimation.isPlaying) {
			if (Random.Range(0, 2) == 0) hamsterAnimation.Play("idle");
			else hamsterAnimation.Play("eat");
		}
		
		if (mode==0){
			
			// Example: disappear enabled with delayDisappear 45 gives mode 1 after about 45 s;
			// kill is only counted when disappear is off.
			if (hamsterDisappearEnabled) {
				delayDisappear -= Time.deltaTime;
				if (delayDisappear < 0) mode = 1;
			} else if (hamsterKillEnabled){
				delayKill -= Time.deltaTime;
				if (delayKill < 0) mode = 10;
			}
			
			delay -= Time.deltaTime;
			if (delay < 0){
				// Repositioning is skipped while the player is in room 12 or 14, and is retried 1
				// s later.
				if (GameGlobals.roomInfo.roomID != 12 && GameGlobals.roomInfo.roomID != 14) {
					int newPos = Random.Range(0, hamsterPosList.Length);
					
					hamster.transform.position = hamsterPosList[newPos].position;
					hamster.transform.rotation = hamsterPosList[newPos].rotation;
					
					delay = Random.Range(15f, 60f);
				} else {
					delay = 1;
				}
			}
		
			
		} else if (mode==1){
			
			// Waits until the player is in neither room 12 nor 14 before hiding the hamster and
			// swinging the door open to 90 degrees.
			if (!(GameGlobals.roomInfo.roomID == 12 || GameGlobals.roomInfo.roomID == 14)){
				hamster.SetActive(false);
				
				kaefigTuere.localEulerAngles = new Vector3(90f, 0f, 0f);
			
				footstepDelay = Random.Range(5f, 20f);
				
				mode = 2;
			}
			
		} else if (mode==2){
			
			// In room 14 the reveal fires once the cage is rendered by a camera and the player is
			// within 1.5 units of it.
			if (GameGlobals.roomInfo.roomID == 14){
				if (kaefigRenderer.isVisible && Vector3.Distance(kaefigRenderer.transform.position, GameGlobals.player.transform.position) < 1.5f){
				
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_15");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_15, 1.0f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
					// The pickup goes into the oven with a 50% chance only when the oven is empty;
					// otherwise it always goes into the fridge, whose door mode is set to 3 unless
					// it is 0.
					if (GameGlobals.objectHerd.objectInOfen == ObjectHerd.ObjectInOfen.None){
						if (Random.Range(0, 2) == 0){
							GameGlobals.objectHerd.setBackofenInhalt(ObjectHerd.ObjectInOfen.Hamster);
							
							hamsterClone = GameObject.Instantiate (ItemHamster);
							hamsterClone.transform.parent = hamsterPosBackofen;
							hamsterClone.transform.localPosition = Vector3.zero;
							hamsterClone.transform.localEulerAngles = Vector3.zero;
							hamsterClone.transform.localScale = Vector3.one;
							hamsterClone.SetActive(true);
							hamsterInOfen = true;
						} else {
							if (kuehlschrankTuere.mode != 0) kuehlschrankTuere.mode = 3;
							
							hamsterClone = GameObject.Instantiate (ItemHamster);
							hamsterClone.transform.parent = hamsterPosKuehlschrank;
							hamsterClone.transform.localPosition = Vector3.zero;
							hamsterClone.transform.localEulerAngles = Vector3.zero;
							hamsterClone.transform.localScale = Vector3.one;
							hamsterClone.SetActive(true);
							hamsterInOfen = false;
						}
					} else {
						if (kuehlschrankTuere.mode != 0) kuehlschrankTuere.mode = 3;
							
						hamsterClone = GameObject.Instantiate (ItemHamster);
						hamsterClone.transform.parent = hamsterPosKuehlschrank;
						hamsterClone.transform.localPosition = Vector3.zero;
						hamsterClone.transform.localEulerAngles = Vector3.zero;
						hamsterClone.transform.localScale = Vector3.one;
						hamsterClone.SetActive(true);
						hamsterInOfen = false;
					}
				
				
					// Reminder starts at 120 s; footstepDelay keeps its running value, so bursts
					// continue in mode 4.
					reminderDelay = 120;
					delay = Random.Range(30f, 120f);
					mode = 4;
				}
			} else {
			
			
				// Outside room 14: when the countdown expires, picks 7 to 12 steps (the integer
				// Random.Range excludes 13) at a spot up to 3 units from the player horizontally
				// and 0.6 below, then runs mode 3.
				footstepDelay -= Time.deltaTime;
				if (footstepDelay < 0){
					footstepCount = Random.Range(7, 13);
					footStepsPos = new Vector3(GameGlobals.player.transform.position.x + Random.Range(-3f, 3f),
												GameGlobals.player.transform.position.y - 0.6f,
												GameGlobals.player.transform.position.z + Random.Range(-3f, 3f));
					
					
					returnMode = 2;
					mode = 3;
				}
			}
			
		} else if (mode==3){
			
			// In a burst started from mode 4, a taken pickup ends the burst at once and goes
			// straight back to mode 4.
			if (returnMode == 4 && hamsterClone == null){
				mode = returnMode;
				return;
			}
			
			footstepDelay -= Time.deltaTime;
			if (footstepDelay < 0){
				// No sound plays in room 3, but the steps are still counted. Example:
				// footstepCount 7 plays at counts 7 down to 0, which is 8 steps 0.1 s apart, then
				// the next burst waits 5 to 20 s.
				if (GameGlobals.roomInfo.roomID != 3){
					MasterAudio.soundPlayAtPosition("footstepsRodentFast", footStepsPos, 1.0f, 0.0f);
				}
				
				footstepDelay = 0.1f;
				footstepCount--;
				
				if (footstepCount < 0){
					footstepDelay = Random.Range(5f, 20f);
					mode = returnMode;
				}
					
			}
		} else if (mode==4){
			
			// The return skips the reminder and footstep handling for this frame once the
			// container holding the pickup is open.
			if (hamsterInOfen){
				if (GameGlobals.objectHerd.mode==1){
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_16");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_16, 1.0f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
					mode = 5;
					return;
				}
			} else {
				if (kuehlschrankTuere.mode ==1){
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_16");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_16, 1.0f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
					mode = 5;
					return;
				}

			}
		
		
			// The reminder only plays if no quest text is showing; the timer resets either way, so
			// a busy HUD skips that reminder entirely.
			reminderDelay -= Time.deltaTime;
			if (reminderDelay<0){
				reminderDelay = 120;
				if (!GameGlobals.hudDisplay.showQuestText){
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_21");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_21, 1.0f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
			}
			
			footstepDelay -= Time.deltaTime;
			if (footstepDelay < 0){
				footstepCount = Random.Range(7, 13);
				footStepsPos = new Vector3(GameGlobals.player.transform.position.x + Random.Range(-3f, 3f),
											GameGlobals.player.transform.position.y - 0.6f,
											GameGlobals.player.transform.position.z + Random.Range(-3f, 3f));
				
				
				returnMode = 4;
				mode = 3;
			}
			
		} else if (mode==5){
			
			// Moving on waits until no quest text is showing, so line ID_WIFE_17 does not replace
			// another; enabling the cage collider lets the cage be highlighted for mode 6.
			if (hamsterClone == null){
				//hamster taken
				if (!GameGlobals.hudDisplay.showQuestText){
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_17");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_17, 1.0f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
					colliderKaefig.enabled = true;
					
					mode = 6;
				}
				
			} else {
				
				reminderDelay -= Time.deltaTime;
				if (reminderDelay<0){
					reminderDelay = 120;
					if (!GameGlobals.hudDisplay.showQuestText){
						GameGlobals.hudDisplay.showQuestText = true;
						GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_21");
						GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_21, 1.0f);
						GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					}
				}
			}
		} else if (mode==6){
			
			// Needs the cage highlighted and Interact pressed on Rewired player 0; only the
			// Hamster item is accepted and released from the inventory.
			if (highlightKaefig.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact")){
				if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Hamster){
					GameGlobals.inventoryController.releaseInventoryItem(InventoryController.InventoryIcon.Hamster, -1);	
					
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_19");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_19, 1.0f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
					colliderKaefig.enabled = false;
					
					hamster.SetActive(true);
					
					MasterAudio.sound2DPlay("placeHamster", 1.0f, 0.01f);
					MasterAudio.soundPlayAtPosition("hamsterkaefigTuere", kaefigTuere.position, 1.0f, 0.01f);
					
					angle = 90f;
					mode = 7;
					
				} else {
					// Any other selected item triggers line ID_WIFE_01; with nothing selected the
					// press does nothing.
					if (GameGlobals.inventoryController.selectedInventoryIcon != InventoryController.InventoryIcon.NONE){
						if (!GameGlobals.hudDisplay.showQuestText){
							GameGlobals.hudDisplay.showQuestText = true;
							GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_01");
							GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_01, 1.0f);
							GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
						}
					}
				}
			} else {
				
				// While waiting, ID_WIFE_17 repeats every 120 s when the HUD is free.
				reminderDelay -= Time.deltaTime;
				if (reminderDelay<0){
					reminderDelay = 120;
					if (!GameGlobals.hudDisplay.showQuestText){
						GameGlobals.hudDisplay.showQuestText = true;
						GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_17");
						GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_17, 1.0f);
						GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					}
				}
			}
		} else if (mode==7){
			// Closes at 110 degrees per second from 90, taking about 0.82 s; the angle is clamped
			// to 0 before the final write below.
			angle -= Time.deltaTime * 110f;
			if (angle<0){
				angle = 0;
				// Clearing the enable flag keeps mode 0 from restarting this path, so the kill
				// countdown can now run if it is enabled.
				hamsterDisappearEnabled = false;
				shockHamsterDisappearDone = true;
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				mode = 0;
			}
			kaefigTuere.transform.localEulerAngles = new Vector3(angle, 0f, 0f);
		
		
		} else if (mode==10){
			
			// Same hide-and-open step as mode 1, but it leads into the kill path.
			if (!(GameGlobals.roomInfo.roomID == 12 || GameGlobals.roomInfo.roomID == 14)){
				hamster.SetActive(false);
				
				kaefigTuere.localEulerAngles = new Vector3(90f, 0f, 0f);
			
				footstepDelay = Random.Range(5f, 20f);
				
				mode = 11;
			}
			
		} else if (mode==11){
			
			// In room 14 the reveal sets the microwave's doHamsterExplosion flag; mode 12 then
			// waits only on the microwave.
			if (GameGlobals.roomInfo.roomID == 14){
				if (kaefigRenderer.isVisible && Vector3.Distance(kaefigRenderer.transform.position, GameGlobals.player.transform.position) < 1.5f){
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_24");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_24, 1.0f);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
					mikrowelle.doHamsterExplosion = true;
					
					reminderDelay = 120;
					delay = Random.Range(30f, 120f);
					mode = 12;					
					
				}
			} else {
			
				footstepDelay -= Time.deltaTime;
				if (footstepDelay < 0){
					footstepCount = Random.Range(7, 13);
					footStepsPos = new Vector3(GameGlobals.player.transform.position.x + Random.Range(-3f, 3f),
												GameGlobals.player.transform.position.y - 0.6f,
												GameGlobals.player.transform.position.z + Random.Range(-3f, 3f));
					
					returnMode = 11;
					mode = 3;
				}
			}
			
		} else if (mode==12){
			
			// Moves on once the microwave reports hamsterExplosionDone and its own mode is 2.
			if (mikrowelle.hamsterExplosionDone && mikrowelle.mode == 2){
				mode = 13;
			}
		} else if (mode==13){
			
			// Outside room 3, puts the hamster back, closes the door and asks the microwave to
			// remove the remains.
			if (GameGlobals.roomInfo.roomID != 3){	
				hamster.SetActive(true);
				
				kaefigTuere.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				
				colliderKaefig.enabled = false;
				
				mikrowelle.removeExplodedHamster = true;

				mode = 14;
			}
		
		} else if (mode==14){
			
			// The next time the player is in room 14, plays the closing line and ends the path;
			// clearing hamsterKillEnabled keeps the negative delayKill from firing again in mode
			// 0.
			if (GameGlobals.roomInfo.roomID == 14){
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_22");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_22, 1.0f);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				
				shockHamsterKillSDone  = true;
				hamsterKillEnabled = false;
				
				mode = 0;
				
			}

		}
	}
	
}
