/*
 * Plays a scripted Nachbar scene ending in a clown jump scare. After a random delay, once the
 * player is in room 2, 3, 5, 6 or 9, the Nachbar object appears and knocks on door at random
 * intervals. Reaching refPos in room 4 freezes the player and pause, and a chain of ID_NEIGHBOR
 * and ID_WIFE voice lines follows. When the last line ends with the Nachbar in front of the
 * player, the clown appears and the camera is turned by code. After a flash and a short hold,
 * control is restored and the level-end flag is set.
 */
using UnityEngine;

public class ShockNachbar : MonoBehaviour {

	public bool shockNachbarDone;
	
	public int mode;
	public float delay;
	
	public Transform door;
	
	private GameObject nachbar;
	private Animation nachbarAnim;
	
	private GameObject sound;
	
	/// <summary>
	/// This is cached from the refPos child, which Start then destroys; the player must stand
	/// within 0.5 units of it in room 4.
	/// </summary>
	private Vector3 refPos;
	
	private GameObject clown;
	
	public GameObject vicky;
	
	public float minDelay = 30.0f;
	public float maxDelay = 180.0f;
	
	public float volumeNachbar = 1.0f;
	
	/// <summary>
	/// These are the camera angles captured at the clown reveal. They are the start of the turn in
	/// mode 12, and camAngleY is also the yaw restored in mode 13.
	/// </summary>
	private float camAngleX;
	private float camAngleY;
	
	private FirstPersonCamSet firstPersonCamSet;
	
	void Start () {
		mode = 0;
		
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
		
		nachbar = transform.Find("Nachbar").gameObject;
		nachbarAnim = nachbar.GetComponent<Animation>();
		nachbar.SetActive(false);
		
		refPos = transform.Find("refPos").position;
		Destroy(transform.Find("refPos").gameObject);
		
		clown = transform.Find("clown").gameObject;
		clown.SetActive(false);
		
		// GameGlobals.player must already be set and have a camPos child with FirstPersonCamSet
		// when this Start runs.
		firstPersonCamSet = GameGlobals.player.transform.Find("camPos").GetComponent<FirstPersonCamSet>();
	}

