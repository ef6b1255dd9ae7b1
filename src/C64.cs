/*
 * Runs the computer prop as a two-mode machine that plays a demo video and soundtrack for the
 * diskette in its drive. Awake registers the object in GameGlobals.c64, restores the disk from
 * GameGlobals.c64Diskette and shows the powered-off look. In mode 0, Update starts a demo when the
 * computer is clicked and moves the selected inventory disk in when the drive is clicked. In mode
 * 1 it waits for the video to end or for a forced stop. Children of diskPos, placed and removed by
 * C64_Diskette, show whether a disk is present, and each unpaused frame saves mode and disk to
 * GameGlobals.
 */
using UnityEngine;
using Rewired;

public class C64 : MonoBehaviour
{
	/// <summary>
	/// NONE is 0, so each disk's value is its array index plus one: C64Disk01SecondReal is 1 and
	/// uses index 0 of demoSoundtracks, demoVideos and itemDiskette.
	/// </summary>
	public enum Diskette { NONE, C64Disk01SecondReal, C64Disk02Triage1, C64Disk03Triage2, C64Disk04Triage3, C64Disk05Triage4, C64Disk06Triage5, C64Disk07OurDarkness, C64Disk08Fallout, C64Disk09Electric, C64Disk10Typeonegativ, C64Disk11Driss, C64Disk12ExexcuteOverdrive, C64Disk13IndustrialRevolution, C64Disk14Outbreak};
	 
	public Diskette insertedDisk;
	
	public Material monitorScreenOff;
	public Material monitorScreenOn;
	
	public Material monitorLedOff;
	public Material monitorLedOn;
	
	/// <summary>
	/// Both arrays are indexed by the disk id, 0 to 13, that startDemo receives, so each needs an
	/// entry for every id used.
	/// </summary>
	public AudioClip[] demoSoundtracks;
	public MovieTexture[] demoVideos;
	
	private Renderer monitorRenderer;
	private Renderer floppyRenderer;
	private Renderer mainC64Renderer;
	private Material[] monitorMaterials;
	
    private MIVEZOAudioSource c64Sound;
    
    /// <summary>
    /// Prefabs that insertDisk copies into the drive, indexed by disk id; each needs an ItemID
    /// component, whose itemID is passed back to the inventory.
    /// </summary>
    public GameObject[] itemDiskette;
    
    public int mode;
    
    private HighlightableObject highlightC64;
    private HighlightableObject highlightFloppy;
    
    public Transform diskPos;
    
    private int currentRunningVideo;
    private Transform floppySwitch;
    private BoxCollider floppyCollider;
    
    /// <summary>
    /// True while the drive is known to hold a disk; when insertedDisk drops to NONE, Update plays
    /// the drive sound only if this is still true, so it sounds once per removal.
    /// </summary>
    private bool diskHasInserted;
	
