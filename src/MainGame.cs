/*
 * Sets up a gameplay scene and then runs it as a per-frame state machine. Awake loads or restores
 * settings and applies the audio speaker mode and graphics quality. It then finds the scene
 * objects by name, caches them in GameGlobals, resets player and effect state, and calls
 * setChapterInits, which either saves fresh chapter-one state or loads a chapter savegame. Update
 * reads GameGlobals.mainGameState every frame and moves it on: from INIT through FADE_IN to MAIN,
 * between MAIN and PAUSE, through the level-done states to the next scene load, and from a
 * pause-menu quit through EXIT_INIT and EXIT_MAIN to the main menu. The fields fadeTimer,
 * fadeMode, fadeValue and delay are shared by these states, and each state seeds the ones the next
 * state reads before handing over.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class MainGame : MonoBehaviour
{
	/// <summary>
	/// When false, playerMainControl forces the camera's ambient light off every frame, and turning
	/// the flashlight on or off no longer switches that light.
	/// </summary>
	public bool playerAmbientLightActive = true;
	/// <summary>
	/// Child "playerAmbientLight" of the main camera, found in Awake. playerMainControl sets its
	/// Light intensity every frame and keeps it on while the flashlight is off.
	/// </summary>
	private GameObject playerAmbientLight;
	
	public bool unlockAllDoors;
	[Header("--Cheats--")]
	public bool playerGotAllItemsAtStart;
	public bool videoCaptureDisableHighlights;
	[SerializeField]
	public Chapter currentChapter;
	
	/// <summary>
	/// Grows by 0.33 per second while the battery is empty. Reaching 1.0, after about three
	/// seconds, gives back a trickle charge of 0.2. It is reset to 0 on every frame that has power
	/// left.
	/// </summary>
	float batteryReloadTimer;
	/// <summary>
	/// Ambient light level before brightness scaling. It ramps up toward playerAmbientLightMax
	/// while the light is active and drops to 0 while it is not.
	/// </summary>
	float ambientLightIntens;
	/// <summary>
	/// Intensity authored on the ambient Light in the scene. Awake reads it once, and it serves as
	/// the ceiling for the ramp.
	/// </summary>
	float playerAmbientLightMax;
	
	/// <summary>
	/// Countdown shared by the level-done and fake-end states. Each state sets it before switching
	/// to the next one.
	/// </summary>
	float delay;
	
	float musicVolumeBuffer;
	/// <summary>
	/// Effects volume saved when the game pauses, so that both Continue and Quit can restore it.
	/// </summary>
	float soundFXVolumeBuffer;
	
	/// <summary>
	/// Taken from Steamworks.instance in Awake. Update reaches it through GameGlobals.mainGame to
	/// set achievements.
	/// </summary>
	public Steamworks steamworks;
	
	[Header("Debug")]
	public float debugHealth;
	public float debugDurst;
	public int debugChapterIndex;
	public GameGlobals.MainGameState debugGameState;

	/// <summary>
	/// In the editor, settings are read from storage only when this is true; in a build they are
	/// always read.
	/// </summary>
	public bool loadSettings = true;

	/// <summary>
	/// fadeTimer, fadeMode and fadeValue drive FADE_IN and EXIT_MAIN. fadeMode is a float used as a
	/// phase number (0, 1, 2) and is compared exactly.
	/// </summary>
	float fadeTimer;
	float fadeMode;
	float fadeValue;

	[Header("Lens PostProcessing")]
	public bool useBloomLensDirtiness;
	public float bloomGain = 1.5f;
	public float bloomThreshold = 0.31f;
	public float bloomSize = 10f;
	public int bloomDownsampling = 4;
	public int bloomInterations = 4;
	public float bloomDirtiness = 1.0f;
	public Color bloomColor = Color.white;
	public float bloomIntensity = 3.45f;
	
	[Header("Channel Sources")]
	[SerializeField]
	public C64 objectC64;
	[SerializeField]
	public Atari2600 objectAtari2600;
	[SerializeField]
	public ObjectRadio objectRadio;
	[SerializeField]
	public Tapedeck objectTapedeck;

	/// <summary>
	/// The order of steps matters here. Savegames must be initialized and the GameGlobals
	/// references cached before setChapterInits, because that method uses the player, the inventory
	/// controller and Savegames.
	/// </summary>
	void Awake(){
		Savegames.Initialize();
		
		if(!Application.isEditor || loadSettings)
		{
			// If loading fails, defaults are restored and immediately saved.
			if(!Settings.Load())
			{
				Settings.Restore();
				Settings.Save();
			}
		}
		
		// A speaker mode that matches none of these cases leaves Unity's current setting as it is.
		switch(Settings.audioSpeakerMode)
		{
		case SpeakerType.Stereo:
			UnityEngine.AudioSettings.speakerMode = AudioSpeakerMode.Stereo;
			break;
			
		case SpeakerType.Mode5point1:
			UnityEngine.AudioSettings.speakerMode = AudioSpeakerMode.Mode5point1;
			break;
			
		case SpeakerType.Mode7point1:
			UnityEngine.AudioSettings.speakerMode = AudioSpeakerMode.Mode7point1;
			break;
		}

		UnityEngine.Debug.Log("settings speaker mode: " + Settings.audioSpeakerMode);
				
		// In the editor, the project's own quality level and shadow settings are left untouched.
		if(!Application.isEditor)
		{
			QualitySettings.SetQualityLevel((int) Settings.graphicsQuality);

			// Shadow quality maps as follows: High gives VeryHigh resolution with 4 cascades,
			// Medium gives High resolution with 2, and any other value gives Medium resolution
			// with 2.
			if(Settings.shadowQuality == ShadowQuality.High)
			{
				QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
				QualitySettings.shadowCascades = 4;
			}
			else
			if(Settings.shadowQuality == ShadowQuality.Medium)
			{
				QualitySettings.shadowResolution = ShadowResolution.High;
				QualitySettings.shadowCascades = 2;
			}
			else
			{
				QualitySettings.shadowResolution = ShadowResolution.Medium;
				QualitySettings.shadowCascades = 2;
			}
		}
		
		// Re-applies the stored language through Settings.SetLanguage now that settings have been
		// loaded.
		Settings.SetLanguage(Settings.language);
				
		steamworks = Steamworks.instance;		
				
		// Do it for playtesting!
		if(Application.isEditor)
		{
			Cursor.visible = true;
			Cursor.lockState = CursorLockMode.Confined;
		}
		else
		{
			Cursor.visible = false;
			Cursor.lockState = CursorLockMode.Locked;
		}
		
		// These lookups need scene objects with these exact names. The dereferences chained after
		// them, such as .transform, need each object to exist.
		GameGlobals.mainCamera = GameObject.Find ("MainCamera");
		GameGlobals.mainCameraTransform = GameGlobals.mainCamera.transform;
		GameGlobals.mainGame = this.gameObject.GetComponent<MainGame>();
		GameGlobals.weatherController = null;
		GameGlobals.main = GameObject.Find ("Main");
		GameGlobals.player = GameObject.Find ("Player");
		// Eight reference transforms under the player, found by child name. Transform.Find returns
		// null for a missing child rather than throwing.
		GameGlobals.playerRefPosLeft = GameGlobals.player.transform.Find ("refLeft");
		GameGlobals.playerRefPosRight = GameGlobals.player.transform.Find ("refRight");
		GameGlobals.playerRefPosFront = GameGlobals.player.transform.Find ("refFront");
		GameGlobals.playerRefPosBack = GameGlobals.player.transform.Find ("refBack");
		GameGlobals.playerRefPosBackLeft = GameGlobals.player.transform.Find ("refBackLeft");
		GameGlobals.playerRefPosBackRight = GameGlobals.player.transform.Find ("refBackRight");
		GameGlobals.playerRefPosFrontLeft = GameGlobals.player.transform.Find ("refFrontLeft");
		GameGlobals.playerRefPosFrontRight = GameGlobals.player.transform.Find ("refFrontRight");
		GameGlobals.whereIsObjectToPlayer = GameGlobals.player.GetComponent<WhereIsObjectToPlayer>();
		GameGlobals.playerCharacterController = GameGlobals.player.GetComponent<CharacterController>();
		GameGlobals.playerCharacterMotor = GameGlobals.player.GetComponent<CharacterMotor>();
		GameGlobals.uiRoot = GameObject.Find ("UIRoot");
		GameGlobals.uiRootPause = GameObject.Find ("UIRootPause");
		GameGlobals.ingameMenu = GameGlobals.uiRootPause.GetComponent<IngameMenu>();
		GameGlobals.hudDisplay = GameGlobals.uiRoot.GetComponent<HudDisplay>();
		// The path is relative to the camera transform, so the flashlight must sit at
		// Null/Flashlight beneath it.
		GameGlobals.flashlight = GameGlobals.mainCameraTransform.Find ("Null/Flashlight").gameObject;
		GameGlobals.roomInfo = this.gameObject.GetComponent<RoomInfo>();
		GameGlobals.inventoryController = GameObject.Find ("InventoryController").GetComponent<InventoryController>();
		GameGlobals.sceneObjectsDeactivateOnPause = GameObject.Find ("SceneObjectDeactivateIfPause");
		GameGlobals.weatherController = GameObject.Find("WeatherController").GetComponent<WeatherController>();

		GameGlobals.highlightingEffect = GameGlobals.mainCamera.GetComponent<HighlightingEffect>();
		GameGlobals.cameraTargeting = GameGlobals.mainCamera.GetComponent<CameraTargeting>();

		playerAmbientLight = GameGlobals.mainCamera.transform.Find ("playerAmbientLight").gameObject;
		// Starts active. playerMainControl later keeps it the opposite of the flashlight.
		playerAmbientLight.SetActive(true);

		GameGlobals.atariGameIsPlaying = false;
		GameGlobals.disablePause = false;
		GameGlobals.firstTimeInventoryHintDone = false;

		GameGlobals.lensDirtiness = GameGlobals.mainCamera.GetComponent<LensDirtiness>();

		GameGlobals.cameraFreeflight = GameGlobals.mainCamera.GetComponent<CameraFreeflight>();
		GameGlobals.cameraInside = GameGlobals.mainCamera.GetComponent<CameraInside>();

		GameGlobals.motionBlur = GameGlobals.mainCamera.GetComponent<MotionBlur>();
		// Motion blur starts off. playerMainControl turns it on only while playerUnderPressure is
		// set.
		GameGlobals.motionBlur.enabled = false;

		GameGlobals.postFxDistortionDissipation = GameGlobals.mainCamera.GetComponent<CameraFilterPack_Distortion_Dissipation>();
		GameGlobals.postFxFilmGrain = GameGlobals.mainCamera.GetComponent<CameraFilterPack_Film_Grain>();
		GameGlobals.postFxTVArcade = GameGlobals.mainCamera.GetComponent<CameraFilterPack_TV_ARCADE>();
		GameGlobals.postFxRealVHS = GameGlobals.mainCamera.GetComponent<CameraFilterPack_Real_VHS>();
		
		GameGlobals.postFxDistortionDissipation.enabled = false; 
		GameGlobals.postFxFilmGrain.enabled = false; 
		GameGlobals.postFxTVArcade.enabled = false; 
		GameGlobals.postFxRealVHS.enabled = false; 

		// Master volume starts at 0. FADE_IN raises it as 1 - fadeValue, so the sound fades in
		// together with the loading screen.
		MasterAudio.masterAudioController.masterVolume = 0f;
		MasterAudio.masterAudioController.soundFXMasterVolume = 1f;
		MasterAudio.masterAudioController.musicMasterVolume = 1f;
		MasterAudio.masterAudioController.vocalMasterVolume = 1f;
		
		// INIT makes the first Update set up the fade timers.
		GameGlobals.mainGameState = GameGlobals.MainGameState.INIT;
		
		// The loading screen is fully opaque from the first frame until FADE_IN fades it out.
		GameGlobals.hudDisplay.showLoadingScreen = true;
		GameGlobals.hudDisplay.loadingScreenFadeValue = 1.0f;
		GameGlobals.hudDisplay.loadingScreenID = HudDisplay.LoadingScreenTyp.ThisLevel;

		GameGlobals.cameraInside.enabled = false;
		GameGlobals.cameraFreeflight.enabled = false;
	
		GameGlobals.flashlightActive = false;
		GameGlobals.flashlight.SetActive(false);
		GameGlobals.disableFlashlight = false;

		GameGlobals.electricalLightEnabled = true;

		GameGlobals.uiRoot.SetActive(true);
		GameGlobals.uiRootPause.SetActive(false);
		
		// NONE deactivates the player object and the freeflight camera. The motor and controller
		// are also disabled here, and playerMainControl turns them back on only once
		// playerDisabled is false.
		setPlayerMode(GameGlobals.PlayerMode.NONE);
		GameGlobals.playerCharacterMotor.enabled = false;
		GameGlobals.playerCharacterController.enabled = false;
		
		GameGlobals.health = 1.0f;
		GameGlobals.playerRunning = false;
		GameGlobals.playerJumping = false;
		GameGlobals.playerTalking = false;
		GameGlobals.playerCantMove = false;
		// Keeps the controls off until FADE_IN finishes, which clears this flag.
		GameGlobals.playerDisabled = true;
		GameGlobals.playerUnderPressure = false;
		GameGlobals.flashlightDistortion = false;
		GameGlobals.playerMouseLookDisabled = false;
				
		// Both fields read the same value, so the ramp starts already at its maximum.
		ambientLightIntens = playerAmbientLight.GetComponent<Light>().intensity;
		playerAmbientLightMax = playerAmbientLight.GetComponent<Light>().intensity;
		
		GameGlobals.keysCollected = 0;
		// Holds 16 entries here; setChapterInits allocates the list again with MAX_KEYS_TO_SAVE
		// entries.
		GameGlobals.collectedKeyList = new bool[16];
		for(int i=0; i<GameGlobals.collectedKeyList.Length; i++)
		{
			GameGlobals.collectedKeyList[i] = false;
		}

		GameGlobals.health = 1.0f;
		GameGlobals.disableShockEffects = false;
		
		GameGlobals.inventoryDisabled = true;
		
		GameGlobals.vocalDrinking = null;

		GameGlobals.atariNightfallRunning = false;
		
		GameGlobals.achievementC64Set = false;
		GameGlobals.achievementLoudnessSet = false;

		// Runs after the caches above because it touches the player transform and
		// inventoryController.
		setChapterInits();

		// Applies the Inspector lens fields to the camera component in one pass.
		GameGlobals.lensDirtiness.enabled = useBloomLensDirtiness;

		GameGlobals.lensDirtiness.gain = bloomGain;
		GameGlobals.lensDirtiness.threshold = bloomThreshold;
		GameGlobals.lensDirtiness.BloomSize = bloomSize;
		GameGlobals.lensDirtiness.Dirtiness = bloomDirtiness;
		GameGlobals.lensDirtiness.BloomColor = bloomColor;
		GameGlobals.lensDirtiness.Downsampling = bloomDownsampling;
		GameGlobals.lensDirtiness.Iterations = bloomInterations;
		GameGlobals.lensDirtiness.BloomIntensity = bloomIntensity;


	}
	
	/// <summary>
	/// A chapterIndex of -1 means no chapter is set yet. GameGlobals fields are static and survive
	/// scene loads, so on the first scene the Inspector's currentChapter decides. After Update
	/// increments chapterIndex and reloads the scene, the stored index wins: for example,
	/// chapterIndex 3 gives currentChapter = chapter_04.
	/// </summary>
	void setChapterInits()
	{
		// set for current chapter if not yet done
		if(GameGlobals.chapterIndex == -1)
		{
			GameGlobals.chapterIndex = (int)currentChapter;
		}
		else
		{
			currentChapter = (Chapter) GameGlobals.chapterIndex;
		}
		
		// init variables
		GameGlobals.candlesInScene = new ObjectCandleHolder[GameGlobals.MAX_CANDLES_TO_SAVE];
		GameGlobals.kerzenBrenndauer = new float[GameGlobals.MAX_CANDLES_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_CANDLES_TO_SAVE; i++)
		{
			GameGlobals.candlesInScene[i] = null;
		}
		
		GameGlobals.numCandlesInScene = 0;
		
		GameGlobals.electricLightsInScene = new ObjectElectricalLight[GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE; i++)
		{
			GameGlobals.electricLightsInScene[i] = null;
		}
		
		GameGlobals.numElectricLightsInScene = 0;
		
		GameGlobals.windowsInScene = new ObjectWindow[GameGlobals.MAX_WINDOWS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
		{
			GameGlobals.windowsInScene[i] = null;
		}
		
		GameGlobals.numWindowsInScene = 0;
		
		// The saveable status arrays are all reset to defaults before the chapter branch below.
		// Chapter one then saves these defaults, and other chapters call Savegames.Load.
		GameGlobals.roomsLightStatus = new bool[GameGlobals.MAX_ROOM_LIGHT_STATUS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_ROOM_LIGHT_STATUS_TO_SAVE; i++)
		{
			GameGlobals.roomsLightStatus[i] = false;
		}
		
		GameGlobals.electricLightStatus = new int[GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE];
		GameGlobals.electricalLightWindIntensity = new float[GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE; i++)
		{
			GameGlobals.electricLightStatus[i] = 0;
			GameGlobals.electricalLightWindIntensity[i] = 0.0f;
		}
		// Entry 23 starts as 1 while every other entry starts at 0. This needs
		// MAX_ELECTRICAL_LIGHTS_TO_SAVE to be at least 24.
		GameGlobals.electricLightStatus[23] = 1;
		
		GameGlobals.candleStatus = new bool[GameGlobals.MAX_CANDLES_TO_SAVE];
		GameGlobals.kerzenBrenndauer = new float[GameGlobals.MAX_CANDLES_TO_SAVE];
		// Each candle starts unlit, with kerzenBrenndauer set to 1.0.
		for(int i=0; i<GameGlobals.MAX_CANDLES_TO_SAVE; i++)
		{
			GameGlobals.candleStatus[i] = false;
			GameGlobals.kerzenBrenndauer[i] = 1.0f;
		}
		
		GameGlobals.windowLeft1Status = new int[GameGlobals.MAX_WINDOWS_TO_SAVE];
		GameGlobals.windowRight1Status = new int[GameGlobals.MAX_WINDOWS_TO_SAVE];
		GameGlobals.windowLeft2Status = new int[GameGlobals.MAX_WINDOWS_TO_SAVE];
		GameGlobals.windowRight2Status = new int[GameGlobals.MAX_WINDOWS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
		{
			GameGlobals.windowLeft1Status[i] = 0;
			GameGlobals.windowRight1Status[i] = 0;
			GameGlobals.windowLeft2Status[i] = 0;
			GameGlobals.windowRight2Status[i] = 0;
		}
		
		GameGlobals.itemCollected = new bool[GameGlobals.MAX_ITEMS_TO_SAVE];
		GameGlobals.itemInInventory = new bool[GameGlobals.MAX_ITEMS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_ITEMS_TO_SAVE; i++)
		{
			GameGlobals.itemCollected[i] = false;
			GameGlobals.itemInInventory[i] = false;
		}
		
		GameGlobals.doorIsLockedStatus = new bool[GameGlobals.MAX_DOORS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_DOORS_TO_SAVE; i++)
		{
			GameGlobals.doorIsLockedStatus[i] = false;
		}
		
		GameGlobals.collectedKeyList = new bool[GameGlobals.MAX_KEYS_TO_SAVE];
		for(int i=0; i<GameGlobals.MAX_KEYS_TO_SAVE; i++)
		{
			GameGlobals.collectedKeyList[i] = false;
		}
		
		// Selection is cleared here, and the non-first-chapter branch sets it again from saved
		// data.
		GameGlobals.inventoryController.selectedInventoryIcon = InventoryController.InventoryIcon.NONE;	
		
		GameGlobals.furnitureGroup1Active = new bool[GameGlobals.MAX_FURNITURE_XCHANGE_GROUPS];
		for(int i=0; i<GameGlobals.MAX_FURNITURE_XCHANGE_GROUPS; i++)
		{
			// Every furnitureGroup1Active entry starts true.
			GameGlobals.furnitureGroup1Active[i] = true;
		}
		
		// chapter 1 inits
		if(GameGlobals.chapterIndex == 0)
		{
			GameGlobals.health = 1.0f;
			GameGlobals.electricalLightEnabled = true;
			GameGlobals.matches = 0;
			GameGlobals.candles = 0;
			// 1.25 matches the value a battery reload gives in playerMainControl, which is above
			// that method's 0.75 reload threshold.
			GameGlobals.batteryPower = 1.25f;
			GameGlobals.flashlightCollected = false;
			GameGlobals.keysCollected = 0;
			// -1 marks "nothing selected"; the else branch below checks for the same value.
			GameGlobals.currentSelectedInventoryItem = -1;
			GameGlobals.atari2600Cardridge = 0;
			GameGlobals.atari2600Active = false;
			GameGlobals.c64Diskette = 0;
			GameGlobals.c64Active = false;
			GameGlobals.tape = 0;
			GameGlobals.tapedeckActive = false;
			GameGlobals.kaminfeuerActive = false;
			GameGlobals.toiletteObenOffen = false;
			GameGlobals.toiletteUntenOffen = false;
			GameGlobals.radioActive = false;
			GameGlobals.eroticScareDone = false;
			GameGlobals.currentActiveToyCubeGroup = 0;
			GameGlobals.statusMikrowelle = 0;
			GameGlobals.statusDunstabzug = false;
			GameGlobals.statusBackofen = false;
			GameGlobals.statusHerdplatte1 = false;
			GameGlobals.statusHerdplatte2 = false;
			GameGlobals.statusHerdplatte3 = false;
			GameGlobals.statusHerdplatte4 = false;
			GameGlobals.eggInMicrowave = 0;
			GameGlobals.durst = 1.0f;
			GameGlobals.sensoPosition = 0;
			GameGlobals.pizzaBackofenStatus = 0;
			GameGlobals.pizzaBakingTime = 0.0f;
			GameGlobals.firedRockets = 0;
			GameGlobals.anrufbeantworterStatus = 0;
			GameGlobals.currentActiveKleiderpuppe = 0;
			GameGlobals.mirrorSpruchDone = false;
			GameGlobals.explodedEggs = 0;
			GameGlobals.cansDrunken = 0;
			GameGlobals.disk1Played = false;
			GameGlobals.disk2Played = false;
			GameGlobals.disk3Played = false;
			GameGlobals.disk4Played = false;
			GameGlobals.disk5Played = false;
			GameGlobals.disk6Played = false;
			GameGlobals.disk7Played = false;
			GameGlobals.disk8Played = false;
			GameGlobals.disk9Played = false;
			GameGlobals.disk10Played = false;
			GameGlobals.disk11Played = false;
			GameGlobals.disk12Played = false;
			GameGlobals.disk13Played = false;
			GameGlobals.disk14Played = false;
			GameGlobals.numCoffeemachineUsage = 0;
			GameGlobals.numVibratorUsage = 0;
			GameGlobals.numCradleUsage = 0;
			Savegames.Save(GameGlobals.chapterIndex);

			UnityEngine.Debug.Log("-------------------------------------------");
			UnityEngine.Debug.Log("Current Chapter = " + GameGlobals.chapterIndex);
			UnityEngine.Debug.Log("-------------------------------------------");
		}
		else
		{
			// currentChapter equals chapterIndex after the sync at the top. Player position and
			// rotation are then taken from the saved fields.
			Savegames.Load((int) currentChapter);
			
			GameGlobals.player.transform.position = GameGlobals.savedPlayerPosition;
			GameGlobals.player.transform.eulerAngles = GameGlobals.savedPlayerRotation;
			
			// A stored item number is cast straight to InventoryIcon; -1 maps to NONE.
			if(GameGlobals.currentSelectedInventoryItem != -1)
			{
				GameGlobals.inventoryController.selectedInventoryIcon = (InventoryController.InventoryIcon) GameGlobals.currentSelectedInventoryItem;
			}
			else
			{
				GameGlobals.inventoryController.selectedInventoryIcon = InventoryController.InventoryIcon.NONE;
			}
		}
	}
	
	/// <summary>
	/// Values 0 to 19 match GameGlobals.chapterIndex. Update treats reaching 20 as the end of the
	/// game and handles indices 9, 14 and 19 specially.
	/// </summary>
	public enum Chapter
	{
		chapter_01 = 0,
		chapter_02 = 1,
		chapter_03 = 2,
		chapter_04 = 3,
		chapter_05 = 4,
		chapter_06 = 5,
		chapter_07 = 6,
		chapter_08 = 7,
		chapter_09 = 8,
		chapter_10 = 9,
		chapter_11 = 10,
		chapter_12 = 11,
		chapter_13 = 12,
		chapter_14 = 13,
		chapter_15 = 14,
		chapter_16 = 15,
		chapter_17 = 16,
		chapter_18 = 17,
		chapter_19 = 18,
		chapter_20 = 19,
	}

	/// <summary>
	/// Each branch acts only on a change: asking for LAUFEN while already in LAUFEN does nothing,
	/// and the same holds for FREEFLIGHT. NONE always deactivates the player and the freeflight
	/// camera.
	/// </summary>
	void setPlayerMode(GameGlobals.PlayerMode newPlayerMode)
	{
		if(newPlayerMode == GameGlobals.PlayerMode.LAUFEN && GameGlobals.playerMode != GameGlobals.PlayerMode.LAUFEN)
		{
			GameGlobals.player.SetActive(true);
			GameGlobals.cameraFreeflight.enabled = false;
		}
		else
		if(newPlayerMode == GameGlobals.PlayerMode.FREEFLIGHT && GameGlobals.playerMode != GameGlobals.PlayerMode.FREEFLIGHT)
		{
			GameGlobals.player.SetActive(false);
			GameGlobals.cameraFreeflight.enabled = true;
		}
		else
		if(newPlayerMode == GameGlobals.PlayerMode.NONE)
		{
			GameGlobals.player.SetActive(false);
			GameGlobals.cameraFreeflight.enabled = false;
		}
		return;
	}	
	
	/// <summary>
	/// Called each frame only from the MAIN state. durst rises by 0.00125 per second and is capped
	/// at 1.0; starting from 0 it would take 800 seconds to reach the cap.
	/// </summary>
	void playerMainControl()
	{
		GameGlobals.durst += Time.deltaTime * 0.00125f;
		
		if(GameGlobals.durst >= 1.0f) GameGlobals.durst = 1.0f;
		
		// playerDisabled decides every frame whether the motor, controller, targeting and
		// highlighting are on.
		if(GameGlobals.playerDisabled)
		{
			GameGlobals.playerCharacterMotor.enabled = false;
			GameGlobals.playerCharacterController.enabled = false;
			GameGlobals.cameraTargeting.enabled = false;
			GameGlobals.highlightingEffect.enabled = false;
		}
		else
		{
			GameGlobals.playerCharacterMotor.enabled = true;
			GameGlobals.playerCharacterController.enabled = true;
			GameGlobals.cameraTargeting.enabled = true;
			GameGlobals.highlightingEffect.enabled = true;
		}
		
		// playerCantMove overrides the motor setting above on the same frame. FOV returns to 60
		// only when the player is not under pressure and the inside camera is off.
		if(GameGlobals.playerCantMove)
		{
			GameGlobals.playerCharacterMotor.enabled = false;
		}
		else
		if(GameGlobals.playerUnderPressure == false && GameGlobals.cameraInside.enabled == false)
		{
			GameGlobals.mainCamera.GetComponent<Camera>().fieldOfView = 60.0f;
		}
		
		// Under pressure, blur equals playerPressureValue and FOV widens by 50 times that value.
		// For example, a value of 0.4 gives FOV 80, or 90 with the inside camera, whose base is
		// 70.
		if(GameGlobals.playerUnderPressure)
		{
			if(GameGlobals.cameraInside.enabled)
			{
				GameGlobals.motionBlur.enabled = true;
				GameGlobals.motionBlur.blurAmount = GameGlobals.playerPressureValue;
				GameGlobals.mainCamera.GetComponent<Camera>().fieldOfView = 70.0f + GameGlobals.playerPressureValue * 50.0f;
			}
			else
			{
				GameGlobals.motionBlur.enabled = true;
				GameGlobals.motionBlur.blurAmount = GameGlobals.playerPressureValue;
				GameGlobals.mainCamera.GetComponent<Camera>().fieldOfView = 60.0f + GameGlobals.playerPressureValue * 50.0f;
			}
		}
		else
		if(GameGlobals.playerCantMove == false && GameGlobals.cameraInside.enabled == false)
		{
			GameGlobals.motionBlur.enabled = false;
			GameGlobals.mainCamera.GetComponent<Camera>().fieldOfView = 60.0f;
		}
		
		
		// Health regenerates at 0.0005 per second while the player is neither running nor under
		// pressure. For example, 0.5 takes 1000 seconds to refill to 1.0.
		if(GameGlobals.playerRunning == false && GameGlobals.playerUnderPressure == false)
		{
			GameGlobals.health += Time.deltaTime * 0.0005f;
			if(GameGlobals.health >= 1.0f) GameGlobals.health = 1.0f;
		}
		
		if(GameGlobals.flashlightCollected)
		{
			if(GameGlobals.batteryPower > 0.0f)
			{
				// Any remaining power restarts the empty-battery wait.
				batteryReloadTimer = 0.0f;
				
				if(GameGlobals.disableFlashlight == false)
				{
					// The click sound is chosen from the state before the toggle.
					if(Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Flashlight"))
					{
						if(GameGlobals.flashlightActive == false)
						{
							MasterAudio.sound2DPlay("flashlightSwitchOn", 1.0f, 0.0f);
						}
						else
						{
							MasterAudio.sound2DPlay("flashlightSwitchOff", 1.0f, 0.0f);
						}
						
						GameGlobals.flashlightActive = !GameGlobals.flashlightActive;
						GameGlobals.flashlight.SetActive(GameGlobals.flashlightActive);

						// When allowed, the ambient light always mirrors the flashlight inversely.
						if(playerAmbientLightActive){
							playerAmbientLight.SetActive(!GameGlobals.flashlightActive);
						}
					}
					
					if(GameGlobals.flashlightActive)
					{
						// The flashlight drains at 0.008 per second, so a full 1.25 lasts about
						// 156 seconds.
						GameGlobals.batteryPower -= (Time.deltaTime * 0.008f);
						// When power runs out, the flashlight shuts itself off, brings the ambient
						// light back and plays the off click.
						if(GameGlobals.batteryPower <= 0.0f)
						{
							GameGlobals.batteryPower = 0.0f;
							GameGlobals.flashlightActive = false;
							GameGlobals.flashlight.SetActive(false);
							playerAmbientLight.SetActive(true);
							MasterAudio.sound2DPlay("flashlightSwitchOff", 1.0f, 0.0f);
						}
					}
				}
				else
				{
					// With the flashlight disabled, it is forced off and the ambient light jumps
					// to full intensity at once, skipping the ramp.
					GameGlobals.flashlightActive = false;
					GameGlobals.flashlight.SetActive(false);
					playerAmbientLight.SetActive(true);
					ambientLightIntens = playerAmbientLightMax;
				}
			}
			else
			{
				// When power is empty, a flashlight that is still on is turned off exactly once.
				if(GameGlobals.flashlightActive == true)
				{
					GameGlobals.flashlightActive = false;
					GameGlobals.flashlight.SetActive(false);
					MasterAudio.sound2DPlay("flashlightSwitchOff", 1.0f, 0.0f);

					if (playerAmbientLightActive) {
						playerAmbientLight.SetActive(!GameGlobals.flashlightActive);
					}
				}
				
				// At 0.33 per second the wait lasts about three seconds. The trickle charge of 0.2
				// then powers the flashlight for 25 seconds at the normal drain.
				batteryReloadTimer += (Time.deltaTime * 0.33f);
				if(batteryReloadTimer >= 1.0f)
				{
					GameGlobals.batteryPower = 0.2f;
				}
			}
			
			// A reload needs at least one battery and power below 0.75. It spends one battery and
			// sets power to 1.25 rather than adding to it, so 0.5 becomes 1.25.
			if(GameGlobals.batteries > 0)
			{
				if(GameGlobals.batteryPower < 0.75f)
				{
					if(Rewired.ReInput.players.GetPlayer(0).GetButtonDown("FlashlightReload"))
					{
						MasterAudio.sound2DPlay("takeBattery", 1.0f, 0.0f);
						GameGlobals.batteries--;
						GameGlobals.batteryPower = 1.25f;
					}
				}
			}
		}
		

		// Runs after the flashlight logic, so it overrides any activation made above.
		if (!playerAmbientLightActive) {
			playerAmbientLight.SetActive(false);
		}

		// The light ramps up at 0.125 per second. With a maximum of 1.0, going from 0 to full
		// takes 8 seconds.
		if(playerAmbientLight.activeInHierarchy)
		{
			ambientLightIntens += Time.deltaTime * 0.125f;
			if(ambientLightIntens >= playerAmbientLightMax) ambientLightIntens = playerAmbientLightMax;
		}
		else
		{
			ambientLightIntens = 0.0f;
		}
		
		// GameGlobals.globalBrightness is refreshed from Settings at the start of each Update.
		playerAmbientLight.GetComponent<Light>().intensity = ambientLightIntens * GameGlobals.globalBrightness;
		
		// Running raises the speed limits to 5, 2.5 and 2.5 from 2, 1 and 1. Jumping is disabled
		// in both cases.
		if(GameGlobals.playerRunning)
		{
			GameGlobals.playerCharacterMotor.movement.maxForwardSpeed = 5.0f;
			GameGlobals.playerCharacterMotor.movement.maxBackwardsSpeed = 2.5f;
			GameGlobals.playerCharacterMotor.movement.maxSidewaysSpeed = 2.5f;
			GameGlobals.playerCharacterMotor.jumping.enabled = false;
		}
		else
		{
			GameGlobals.playerCharacterMotor.movement.maxForwardSpeed = 2.0f;
			GameGlobals.playerCharacterMotor.movement.maxBackwardsSpeed = 1.0f;
			GameGlobals.playerCharacterMotor.movement.maxSidewaysSpeed = 1.0f;
			GameGlobals.playerCharacterMotor.jumping.enabled = false;
		}
	}
	
	/// <summary>
	/// When a build regains focus outside the pause menu, the cursor is hidden and locked again.
	/// While paused, the menu's visible cursor is left alone.
	/// </summary>
	void OnApplicationFocus(bool focus) 
	{
		if (!focus) return;
		
		if(Application.isEditor) return;
		
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.PAUSE) return;
		
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}
	
	void Update () 
	{
		// Copied every frame, so a brightness change takes effect live.
		GameGlobals.globalBrightness = Settings.brightness;
		
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.PAUSE)
		{
			IngameMenu.ExitCode exitCode;
			bool breakMenu = false;

			// The Pause button closes the menu the same way Continue does.
			if(Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Pause"))
			{
				breakMenu = true;
			}

			if(GameGlobals.ingameMenu.GetExitCode(out exitCode) == true || breakMenu == true)
			{
				// If only the Pause button fired, the exit code is ignored and the game continues.
				if(exitCode == IngameMenu.ExitCode.Continue || breakMenu)
				{	
					// Restores the effects volume saved when pausing.
					MasterAudio.masterAudioController.soundFXMasterVolume = soundFXVolumeBuffer;
					
					GameGlobals.playerDisabled = false;
					GameGlobals.mainGameState = GameGlobals.MainGameState.MAIN;
					GameGlobals.uiRootPause.SetActive(false);
					GameGlobals.uiRoot.SetActive(true);
					
					// Restoring timeScale lets Time.deltaTime-driven timers advance again.
					Time.timeScale = 1.0f;
					GameGlobals.player.SetActive(true);
					
					if(GameGlobals.sceneObjectsDeactivateOnPause != null)
					{
						GameGlobals.sceneObjectsDeactivateOnPause.SetActive(true);
					}
					AudioListener.pause = false;
					
					GameGlobals.inventoryDisabled = false;
					
					if(Application.isEditor)
					{
						Cursor.visible = true;
						Cursor.lockState = CursorLockMode.Confined;
					}
					else
					{
						Cursor.visible = false;
						Cursor.lockState = CursorLockMode.Locked;
					}
				}
				else
				if(exitCode == IngameMenu.ExitCode.Quit)
				{
					MasterAudio.masterAudioController.soundFXMasterVolume = soundFXVolumeBuffer;
					
					GameGlobals.hudDisplay.loadingScreenID = HudDisplay.LoadingScreenTyp.MainMenu;
					GameGlobals.playerDisabled = false;
					GameGlobals.mainGameState = GameGlobals.MainGameState.EXIT_INIT;
					GameGlobals.uiRootPause.SetActive(false);
					GameGlobals.uiRoot.SetActive(true);
					
					Time.timeScale = 1.0f;
					AudioListener.pause = false;
										
					if(Application.isEditor)
					{
						Cursor.visible = true;
						Cursor.lockState = CursorLockMode.Confined;
					}
					else
					{
						Cursor.visible = false;
						Cursor.lockState = CursorLockMode.Locked;
					}
				}
			}
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.INIT)
		{
			// Sets up FADE_IN as a one-second hold with the loading screen opaque, followed by the
			// fade.
			musicVolumeBuffer = MasterAudio.masterAudioController.musicMasterVolume;
			
			setPlayerMode(GameGlobals.PlayerMode.NONE);
			fadeTimer = 1.0f;
			fadeMode = 0.0f;
			fadeValue = 1.0f;
			GameGlobals.hudDisplay.showLoadingScreen = true;
			GameGlobals.hudDisplay.loadingScreenFadeValue = fadeValue;
			GameGlobals.mainGameState = GameGlobals.MainGameState.FADE_IN;
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.FADE_IN)
		{
			// Phase 0 counts down fadeTimer, then activates the player in LAUFEN mode.
			if(fadeMode == 0.0f)
			{
				fadeTimer -= Time.deltaTime;
				if(fadeTimer <= 0.0f)
				{
					setPlayerMode(GameGlobals.PlayerMode.LAUFEN);
					fadeMode = 1.0f;
				}
			}
			else
			if(fadeMode == 1.0f)
			{
				// Phase 1 fades the loading screen out over about one second while master volume
				// rises as 1 - fadeValue; for example, a fadeValue of 0.5 gives volume 0.5. At 0
				// it enables the controls and enters MAIN.
				fadeValue -= Time.deltaTime;
				if(fadeValue <= 0.0f)
				{
					fadeValue = 0.0f;
					fadeMode = 2.0f;
					fadeTimer = 2.0f;
					GameGlobals.hudDisplay.showLoadingScreen = false;
					GameGlobals.mainGameState = GameGlobals.MainGameState.MAIN;
					GameGlobals.playerCantMove = false;
					GameGlobals.playerDisabled = false;
					GameGlobals.inventoryDisabled = false;
				}
				GameGlobals.hudDisplay.loadingScreenFadeValue = fadeValue;
				MasterAudio.masterAudioController.masterVolume = 1.0f - fadeValue;
			}
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN)
		{
			// Awake clears the flag, so this achievement is set at most once per scene load from
			// here.
			if(GameGlobals.achievementLoudnessSet == false && objectRadio.mode == 1 && objectC64.mode == 1 && objectAtari2600.mode == 1 && objectTapedeck.mode == 2)
			{
				GameGlobals.achievementLoudnessSet = true;
				GameGlobals.mainGame.steamworks.SetAchievement("ACH_0012_LOUDNESS");
			}

			// is level end?
			if(GameGlobals.chapterController.chapterDone)
			{
				// set achievements
				if(GameGlobals.chapterIndex == 9)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0018_EISTRUCK");
				}
				else
				if(GameGlobals.chapterIndex == 14)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0019_CLOWN");
				}
				else
				if(GameGlobals.chapterIndex == 19)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0020_DOLLS");
				}
				
				// Freezes the player and shows the chapter-end screen with the saved message for 3
				// seconds.
				GameGlobals.player.GetComponent<FPSInputController>().enabled = false;
				GameGlobals.player.GetComponent<CharacterMotor>().enabled = false;
				GameGlobals.player.SetActive(false);
				GameGlobals.mainGameState = GameGlobals.MainGameState.LEVEL_DONE_INIT;
				MasterAudio.sound2DPlay("chapterEnd", 1.0f, 0.01f);
				GameGlobals.hudDisplay.chapterEndValue = 0.0f;
				GameGlobals.hudDisplay.showChapterEndScreen = true;
				GameGlobals.hudDisplay.stopQuestTextNow = true;
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get ("ID_GAME_SAVED", true);
				GameGlobals.hudDisplay.questTextTime = 3.0f;
				GameGlobals.inventoryDisabled = true;
			}
		
			// Pausing saves and mutes effects volume, hides gameplay objects and sets timeScale to
			// 0. Time.deltaTime is then 0, so scaled timers stop.
			if(GameGlobals.disablePause == false)
			{
				if(Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Pause"))
				{
					soundFXVolumeBuffer = MasterAudio.masterAudioController.soundFXMasterVolume;
					MasterAudio.masterAudioController.soundFXMasterVolume = 0f;
					
					GameGlobals.playerDisabled = true;
					GameGlobals.mainGameState = GameGlobals.MainGameState.PAUSE;
					GameGlobals.uiRootPause.SetActive(true);
					GameGlobals.uiRoot.SetActive(false);
					GameGlobals.player.SetActive(false);
					Cursor.visible = true;
					Cursor.lockState = CursorLockMode.Confined;
					if(GameGlobals.sceneObjectsDeactivateOnPause != null)
					{
						GameGlobals.sceneObjectsDeactivateOnPause.SetActive(false);
					}
					GameGlobals.inventoryDisabled = true;
					Time.timeScale = 0.0f;
					
					GameGlobals.uiRoot.SetActive(false);
					GameGlobals.uiRootPause.SetActive(true);
				}
			}
			
			// Runs after both checks above, so it still runs on the frame that enters
			// LEVEL_DONE_INIT or PAUSE.
			playerMainControl();
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.LEVEL_DONE_INIT)
		{
			// Called on every frame spent in this state. chapterEndValue rises 0.33 per second and
			// reaches 1 after about three seconds.
			MasterAudio.musicFadeOffAllTracks(3.0f);
			
			GameGlobals.hudDisplay.chapterEndValue += Time.deltaTime * 0.33f;
			if(GameGlobals.hudDisplay.chapterEndValue >= 1.0f)
			{
				// The channel volumes are muted here. On this same frame the line after the block
				// sets master volume to 0, because chapterEndValue is at least 1.
				GameGlobals.mainGameState = GameGlobals.MainGameState.LEVEL_DONE;
				GameGlobals.chapterDefines.chapterMusicControllerEnabled = false;
				MasterAudio.musicStopAll();
				MasterAudio.masterAudioController.vocalMasterVolume = 0.0f;
				MasterAudio.masterAudioController.musicMasterVolume = 0.0f;
				MasterAudio.masterAudioController.soundFXMasterVolume = 0.0f;
				MasterAudio.masterAudioController.masterVolume = 1.0f;
				delay = 3.0f;
			}
			// Master volume follows 1 - chapterEndValue; for example, after 1.5 seconds it is
			// about 0.5.
			MasterAudio.masterAudioController.masterVolume = Mathf.Clamp01(1 - GameGlobals.hudDisplay.chapterEndValue);
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.LEVEL_DONE)
		{
			// Waits 3 seconds. Index 9 then takes the fake-end path; every other index takes the
			// normal fade-out.
			delay -= Time.deltaTime;
			if(delay < 0.0f)
			{
				if(GameGlobals.chapterIndex == 9)
				{
					delay = 1.0f;
					GameGlobals.mainGameState = GameGlobals.MainGameState.FAKE_LEVEL_ENDE_DONE;
					GameGlobals.hudDisplay.showChapterEndScreen = true;
					GameGlobals.hudDisplay.showLoadingScreen = true;
					GameGlobals.hudDisplay.loadingScreenFadeValue = 0.0f;
					GameGlobals.hudDisplay.showFakeLoadingScreen = false;
					GameGlobals.hudDisplay.fakeLoadingScreenFadeValue = 1.0f;
				}
				else
				{
					delay = 1.0f;
					GameGlobals.mainGameState = GameGlobals.MainGameState.LEVEL_DONE_FADEOUT;
					GameGlobals.hudDisplay.showChapterEndScreen = true;
					GameGlobals.hudDisplay.showLoadingScreen = true;
					GameGlobals.hudDisplay.loadingScreenFadeValue = 0.0f;
				}
			}
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.LEVEL_DONE_FADEOUT)
		{
			// delay falls at 0.5 per second, so it goes from 1 to 0 in two seconds while the
			// loading screen fades in as 1 - delay.
			delay -= Time.deltaTime * 0.5f;
			if(delay < 0.0f)
			{
				delay = 0.0f;
				MasterAudio.masterAudioController.vocalMasterVolume = 0.0f;
				MasterAudio.masterAudioController.musicMasterVolume = 0.0f;
				MasterAudio.masterAudioController.soundFXMasterVolume = 0.0f;
				MasterAudio.masterAudioController.masterVolume = 0.0f;
				
				// Finishing index 19 gives 20, which loads the outro without saving. Lower indices
				// save the new index and reload the main scene, where setChapterInits picks it up.
				GameGlobals.chapterIndex++;
				if(GameGlobals.chapterIndex >= 20)
				{
					// Game is over
					SceneManager.LoadScene (GameGlobals.LevelOuttro, LoadSceneMode.Single);
				}
				else
				{
					Savegames.Save(GameGlobals.chapterIndex);
					UnityEngine.Debug.Log("-------------------------------------------");
					UnityEngine.Debug.Log("Current Chapter = " + GameGlobals.chapterIndex);
					UnityEngine.Debug.Log("-------------------------------------------");

					// load next scene
					SceneManager.LoadScene (GameGlobals.LevelMainScene, LoadSceneMode.Single);
				}
			}
			GameGlobals.hudDisplay.loadingScreenFadeValue = 1.0f - delay;
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.FAKE_LEVEL_ENDE_DONE)
		{
			// Gives the same two-second loading-screen fade-in, then swaps to the fake loading
			// screen for 4 seconds.
			delay -= Time.deltaTime * 0.5f;
			if(delay < 0.0f)
			{
				delay = 0.0f;
				MasterAudio.masterAudioController.vocalMasterVolume = 0.0f;
				MasterAudio.masterAudioController.musicMasterVolume = 0.0f;
				MasterAudio.masterAudioController.soundFXMasterVolume = 0.0f;
				MasterAudio.masterAudioController.masterVolume = 0.0f;
				
				GameGlobals.mainGameState = GameGlobals.MainGameState.FAKE_LEVEL_ENDE_SCARE;
				GameGlobals.hudDisplay.showFakeLoadingScreen = true;
				GameGlobals.hudDisplay.fakeLoadingScreenFadeValue = 1.0f;
				GameGlobals.hudDisplay.showLoadingScreen = false;
				delay = 4.0f;
			}
			GameGlobals.hudDisplay.loadingScreenFadeValue = 1.0f - delay;
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.FAKE_LEVEL_ENDE_SCARE)
		{
			// After the wait, only music is audible, and the loading-scare track plays for the
			// 6-second fade-out.
			delay -= Time.deltaTime;
			if(delay < 0.0f)
			{
				MasterAudio.masterAudioController.vocalMasterVolume = 0.0f;
				MasterAudio.masterAudioController.musicMasterVolume = 1.0f;
				MasterAudio.masterAudioController.soundFXMasterVolume = 0.0f;
				MasterAudio.masterAudioController.masterVolume = 1.0f;
				
				MasterAudio.musicPlayTrack(MusicManager.SoundTrackName.TRACK_LOADING_SCARE, 1.0f, 0.01f, false);
				GameGlobals.mainGameState = GameGlobals.MainGameState.FAKE_LEVEL_ENDE_FADEOUT;
				delay = 6.0f;
			}
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.FAKE_LEVEL_ENDE_FADEOUT)
		{
			// Music stays full for the first 3 seconds, then scales as delay / 3; for example, a
			// delay of 1.5 gives 0.5.
			if(delay < 3.0f)
			{
				MasterAudio.masterAudioController.musicMasterVolume = Mathf.Clamp01((delay / 3.0f));
			}
			
			delay -= Time.deltaTime;
			// Below 0, all channels are muted and the real loading screen is shown opaque.
			if(delay < 0.0f)
			{
				MasterAudio.masterAudioController.vocalMasterVolume = 0.0f;
				MasterAudio.masterAudioController.musicMasterVolume = 0.0f;
				MasterAudio.masterAudioController.soundFXMasterVolume = 0.0f;
				MasterAudio.masterAudioController.masterVolume = 0.0f;
				
				GameGlobals.hudDisplay.showLoadingScreen = true;
				GameGlobals.hudDisplay.loadingScreenFadeValue = 1.0f;
				GameGlobals.hudDisplay.showFakeLoadingScreen = false;
			}
			
			// About a tenth of a second later, the next chapter is saved and loaded. Only index 9
			// enters this path, so the index becomes 10 and never reaches the outro check.
			if(delay < -0.1f)
			{
				GameGlobals.chapterIndex++;
				Savegames.Save(GameGlobals.chapterIndex);
				UnityEngine.Debug.Log("-------------------------------------------");
				UnityEngine.Debug.Log("Current Chapter = " + GameGlobals.chapterIndex);
				UnityEngine.Debug.Log("-------------------------------------------");
				SceneManager.LoadScene (GameGlobals.LevelMainScene, LoadSceneMode.Single);
			}
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.EXIT_INIT)
		{
			// The main-menu loading screen starts transparent.
			fadeMode = 0.0f;
			fadeValue = 0.0f;
			GameGlobals.hudDisplay.showLoadingScreen = true;
			GameGlobals.hudDisplay.loadingScreenID = HudDisplay.LoadingScreenTyp.MainMenu;
			GameGlobals.hudDisplay.loadingScreenFadeValue = fadeValue;
			GameGlobals.mainGameState = GameGlobals.MainGameState.EXIT_MAIN;
		}
		else
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.EXIT_MAIN)
		{
			if(fadeMode == 0.0f)
			{
				// The screen fades in at 0.5 per second, so it takes two seconds, while master
				// volume drops as 1 - fadeValue. After a one-second hold the main menu scene
				// loads.
				fadeValue += Time.deltaTime * 0.5f;
				if(fadeValue >= 1.0f)
				{
					fadeValue = 1.0f;
					fadeTimer = 1.0f;
					fadeMode = 1.0f;
				}
				
				MasterAudio.masterAudioController.masterVolume = 1.0f - fadeValue;
			}
			else
			if(fadeMode == 1.0f)
			{
				fadeTimer -= Time.deltaTime;
				if(fadeTimer <= 0.0f)
				{
					SceneManager.LoadScene (GameGlobals.LevelMainMenu, LoadSceneMode.Single);
				}
			}
			
			GameGlobals.hudDisplay.loadingScreenFadeValue = fadeValue;
		}
		
		// Runs after every branch, including frames on which a scene load has just been requested.
		debugHealth = GameGlobals.health;
		debugGameState = GameGlobals.mainGameState;
		debugChapterIndex = GameGlobals.chapterIndex;
		debugDurst = GameGlobals.durst;
	}
}
