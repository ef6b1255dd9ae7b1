/*
 * Runs a one-off phone sequence as a frame-driven state machine in Update, keyed by mode. If the
 * cable is not yet repaired (modes 0–2), the player must use the Zange item on the phone to fix
 * it. The player then dials (mode 3), which plays a scripted exchange of police and wife lines
 * (modes 4–12), then a hang-up, a busy tone and a laugh (13–15), and finally raises
 * createLevelEndNotizNow (16). From then on, modes 20–22 loop: each use of the phone gives only a
 * busy tone and a wife line. Most steps wait on the shared HUD flag showQuestText or on a returned
 * sound object before advancing.
 */
using UnityEngine;
using System;
using Rewired;

public class ShockTelefonPolizei : MonoBehaviour
{
	public float minDelay = 30f;
	public float maxDelay = 180f;
	
	public float volumePolice = 0.5f;
	
	public bool shockAnrufPolizeiDone = false;
	
	public bool polizeiEnabled;
	
	public bool kabelRepaired;
	
	public float delay;
	
	/// <summary>
	/// Modes 0–16 are the first-call script and 20–22 are the endless repeat loop. Start picks 0 or
	/// 20, and values 17–19 are never assigned.
	/// </summary>
	public int mode;
	
	public GameObject telefon;
	/// <summary>
	/// An Interact press only counts while this component's currentState is true.
	/// </summary>
	private HighlightableObject highlightTelefon;
	/// <summary>
	/// Turned off while a line or sound is running so the phone cannot be re-triggered, and turned
	/// back on once the step is finished.
	/// </summary>
	private BoxCollider colliderTelefon;
	
	private GameObject kabelHeil;
	private GameObject kabelLos;
	
	private GameObject sound;
	
	private GameObject telefonKabel;
	private GameObject telefonHoerer;
	
	void Start ()
	{
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
		
		highlightTelefon = telefon.GetComponent<HighlightableObject>();
		colliderTelefon = telefon.GetComponent<BoxCollider>();
		
		telefonKabel = telefon.transform.Find("kabel").gameObject;
		telefonHoerer = telefon.transform.Find("hoerer").gameObject;
		
		// Starts with telefonHoerer visible and telefonKabel hidden. Modes 3 and 20 swap them
		// while a call runs, and modes 15 and 21 swap them back.
		telefonKabel.SetActive(false);
		telefonHoerer.SetActive(true);
	
		kabelLos = transform.Find("kabel_los").gameObject;
		kabelHeil = transform.Find("kabel_heil").gameObject;
	
		// A repaired cable skips the repair and the scripted call and goes straight to the
		// busy-tone loop.
		if (kabelRepaired == true)
		{
			kabelLos.SetActive(false);
			kabelHeil.SetActive(true);
			
			mode = 20;
		}
		else
		{
			kabelLos.SetActive(true);
			kabelHeil.SetActive(false);
			
			mode = 0;
		}
	}
	
	void Update ()
	{
		// Repair stage: the phone answers each Interact press with a different result depending on
		// the selected inventory icon.
		if (mode == 0)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				// Re-enables the phone after a refusal line has finished, so the player can try
				// again with another item.
				colliderTelefon.enabled = true;
			}
			