	// Use this for initialization
	void Awake()
	{
		mode = 0;
		// Set in Awake so that C64_Diskette.Start, which runs after every Awake of objects loaded
		// with the scene, can reach diskPos through GameGlobals.c64.
		GameGlobals.c64 = gameObject;
		
		highlightC64 = GetComponent<HighlightableObject>();
		highlightFloppy = transform.Find("floppyDrive").GetComponent<HighlightableObject>();
		
		floppyCollider = transform.Find("floppyDrive").GetComponent<BoxCollider>();
		
		c64Sound = GetComponent<MIVEZOAudioSource>();
		c64Sound.stopNow = true;
		
		monitorRenderer = transform.Find("monitor").GetComponent<Renderer>();
		// Renderer.materials returns a copy of the array, so slots 1 (LED) and 2 (screen) are
		// edited here and assigned back on the next line.
		monitorMaterials = monitorRenderer.materials;
		monitorMaterials[1] = monitorLedOff;
		monitorMaterials[2] = monitorScreenOff;
		monitorRenderer.materials = monitorMaterials;
		
		floppyRenderer = transform.Find("floppyDrive").GetComponent<Renderer>();
		mainC64Renderer = GetComponent<Renderer>();
		// The dimmed colours, grey 0.2 for the case and dark red and green for the drive lights,
		// are the off look; startDemo raises them to full white, red and green, and both stop
		// paths restore them.
		mainC64Renderer.materials[1].SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1f));
		
		floppyRenderer.materials[2].SetColor("_Color", new Color(0.2f, 0.0f, 0.0f, 1f));
		floppyRenderer.materials[1].SetColor("_Color", new Color(0.0f, 0.1f, 0.0f, 1f));
		
		diskPos = transform.Find("diskPos");
		
		insertedDisk = (C64.Diskette)GameGlobals.c64Diskette;
		
		floppySwitch = transform.Find("floppySwitch");
		
		// This is the same switch and collider rule that Update applies every frame: with the
		// drive empty the switch sits at 0 and the collider is on, and with a disk in the switch
		// is turned 90 degrees on Z and the collider is off.
		if (insertedDisk == C64.Diskette.NONE)
		{
			floppySwitch.transform.localEulerAngles = Vector3.zero;
			floppyCollider.enabled = true;
			diskHasInserted = false;
		}
		else
		{
			floppySwitch.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
			floppyCollider.enabled = false;
			diskHasInserted = true;
		}
	}
	
	/// <summary>
	/// If the electrical light is off, this leaves mode at 0 and returns. Otherwise it puts the on
	/// materials in the LED and screen slots, gives the audio source and the screen material the
	/// soundtrack and video of index id, and plays both. It then remembers id for the mode 1 checks
	/// and switches to mode 1.
	/// </summary>
	void startDemo(int id)
	{
		if (!GameGlobals.electricalLightEnabled)
		{
			mode = 0;
			return;
		}
		
		monitorMaterials[1] = monitorLedOn;
		monitorMaterials[2] = monitorScreenOn;
		
		c64Sound.soundFile = demoSoundtracks[id];
		monitorMaterials[2].mainTexture = demoVideos[id];
		c64Sound.playNow = true;
		demoVideos[id].Play();
		
		currentRunningVideo = id;
		
		// The slot changes above reach the monitor only once the array is assigned back.
		monitorRenderer.materials = monitorMaterials;
		
		
		mainC64Renderer.materials[1].SetColor("_Color", new Color(1f, 1f, 1f, 1f));
		floppyRenderer.materials[2].SetColor("_Color", new Color(1f, 0f, 0f, 1f));
		floppyRenderer.materials[1].SetColor("_Color", new Color(0f, 1f, 0f, 1f));
		
		MasterAudio.soundPlayAtPosition("c64Power", mainC64Renderer.gameObject.gameObject.transform.position, 1.0f, 0.01f);
		
		// Callers set the played flag before calling, so the disk just started counts. The check
		// reads the flags of disks 1 to 10, 12 and 13, and achievementC64Set keeps SetAchievement
		// to one call.
		if (GameGlobals.disk1Played && GameGlobals.disk2Played && GameGlobals.disk3Played && GameGlobals.disk4Played &&
			GameGlobals.disk5Played && GameGlobals.disk6Played && GameGlobals.disk7Played &&
			GameGlobals.disk8Played && GameGlobals.disk9Played && GameGlobals.disk10Played &&
			GameGlobals.disk12Played && GameGlobals.disk13Played && GameGlobals.achievementC64Set == false)
			{
				GameGlobals.mainGame.steamworks.SetAchievement ("ACH_0017_C64DEMOS");
				GameGlobals.achievementC64Set = true;
			}
		
		mode = 1;
	}
	
	/// <summary>
	/// Moves inventory disk id into the drive. It releases the item and stores enum value id + 1
	/// (id 0 gives C64Disk01SecondReal). It then parents a fresh copy of itemDiskette[id] to
	/// diskPos with a reset local transform and marks the drive full.
	/// </summary>
	void insertDisk(InventoryController.InventoryIcon inventoryIcon, int id)
	{
		GameGlobals.inventoryController.releaseInventoryItem(inventoryIcon, itemDiskette[id].GetComponent<ItemID>().itemID);
		
		insertedDisk = (C64.Diskette) (1 + id);
		
		GameObject diskette = Instantiate(itemDiskette[id]);
		diskette.transform.parent = diskPos;
		diskette.transform.localEulerAngles = Vector3.zero;
		diskette.transform.localPosition = Vector3.zero;
		diskette.transform.localScale = Vector3.one;
		
		MasterAudio.soundPlayAtPosition("c64Floppy", floppyCollider.gameObject.transform.position, 1.0f, 0.01f);
		
		diskHasInserted = true;
		floppyCollider.enabled = false;
	}
		
	// Update is called once per frame
	void Update()
	{
		// While the game is paused nothing below runs, including the save of mode and disk at the
		// end.
		if (GameGlobals.mainGameState == GameGlobals.MainGameState.PAUSE)
		{
			return;
		}
		
		// Idle
		if (mode == 0)
		{
			// If Slot is free also free set
			if (diskPos.childCount == 0)
			{
				// Picking the disk out of the drive destroys its object, and Destroy takes effect
				// after the frame, so the empty slot is seen here one frame later and resets the
				// disk to NONE.
				insertedDisk = C64.Diskette.NONE;
			}
			
			// C64 Click
			if (highlightC64.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact") && (GameGlobals.electricalLightEnabled || insertedDisk == C64.Diskette.NONE))
			{
				// Without power, a click is taken only when the drive is empty, which leads to the
				// NONE hint. Each disk branch sets that disk's played flag, then starts the demo
				// at its value minus one; C64Disk08Fallout (8) starts demo 7.
				if (insertedDisk == C64.Diskette.C64Disk01SecondReal)
				{
					GameGlobals.disk1Played = true;
					startDemo(0);
				}
				else if (insertedDisk == C64.Diskette.C64Disk02Triage1)
				{
					GameGlobals.disk2Played = true;
					startDemo(1);
				}
				else if (insertedDisk == C64.Diskette.C64Disk03Triage2)
				{
					GameGlobals.disk3Played = true;
					startDemo(2);
				}
				else if (insertedDisk == C64.Diskette.C64Disk04Triage3)
				{
					GameGlobals.disk4Played = true;
					startDemo(3);
				}
				else if (insertedDisk == C64.Diskette.C64Disk05Triage4)
				{
					GameGlobals.disk5Played = true;
					startDemo(4);
				}
				else if (insertedDisk == C64.Diskette.C64Disk06Triage5)
				{
					GameGlobals.disk6Played = true;
					startDemo(5);
				}
				else if (insertedDisk == C64.Diskette.C64Disk07OurDarkness)
				{
					GameGlobals.disk7Played = true;
					startDemo(6);
				}
				else if (insertedDisk == C64.Diskette.C64Disk08Fallout)
				{
					GameGlobals.disk8Played = true;
					startDemo(7);
				}
				else if (insertedDisk == C64.Diskette.C64Disk09Electric)
				{
					GameGlobals.disk9Played = true;
					startDemo(8);
				}
				else if (insertedDisk == C64.Diskette.C64Disk10Typeonegativ)
				{
					GameGlobals.disk10Played = true;
					startDemo(9);
				}
				else if (insertedDisk == C64.Diskette.C64Disk11Driss)
				{
					GameGlobals.disk11Played = true;
					startDemo(10);
				}
				else if (insertedDisk == C64.Diskette.C64Disk12ExexcuteOverdrive)
				{
					GameGlobals.disk12Played = true;
					startDemo(11);
				}
				else if (insertedDisk == C64.Diskette.C64Disk13IndustrialRevolution)
				{
					GameGlobals.disk13Played = true;
					startDemo(12);
				}
				else if (insertedDisk == C64.Diskette.C64Disk14Outbreak)
				{
					GameGlobals.disk14Played = true;
					startDemo(13);
				}
				else if (insertedDisk == C64.Diskette.NONE)
				{
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_02");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_02);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
			}
			
			// Floppy Click
			if (highlightFloppy.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				// Each inventory disk maps to the array index that insertDisk turns back into the
				// enum value; C64Disk05Triage4 gives index 4 and enum value 5.
				if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk01SecondReal)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk01SecondReal, 0);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk02Triage1)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk02Triage1, 1);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk03Triage2)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk03Triage2, 2);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk04Triage3)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk04Triage3, 3);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk05Triage4)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk05Triage4, 4);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk06Triage5)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk06Triage5, 5);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk07OurDarkness)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk07OurDarkness, 6);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk08Fallout)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk08Fallout, 7);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk09Electric)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk09Electric, 8);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk10Typeonegativ)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk10Typeonegativ, 9);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk11Driss)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk11Driss, 10);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk12ExexcuteOverdrive)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk12ExexcuteOverdrive, 11);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk13IndustrialRevolution)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk13IndustrialRevolution, 12);
				}
				else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.C64Disk14Outbreak)
				{
					insertDisk(InventoryController.InventoryIcon.C64Disk14Outbreak, 13);
				}
				else
				{
					// Any other selected icon, including none, gets the same hint as clicking an
					// empty computer.
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_02");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_02);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
			}
		}
		// Waiting on End
		else if (mode == 1)
		{
			// Playing reached end
			if (demoVideos[currentRunningVideo].isPlaying == false)
			{
				monitorMaterials[1] = monitorLedOff;
				monitorMaterials[2] = monitorScreenOff;
				monitorRenderer.materials = monitorMaterials;
				
				mainC64Renderer.materials[1].SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1f));
				floppyRenderer.materials[2].SetColor("_Color", new Color(0.2f, 0.0f, 0.0f, 1f));
				floppyRenderer.materials[1].SetColor("_Color", new Color(0.0f, 0.1f, 0.0f, 1f));
				
				c64Sound.stopNow = true;
				demoVideos[currentRunningVideo].Stop();
				
				mode = 0;
			}
			
			// Force Stop - no eletrical or no disk inserted
			if (( highlightC64.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact") ) || diskPos.childCount == 0 || GameGlobals.electricalLightEnabled == false)
			{
				// Forces a stop when the computer is clicked, the drive is empty or power is lost,
				// restoring the same off look as a natural end.
				monitorMaterials[1] = monitorLedOff;
				monitorMaterials[2] = monitorScreenOff;
				monitorRenderer.materials = monitorMaterials;
				
				mainC64Renderer.materials[1].SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1f));
				floppyRenderer.materials[2].SetColor("_Color", new Color(0.2f, 0.0f, 0.0f, 1f));
				floppyRenderer.materials[1].SetColor("_Color", new Color(0.0f, 0.1f, 0.0f, 1f));
				
				c64Sound.stopNow = true;
				demoVideos[currentRunningVideo].Stop();
				
				// An empty drive also clears the disk state and plays the drive sound; clearing
				// diskHasInserted here keeps the floppy switch block below from playing it again.
				// Otherwise the power sound marks the switch-off.
				if (diskPos.childCount == 0)
				{
					diskHasInserted = false;
					insertedDisk = C64.Diskette.NONE;
					
					MasterAudio.soundPlayAtPosition("c64Floppy", floppyCollider.gameObject.transform.position, 1.0f, 0.01f);
				}
				else
				{
					MasterAudio.soundPlayAtPosition("c64Power", mainC64Renderer.gameObject.gameObject.transform.position, 1.0f, 0.01f);
				}
				
				mode = 0;
			}
		}
		
		// Floppy Switch
		if (insertedDisk == C64.Diskette.NONE)
		{
			// This covers a disk taken out while idle: in the frame insertedDisk turns NONE the
			// drive sound plays once, and the flag then stays false.
			if (diskHasInserted == true)
			{
				MasterAudio.soundPlayAtPosition("c64Floppy", floppyCollider.gameObject.transform.position, 1.0f, 0.01f);
			}
			
			diskHasInserted = false;
			
			floppySwitch.transform.localEulerAngles = Vector3.zero;
			floppyCollider.enabled = true;
		}
		else
		{
			floppySwitch.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
			floppyCollider.enabled = false;
		}
		
		// Save Data
		GameGlobals.c64Active = (mode == 1);
		// Stored as the enum's int, 0 for NONE, which Awake and C64_Diskette.Start read back to
		// rebuild the drive.
		GameGlobals.c64Diskette = (int) insertedDisk;
	}
}
