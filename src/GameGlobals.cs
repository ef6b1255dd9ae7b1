// The game's global state: scene names, save table sizes, scene references, saved state and player flags.
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static class GameGlobals
{
	// Scenes
	public const string LevelMainMenu = "LevelMainMenu";
	public const string LevelStoryIntro = "LevelStoryIntro";
	public const string LevelMainScene = "LevelMainScene";
	public const string LevelOuttro = "LevelOuttro";

	// Sizes of the saved tables
	public const int MAX_ROOM_LIGHT_STATUS_TO_SAVE = 128;	// room ids 0..127
	public const int MAX_ELECTRICAL_LIGHTS_TO_SAVE = 64;	// ObjectElectricalLight registers up to index 63
	public const int MAX_CANDLES_TO_SAVE = 64;				// ObjectCandleHolder registers up to index 63
	public const int MAX_WINDOWS_TO_SAVE = 64;
	public const int MAX_DOORS_TO_SAVE = 64;
	public const int MAX_KEYS_TO_SAVE = 64;				// ObjectKey: key ids 0..63
	public const int MAX_ITEMS_TO_SAVE = 128;				// InventoryController lists up to 128 items
	public const int MAX_FURNITURE_XCHANGE_GROUPS = 64;

	public enum MainGameState
	{
		INIT,
		FADE_IN,
		MAIN,
		PAUSE,
		LEVEL_DONE_INIT,
		LEVEL_DONE,
		LEVEL_DONE_FADEOUT,
		FAKE_LEVEL_ENDE_DONE,
		FAKE_LEVEL_ENDE_SCARE,
		FAKE_LEVEL_ENDE_FADEOUT,
		EXIT_INIT,
		EXIT_MAIN
	}

	public enum PlayerMode
	{
		NONE,
		LAUFEN,
		FREEFLIGHT
	}

	// Game state
	public static MainGameState mainGameState = MainGameState.INIT;
	public static PlayerMode playerMode = PlayerMode.NONE;
	public static int chapterIndex = -1;

	// Scene references
	public static GameObject main;
	public static MainGame mainGame;
	public static GameObject mainCamera;
	public static Transform mainCameraTransform;
	public static GameObject player;
	public static Transform playerRefPosLeft;
	public static Transform playerRefPosRight;
	public static Transform playerRefPosFront;
	public static Transform playerRefPosBack;
	public static Transform playerRefPosBackLeft;
	public static Transform playerRefPosBackRight;
	public static Transform playerRefPosFrontLeft;
	public static Transform playerRefPosFrontRight;
	public static CharacterController playerCharacterController;
	public static CharacterMotor playerCharacterMotor;
	public static WhereIsObjectToPlayer whereIsObjectToPlayer;
	public static Footsteps footsteps;
	public static ScareDetection scareDetection;
	public static GameObject uiRoot;
	public static GameObject uiRootPause;
	public static HudDisplay hudDisplay;
	public static IngameMenu ingameMenu;
	public static InventoryController inventoryController;
	public static RoomInfo roomInfo;
	public static ChapterController chapterController;
	public static ChapterDefines chapterDefines;
	public static WeatherController weatherController;
	public static ReflectionProbeController reflectionProbeController;
	public static UpdateReflectionProbes updateReflectionProbes;
	public static LODManager lodManager;
	public static GameObject sceneObjectsDeactivateOnPause;
	public static GameObject flashlight;
	public static GameObject atari2600;
	public static GameObject c64;
	public static GameObject microwave;
	public static ObjectHerd objectHerd;
	public static CameraTargeting cameraTargeting;
	public static CameraFreeflight cameraFreeflight;
	public static CameraInside cameraInside;
	public static HighlightingEffect highlightingEffect;
	public static LensDirtiness lensDirtiness;
	public static MotionBlur motionBlur;
	public static CameraFilterPack_Distortion_Dissipation postFxDistortionDissipation;
	public static CameraFilterPack_Film_Grain postFxFilmGrain;
	public static CameraFilterPack_TV_ARCADE postFxTVArcade;
	public static CameraFilterPack_Real_VHS postFxRealVHS;
	public static GameObject vocalDrinking;

	public static ObjectCandleHolder[] candlesInScene = new ObjectCandleHolder[MAX_CANDLES_TO_SAVE];
	public static int numCandlesInScene;
	public static ObjectElectricalLight[] electricLightsInScene = new ObjectElectricalLight[MAX_ELECTRICAL_LIGHTS_TO_SAVE];
	public static int numElectricLightsInScene;
	public static ObjectWindow[] windowsInScene = new ObjectWindow[MAX_WINDOWS_TO_SAVE];
	public static int numWindowsInScene;

	// Game time
	public static int gameTimeHours;
	public static int gameTimeMinutes;
	public static float gameTimeSeconds;
	public static float gameTimeSpeed;

	// Player
	public static float health = 1.0f;
	public static float durst = 1.0f;
	public static float playerPressureValue;
	public static bool playerUnderPressure;
	public static bool playerDisabled;
	public static bool playerCantMove;
	public static bool playerMouseLookDisabled;
	public static bool playerWalking;
	public static bool playerRunning;
	public static bool playerJumping;
	public static bool playerTalking;
	public static Vector3 savedPlayerPosition;
	public static Vector3 savedPlayerRotation;
	public static float globalBrightness = 0.5f;

	// Flags
	public static bool disablePause;
	public static bool disableFlashlight;
	public static bool disableShockEffects;
	public static bool inventoryDisabled;
	public static bool firstTimeInventoryHintDone;
	public static bool flashlightActive;
	public static bool flashlightDistortion;
	public static bool atariGameIsPlaying;
	public static bool atariNightfallRunning;
	public static bool achievementC64Set;
	public static bool achievementLoudnessSet;

	// Saved state
	public static bool electricalLightEnabled = true;
	public static bool flashlightCollected;
	public static int batteries;
	public static float batteryPower = 1.25f;
	public static int matches;
	public static int keysCollected;
	public static int candles;
	public static int currentSelectedInventoryItem = -1;
	public static bool[] roomsLightStatus = new bool[MAX_ROOM_LIGHT_STATUS_TO_SAVE];
	public static int[] electricLightStatus = new int[MAX_ELECTRICAL_LIGHTS_TO_SAVE];
	public static float[] electricalLightWindIntensity = new float[MAX_ELECTRICAL_LIGHTS_TO_SAVE];
	public static bool[] candleStatus = new bool[MAX_CANDLES_TO_SAVE];
	public static float[] kerzenBrenndauer = new float[MAX_CANDLES_TO_SAVE];
	public static int[] windowLeft1Status = new int[MAX_WINDOWS_TO_SAVE];
	public static int[] windowRight1Status = new int[MAX_WINDOWS_TO_SAVE];
	public static int[] windowLeft2Status = new int[MAX_WINDOWS_TO_SAVE];
	public static int[] windowRight2Status = new int[MAX_WINDOWS_TO_SAVE];
	public static bool[] itemCollected = new bool[MAX_ITEMS_TO_SAVE];
	public static bool[] itemInInventory = new bool[MAX_ITEMS_TO_SAVE];
	public static bool[] collectedKeyList = new bool[MAX_KEYS_TO_SAVE];
	public static bool[] doorIsLockedStatus = new bool[MAX_DOORS_TO_SAVE];
	public static bool[] furnitureGroup1Active = new bool[MAX_FURNITURE_XCHANGE_GROUPS];
	public static int atari2600Cardridge;
	public static bool atari2600Active;
	public static int c64Diskette;
	public static bool c64Active;
	public static int tape;
	public static bool tapedeckActive;
	public static bool kaminfeuerActive;
	public static bool toiletteObenOffen;
	public static bool toiletteUntenOffen;
	public static bool radioActive;
	public static bool eroticScareDone;
	public static int currentActiveToyCubeGroup;
	public static int statusMikrowelle;
	public static bool statusDunstabzug;
	public static bool statusBackofen;
	public static bool statusHerdplatte1;
	public static bool statusHerdplatte2;
	public static bool statusHerdplatte3;
	public static bool statusHerdplatte4;
	public static int eggInMicrowave;
	public static int sensoPosition;
	public static int pizzaBackofenStatus;
	public static float pizzaBakingTime;
	public static int firedRockets;
	public static int anrufbeantworterStatus;
	public static int currentActiveKleiderpuppe;
	public static bool mirrorSpruchDone;
	public static int explodedEggs;
	public static int cansDrunken;
	public static bool disk1Played;
	public static bool disk2Played;
	public static bool disk3Played;
	public static bool disk4Played;
	public static bool disk5Played;
	public static bool disk6Played;
	public static bool disk7Played;
	public static bool disk8Played;
	public static bool disk9Played;
	public static bool disk10Played;
	public static bool disk11Played;
	public static bool disk12Played;
	public static bool disk13Played;
	public static bool disk14Played;
	public static int numCoffeemachineUsage;
	public static int numVibratorUsage;
	public static int numCradleUsage;
}