			if (highlightTelefon.currentState == true && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				// The correct item is consumed by releaseInventoryItem and the repair sound is
				// started. Mode 1 then waits for that sound to end.
				if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Zange)
				{
					GameGlobals.inventoryController.releaseInventoryItem(InventoryController.InventoryIcon.Zange, -1);
					
					sound = MasterAudio.soundPlayAtPosition("phoneRepair", gameObject.transform.position, 1, 0.01f);
					
					colliderTelefon.enabled = false;
					mode = 1;
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon != InventoryController.InventoryIcon.NONE)
				{
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_47");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_47);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
					colliderTelefon.enabled = false;
				}
				else
				{
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_41");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_41);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
					colliderTelefon.enabled = false;
				}
			}
		}
		else if (mode == 1)
		{
			// Waits until the sound object returned in mode 0 compares equal to null. Only then
			// are the cable models swapped and ID_WIFE_42 played.
			if (sound == null)
			{
				kabelLos.SetActive(false);
				kabelHeil.SetActive(true);
				
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_42");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_42);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 2;
			}
		}
		else if (mode == 2)
		{
			// The phone becomes usable for dialling only after the repair line has finished.
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				colliderTelefon.enabled = true;
				
				mode = 3;
			}
		}
		else if (mode == 3)
		{
			// Dialling swaps the receiver and cable models, plays the dial sound and locks the
			// player until mode 15.
			if (highlightTelefon.currentState == true && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{	
				telefonKabel.SetActive(true);
				telefonHoerer.SetActive(false);
				
				sound = MasterAudio.soundPlayAtPosition("phoneDial", telefon.transform.position, 1f, 0.01f);
				
				colliderTelefon.enabled = false;
				
				GameGlobals.playerDisabled = true;
				
				mode = 4;
			}
		}
		else if (mode == 4)
		{
			// The first police line starts only once the dial sound has ended.
			if (sound == null)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_POLICE_01");
				// Police lines are placed at the phone through the IgnoreDistance variant at
				// volumePolice, while wife lines use plain vocalPlay.
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_POLICE_01, telefon.transform.position, volumePolice);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 5;
			}
		}
		else if (mode == 5)
		{
			// Modes 5 to 12 alternate wife and police lines. Each one waits for showQuestText to
			// become false before queuing the next line, so the HUD decides the pacing.
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_36");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_36);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
				mode = 6;
			}
		}
		else if (mode == 6)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_POLICE_02");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_POLICE_02, telefon.transform.position, volumePolice);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 7;
			}
		}
		else if (mode == 7)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_37");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_37);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
				mode = 8;
			}
		}
		else if (mode == 8)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_POLICE_03");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_POLICE_03, telefon.transform.position, volumePolice);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 9;
			}
		}
		else if (mode == 9)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_38");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_38);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
				mode = 10;
			}
		}
		else if (mode == 10)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_POLICE_04");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_POLICE_04, telefon.transform.position, volumePolice);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 11;
			}
		}
		else if (mode == 11)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_39");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_39);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					
				mode = 12;
			}
		}
		else if (mode == 12)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_POLICE_05");
				GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample.ID_POLICE_05, telefon.transform.position, volumePolice);
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				mode = 13;
			}
		}
		else if (mode == 13)
		{
			// After the last police line, the hang-up sound starts. Mode 14 waits for it to
			// finish.
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				sound = MasterAudio.soundPlayAtPosition("phoneHangUp", telefon.transform.position, 1, 1);
				
				mode = 14;
			}
		}
		else if (mode == 14)
		{
			// The busy tone and a laugh clip start together. A fixed 3-second timer, not the
			// sound's end, then drives mode 15.
			if (sound == null)
			{
				sound = MasterAudio.soundPlayAtPosition("phoneBusy", telefon.transform.position, 1, 1);
				MasterAudio.soundPlayClipAtPosition("clownLaughLong", "nf_clown_laugh_01", telefon.transform.position, 0.44f, 0.01f);
				delay = 3;
				
				mode = 15;
			}
		}
		else if (mode == 15)
		{
			// The countdown uses frame time, so delay = 3 lasts about 180 frames at 60 fps.
			delay -= Time.deltaTime;

			if (delay < 0)
			{
				telefonKabel.SetActive(false);
				telefonHoerer.SetActive(true);
				
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_32");
				
				// The integer Random.Range excludes its upper bound, so 0, 1 and 2 each have a
				// one-in-three chance. All three samples share the text ID_WIFE_32.
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0: GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_32); break;
					case 1: GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_32b); break;
					case 2: GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_32c); break;
				}
			
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				// Player control returns here, the same point where it was taken in mode 3.
				GameGlobals.playerDisabled = false;
				
				mode = 16;
			}
		}
		else if (mode == 16)
		{
			// Once the closing line has cleared, the level-end flag is raised once and the phone
			// moves into the repeat loop.
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				mode = 20;
				
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				
				colliderTelefon.enabled = true;
			}
		}
		
		else if (mode == 20)
		{
			// Repeat loop: every later use of the phone plays only a 3-second busy tone with the
			// player locked.
			if (highlightTelefon.currentState == true && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{	
				telefonKabel.SetActive(true);
				telefonHoerer.SetActive(false);
				
				colliderTelefon.enabled = false;
				
				sound = MasterAudio.soundPlayAtPosition("phoneBusy", telefon.transform.position, 1, 0.01f);
				
				GameGlobals.playerDisabled = true;
				delay = 3;

				mode = 21;
			}
		}
		else if (mode == 21)
		{
			delay -= Time.deltaTime;

			if (delay < 0)
			{
				telefonKabel.SetActive(false);
				telefonHoerer.SetActive(true);
				
				// The collider is re-enabled as soon as the receiver is restored. Mode 22
				// re-enables it again after the line clears, then returns to mode 20.
				colliderTelefon.enabled = true;
				
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_32");
				
				switch (UnityEngine.Random.Range(0, 3))
				{
					case 0: GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_32); break;
					case 1: GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_32b); break;
					case 2: GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_32c); break;
				}
			
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				
				GameGlobals.playerDisabled = false;
				
				mode = 22;
			}
		}
		
		else if (mode == 22)
		{
			if (GameGlobals.hudDisplay.showQuestText == false)
			{
				colliderTelefon.enabled = true;
				
				mode = 20;
			}
		}
	}
}