	void Update () {
		
		// Keeps the idle clip looping by restarting it whenever nothing is playing on an active
		// Nachbar.
		if (nachbar.activeInHierarchy == true) {
			if (nachbarAnim.isPlaying == false) {
				nachbarAnim.Play ("idle");
			}
		}
		
		if (mode == 0) {
			
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
				mode = 1;
			}
		
		} else if (mode == 1) {
			if (GameGlobals.roomInfo.roomID == 2 || GameGlobals.roomInfo.roomID == 3 || GameGlobals.roomInfo.roomID == 5 || GameGlobals.roomInfo.roomID == 9 || GameGlobals.roomInfo.roomID == 6) {
			
				nachbar.SetActive(true);
				
				// Set to zero so the first knock comes on the next frame.
				delay = 0.0f;
				mode = 2;
			}
		
		} else if (mode == 2) {
		
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
			
				delay = UnityEngine.Random.Range(0.4f, 1.3f);
				
				MasterAudio.soundInRoomPlayAtPosition("doorKnock", door.transform.position, 1.0f, 0.0f, 4);
				
				// A new vocal only starts when the previous one compares equal to null. Each knock
				// then has a 1 in 8 chance (Range(0,8) == 1) and picks one of three takes.
				if (sound == null) {
					float volumeRnd = UnityEngine.Random.Range(0.7f, 1.0f);
					
					if (UnityEngine.Random.Range(0, 8) == 1) {
						
						switch (UnityEngine.Random.Range(0, 3)) {
							case 0:
								sound = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_01, nachbar.transform.position, volumeRnd);
								break;
							case 1:
								sound = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_01b, nachbar.transform.position, volumeRnd);
								break;
							case 2:
								sound = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_01c, nachbar.transform.position, volumeRnd);
								break;
						}
					}
				}
			}
			
			if (GameGlobals.roomInfo.roomID == 4 && Vector3.Distance(GameGlobals.player.transform.position, refPos) < 0.5f) {
				GameGlobals.disablePause = true;
				GameGlobals.playerDisabled = true;
				
				mode = 3;
			}
		
		} else if (mode == 3) {
		
			// Waits for any knock-phase vocal to end before the dialogue starts.
			if (sound == null) {
		
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_NEIGHBOR_02", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_02, nachbar.transform.position, volumeNachbar);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 4;
			}
		} else if (mode == 4) {
		
			// Each step from here waits until the HUD has cleared showQuestText before showing the
			// next line, so each line starts only after the previous one is cleared. ID_NEIGHBOR
			// lines play at the Nachbar's position; ID_WIFE lines use vocalPlay with no position.
			if (GameGlobals.hudDisplay.showQuestText == false) {
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_33", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_33, 1.0f);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 5;
			}		
		
		} else if (mode == 5) {
		
			if (GameGlobals.hudDisplay.showQuestText == false) {
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_NEIGHBOR_03", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_03, nachbar.transform.position, volumeNachbar);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 6;
			}		
		
		} else if (mode == 6) {
		
			if (GameGlobals.hudDisplay.showQuestText == false) {
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_NEIGHBOR_04", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_04, nachbar.transform.position, volumeNachbar);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 7;
			}		
		} else if (mode == 7) {
		
			if (GameGlobals.hudDisplay.showQuestText == false) {
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_34", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_34, 1.0f);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 8;
			}		
		} else if (mode == 8) {
		
			if (GameGlobals.hudDisplay.showQuestText == false) {
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_NEIGHBOR_05", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_05, nachbar.transform.position, volumeNachbar);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 9;
			}		
		} else if (mode == 9) {
		
			if (GameGlobals.hudDisplay.showQuestText == false) {
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_35", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_35, 1.0f);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 10;
			}		
		} else if (mode == 10) {
		
			if (GameGlobals.hudDisplay.showQuestText == false) {
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_NEIGHBOR_06", true);
				
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPosition(VocalManager.VocalSample.ID_NEIGHBOR_06, nachbar.transform.position, volumeNachbar);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 11;
			}		
		} else if (mode == 11) {
			
			// This also requires the Nachbar to be in front of the player, so with no timeout the
			// reveal waits for as long as the player looks away.
			if (GameGlobals.hudDisplay.showQuestText == false && GameGlobals.whereIsObjectToPlayer.isPositionInFrontOfPlayer(nachbar.transform.position)) {
				
				clown.SetActive(true);
				
				MasterAudio.soundPlayAtPosition("clownLaughShort", clown.transform.position, 1.0f, 0.01f);
				
				// FirstPersonCamSet stays disabled until mode 13 turns it back on.
				firstPersonCamSet.enabled = false;
				
				vicky.SetActive(false);
				
				delay = 0.0f;
				
				camAngleX = GameGlobals.mainCameraTransform.eulerAngles.x;
				camAngleY = GameGlobals.mainCameraTransform.eulerAngles.y;
				
				
				mode = 12;
			
			}
			
		} else if (mode == 12) {
			
			// delay runs from 0 to 1 at 2.2 per second, which takes about 0.45 s. LerpAngle takes
			// the short way: from yaw 10 toward 337 the difference is -33, so at delay 0.5 the yaw
			// is -6.5, the same heading as 353.5.
			float turnAngleX = Mathf.LerpAngle(camAngleX, 0.0f, delay);
			float turnAngleY = Mathf.LerpAngle(camAngleY, 337.0f, delay);
						
			GameGlobals.mainCameraTransform.eulerAngles = new Vector3(turnAngleX, turnAngleY, 0.0f);
			
			delay += Time.deltaTime * 2.2f;
			
			if (delay >= 1.0f) {
			
				GameGlobals.hudDisplay.showScreenFlash = true;
				GameGlobals.hudDisplay.screenFlashValue = 0.5f;
				
				MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_03", 1.0f, 0.01f);

				nachbar.SetActive(false);
				
				// The clown stays visible for 0.5 s after the flash.
				delay = 0.5f;
				mode = 13;
				
			}
			
		} else if (mode == 13) {
		
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
				
				clown.SetActive(false);
				
				// The player is deactivated while its yaw and the camera are set back to the
				// pre-turn yaw with zero pitch. It is then reactivated with camera control, vicky,
				// input and pause restored.
				GameGlobals.player.SetActive(false);
				GameGlobals.player.transform.eulerAngles = new Vector3(0.0f, camAngleY, 0.0f);
				GameGlobals.mainCameraTransform.eulerAngles = new Vector3(0.0f, camAngleY, 0.0f);
				
				firstPersonCamSet.enabled = true;
				
				GameGlobals.player.SetActive(true);
				
				vicky.SetActive(true);
			
				GameGlobals.playerDisabled = false;
				GameGlobals.disablePause = false;
				
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				
				mode = -1;
			}
			
		}
		
	}
}
