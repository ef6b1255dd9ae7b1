/*
 * Reads Inspector settings for one chapter and applies them to the scene. Awake resets the chapter
 * state fields, writes electricity, shader brightness and weather options to globals, then visits
 * each child of the "ShockEffects" object. For each child it either copies the matching delays and
 * flags into that child's component or destroys the child's GameObject. Every frame, Update
 * re-sends the brightness to the shader when it has changed. It also runs the chapter music
 * rotation and counts down the rain and thunderstorm start and stop timers. Subclasses can extend
 * the flow through the virtual Awake, Start and Update and the protected references that Awake
 * fills in.
 */
using UnityEngine;

/// <summary>
/// Awake, Start and Update are virtual, so a subclass that overrides them must call the base
/// versions to keep effect setup, music rotation and weather timing running.
/// </summary>
public class ChapterDefines : MonoBehaviour 
{	
	[Header("Electricity")]
	public bool electricityEnabled	= true;

	[Header("General GI Brighness")]
	public float generalGIBrighness	= 1.00f;
	public GameObject[] notizToFind;

	[Header("Chapter Starting Time")]
	public int startTimeHours;
	public int startTimeMinutes;

	[Header("Weather Config")]
	public bool startRainAtStart;
	public bool startThunderstormAtStart;
	/// <summary>
	/// Copied into weatherController.thunderstormIntensity in Awake. Set it whether the storm
	/// starts at once or after a delay.
	/// </summary>
	public WeatherController.ThunderstormType thunderstormType;
	/// <summary>
	/// These four flags are read every frame by chapterWeatherController. A start flag only matters
	/// while its mode field is 0, and a stop flag only matters while its mode field is 1.
	/// </summary>
	public bool startRainWithDelay;
	public bool stopRainWithDelay;
	public bool startThunderstormWithDelay;
	public bool stopThunderstormWithDelay;
	
	/// <summary>
	/// The start delays get an extra Random.Range(60f, 120f) seconds in Awake. With the default 60,
	/// rain starts somewhere between 120 and 180 seconds after the timer begins counting. The end
	/// delays are not randomized, and each one only counts down once its weather has started.
	/// </summary>
	public float rainStartDelay		= 60;
	public float rainEndDelay 		= 60;
	public float thunderstormStartDelay	= 60;
	public float thunderstormEndDelay	= 60;

	[Header(" ")]
	[Header("House Prison State")]
	public bool prisonStateBackdoorLocked;
	public bool prisonStateWindowsLocked;
	public bool prisonStateLockInThisChapter;
	
	/// <summary>
	/// Passed to ShockPrisonedInHouse as minDelay and maxDelay.
	/// </summary>
	public float minDelayToLockWindowsAfterClose	= 30;
	public float maxDelayToLockWindowsAfterClose	= 60;
	
	[Header(" ")]
	[Header("Atmo Sound Effects")]
	public bool soundCarPassbyEnabled	= true;
	public float soundCarPassbyMinTime	= 15;
	public float soundCarPassbyMaxTime	= 60;
	/// <summary>
	/// Church bells have no timing fields here; this flag only decides whether the object survives
	/// Awake.
	/// </summary>
	public bool soundChurchbellsEnabled	= true;
	public bool soundGrassMoveEnabled	= true;
	public float soundGrassMoveMinTime	= 15;
	public float soundGrassMoveMaxTime	= 60;
	public bool soundGrillenEnabled	= true;
	public bool soundOwlEnabled	= true;
	public float soundOwlMinTime	= 15;
	public float soundOwlMaxTime	= 60;
		
	[Header(" ")]
	[Header("Shock Sound Effects")]
	public bool effectChildCryInsideEnabled;
	public bool effectChildCryOutsideEnabled;
	public float childCryMinTime		= 15;
	public float childCryMaxTime		= 15;

	[Header(" ")]
	public bool effectFootstepFollowerEnabled	= true;
	public float footstepFollowerMinTime		= 60;
	public float footstepFollowerMaxTime		= 180;
	
	[Header(" ")]
	public bool effectRumbleInTheHouseEnabled		= false;
	public bool rumbleInTheHouseRumble1Allowed		= true;
	public bool rumbleInTheHouseRumble2Allowed		= true;
	public bool rumbleInTheHouseCreaksAllowed		= true;
	public bool rumbleInTheHouseRattleAllowed		= true;
	public bool rumbleInTheHouseSqueakAllowed		= true;
	public bool rumbleInTheHouseTockAllowed		= true;
	public bool rumbleInTheHouseWinchAllowed		= true;
	public float rumbleMinTime		= 60;
	public float rumbleMaxTime		= 180;
	
	[Header(" ")]
	public bool effectWasserhahnTropftEnabled		= false;
	public float wasserhahnMinTime		= 60;
	public float wasserhahnMaxTime		= 180;
	
	[Header(" ")]
	public bool effectPhoneRingEnabled		= false;
	public float phoneRingMinDelay		= 60;
	public float phoneRingMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectDoorbellEnabled		= false;
	/// <summary>
	/// Copied into ShockDoorbell.isEvent, but only when effectDoorbellEnabled is true.
	/// </summary>
	public bool doorbellEventEnabled		= false;
	public float doorbellMinDelay		= 60;
	public float doorbellMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectPianoEnabled		= false;
	/// <summary>
	/// Copied into pianoHardScareEnabled only when the piano effect is kept.
	/// </summary>
	public bool effectPianoHardEnabled		= true;
	public float pianoMinDelay		= 60;
	public float pianoMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectPsstEnabled		= false;
	public float psstMinDelay		= 60;
	public float psstMaxDelay		= 300;
	
	[Header(" ")]
	[Header("Shock Effects")]
	public bool effectFurnitureXChangeEnabled		= false;
	public float furnitureXChangeMinDelay		= 30;
	public float furnitureXChangeMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectBuestenRiseEnabled		= false;
	public bool effectBuestenMoveEnabled		= false;
	public bool effectBuestenAugenEnabled		= false;
	
	[Header(" ")]
	public bool shockSmallDogEnabled		= true;
	/// <summary>
	/// Copied into ShockSmallDog.killEnabled together with the delays, but only if
	/// shockSmallDogEnabled is true; otherwise the dog object is destroyed.
	/// </summary>
	public bool shockSmallDogKillEnabled		= true;
	public float shockSmallDogMinTime		= 30;
	public float shockSmallDogMaxTime		= 180;

	[Header(" ")]
	public bool effectSensoStufe1Enabled		= false;
	public bool effectSensoStufe2Enabled		= false;
	public bool effectSensoMoveInHouseEnabled	= false;
	public float sensoMinDelay		= 30;
	public float sensoMaxDelay		= 90;
	
	[Header(" ")]
	public bool effectToyTrainEnabled				= false;
	public float toyTrainMinDelay		= 30;
	public float toyTrainMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectChickenEnabled		= false;
	public float chickenMinDelay			= 30;
	public float chickenMaxDelay			= 180;
	
	[Header(" ")]
	public bool effectDoorsEnabled				= false;
	public float doorsMinDelay 	= 30;
	public float doorsMaxDelay 	= 180;
	
	[Header(" ")]
	public bool effectDreiradEnabled 			= true;
	public float dreiradMinDelay	= 30;
	public float dreiradMaxDelay	= 180;
	
	[Header(" ")]
	public bool effectEiswagenEnabled			= false;
	public float eiswagenMinDelay		= 30;
	public float eiswagenMaxDelay		= 30;
	
	[Header(" ")]
	public bool effectHamsterDisappearEnabled		= false;
	public bool effectHamsterKillEnabled			= false;
	public float hamsterDisappearMinDelay		= 30;
	public float hamsterDisappearMaxDelay		= 180;
	public float hamsterKillMinDelay		= 30;
	public float hamsterKillMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectMorsezeichenEnabled		= false;
	public float morsezeichenMinDelay		= 30;
	public float morsezeichenMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectNewtonCradleEnabled		= false;
	public float newtonCradleMinDelay		= 30;
	public float newtonCradleMaxDelay		= 180;
		
	[Header(" ")]
	public bool effectSchaukelstuhlEnabled		= false;
	public float schaukelstuhlMinDelay		= 30;
	public float schaukelstuhlMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectToyCubesEnabled		= false;
	/// <summary>
	/// Passed inverted: true here sets ShockToyCubes.switchOnly to false.
	/// </summary>
	public bool toyCubesWordsEnabled		= false;
	public float toyCubesMinDelay				= 30;
	public float toyCubesMaxDelay				= 180;
	
	[Header(" ")]
	public bool effectWindowSlamEnabled		= false;
	public float windowSlamMinDelay		= 30;
	public float windowSlamMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectLeichensaeckeEnabled		= false;
	public float leichensaeckeMinDelay		= 30;
	public float leichensaeckeMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectSchuhspurEnabled		= false;
	public float schuhspurMinDelay		= 30;
	public float schuhspurMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectKleiderpuppe					= false;
	public bool kleiderpuppeTurnToPlayer			= false;
	public float kleiderpuppeMinDelay		= 60;
	public float kleiderpuppeMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectBuecherstapel					= false;
	public bool buecherstapelExplodeEnabled		= true;
	public float buecherstapelMinDelay		= 60;
	public float buecherstapelMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectMoebelStapelEnabled		= false;
	public float moebelStapelMinDelay		= 60;
	public float moebelStapelMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectNachbarEnabled		= false;
	public float nachbarMinDelay		= 60;
	public float nachbarMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectAnrufbeantworterEhemannEnabled		= false;
	public float anrufbeantworterMinDelay		= 60;
	public float anrufbeantworterMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectTelefonPolizeiEnabled	= false;
	public bool effectTelefonKabelRepaired	= false;
	public float telefonMinDelay			= 60;
	public float telefonMaxDelay			= 180;
	
	[Header(" ")]
	public bool effectCrittersEnabled						= false;
	public float crittersMinDelay		= 30;
	public float crittersMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectShadowsEnabled		= false;
	
	[Header(" ")]
	public bool effectGirlInDoorEnabled		= false;
	
	[Header(" ")]
	[Header("CLOWN APPEARANCE ")]
	public bool effectSpiegelSchlafzimmerEnabled	= false;
	public bool spiegelSchlafzimmerClownEnabled		= false;
	public float spiegelSchlafzimmerMinDelay		= 30;
	public float spiegelSchlafzimmerMaxDelay		= 180;
	
	[Header(" ")]
	public bool effectClownInMirrorEnabled	= false;
	public float clownInMirrorMinDelay		= 30;
	public float clownInMirrorMaxDelay		= 30;
	
	[Header(" ")]
	public bool effectClownEnabled						= false;
	/// <summary>
	/// Copied into ShockClown.clownDigging and clownWalk only when effectClownEnabled is true.
	/// </summary>
	public bool clownDigging							= false;
	public bool clownWalking							= false;
	public float clownMinDelay							= 30;
	public float clownMaxDelay							= 180;

	[Header(" ")]
	public bool effectClownHornEnabled					= false;
	public float clownHornMinDelay						= 60;
	public float clownHornMaxDelay						= 300;

	[Header(" ")]
	public bool effectLuftballonsEnabled					= false;
	public float luftballonsMinDelay					= 30;
	public float luftballonsMaxDelay					= 180;

	[Header(" ")]
	[Header("Shock Effects that only appear once in the game")]
	public bool effectEroticScare			= false;
	public float eroticScareMinDelay		= 30;
	public float eroticScareMaxDelay		= 180;
	
	[Header("Doll Baby")]
	public bool dollBabyEnabled				= false;
	/// <summary>
	/// Each doll level is copied into the doll's dollLevel together with its delays, but only if
	/// that doll is enabled.
	/// </summary>
	public ShockDollBaby.DollLevel dollBabyLevel;
	public float dollBabyMinDelay			= 30;
	public float dollBabyMaxDelay			= 180;
	
	[Header("Doll Boy")]
	public bool dollBoyEnabled				= false;
	public ShockDollBoy.DollLevel dollBoyLevel;
	public float dollBoyMinDelay			= 30;
	public float dollBoyMaxDelay			= 180;

	[Header("Doll Demonic")]
	public bool dollDemonicEnabled				= false;
	public ShockDollDemonic.DollLevel dollDemonicLevel;
	public float dollDemonicMinDelay			= 30;
	public float dollDemonicMaxDelay			= 180;
	
	[Header("Doll Halloween")]
	public bool dollHalloweenEnabled		= false;
	public ShockDollHalloween.DollLevel dollHalloweenLevel;
	public float dollHalloweenMinDelay		= 30;
	public float dollHalloweenMaxDelay		= 180;
	
	[Header("Dool Jack in the box")]
	public bool dollJackInTheBoxEnabled		= false;
	/// <summary>
	/// Jack-in-the-box has no delays here; only these two flags are passed, and only when the doll
	/// is enabled.
	/// </summary>
	public bool jackFirstAppearance			= false;
	public bool jackWcEnabled				= false;
	
	[Header("Doll Laughing")]
	public bool dollLaughingEnabled			= false;
	public ShockDollLaughing.DollLevel dollLaughingLevel;
	public float dollLaughingMinDelay		= 30;
	public float dollLaughingMaxDelay		= 180;

	[Header("Doll Monkey")]
	public bool dollMonkeyEnabled			= false;
	public ShockDollMonkey.DollLevel dollMonkeyLevel;
	public float dollMonkeyMinDelay			= 30;
	public float dollMonkeyMaxDelay			= 180;

	[Header("Dolls Exteme (all dolls)")]
	public bool effectDollsExtremeEnabled	= false;
	public float dollsExtremeMinDelay		= 30;
	public float dollsExtremeMaxDelay		= 180;

	[Header(" ")]
	[Header("Chapter Music Track List")]
	public MusicManager.SoundTrackName[] chapterTrackList;

	[Header("Chapter Vars")]
	public int chapterMode;
	public bool chapterEndEnabled;
	/// <summary>
	/// Forced to false in Awake, so no music rotation happens until other code sets it to true.
	/// </summary>
	public bool chapterMusicControllerEnabled;

	/// <summary>
	/// Weather state used by chapterWeatherController: 0 means waiting to start, 1 means running
	/// and possibly waiting to stop, -1 means stopped. No branch handles -1, so that state never
	/// changes again.
	/// </summary>
	public int chapterRainMode;
	public int chapterThunderstormMode;
	public bool createLevelEndNotizNow;
	
	/// <summary>
	/// Starts at -1 so that the first increment in chapterMusicController selects index 0.
	/// </summary>
	public int currentTrack;
	/// <summary>
	/// Seconds left in the current track. It is set from the track length when a track starts and
	/// reduced by Time.deltaTime on each frame while music reports as playing.
	/// </summary>
	public float currentTrackTimeRemaining;

	/// <summary>
	/// Starts at -1 so that the first Update re-sends any non-negative brightness, such as the
	/// default 1.
	/// </summary>
	private float lastGeneralGIBrighness = -1;

	// Scripts
	protected ShockPrisonedInHouse shockPrisonedInHouse;

	protected ShockSchuhspur shockSchuhspur;
	protected ShockMoebelStapel shockMoebelStapel;
	protected ShockHamster shockHamster;
	protected ShockSmallDog shockSmallDog;
	protected ShockTelefonPolizei shockTelefonPolizei;
	protected ShockAnrufbeantworter shockAnrufbeantworter;

	protected ShockEiswagen shockEiswagen;
	protected ShockDreirad shockDreirad;
	protected ShockMorsezeichen shockMorsezeichen;
	protected ShockNachbar shockNachbar;
	protected ShockChicken shockChicken;

	protected ShockCritters shockCritters;
	protected ShockToyTrain shockToyTrain;
	protected ShockLeichensaecke shockLeichensaecke;
	protected ShockNewtonCradle shockNewtonCradle;
	protected ShockBuecherstapel shockBuecherstapel;
	protected ShockLuftballons shockLuftballons;
	
	protected ShockDollsExtreme shockDollsExtreme;
	
	/// <summary>
	/// Must run before Update relies on the reset state fields and the randomized delays. Each
	/// configure-or-destroy block depends on the scene hierarchy having a child with the exact name
	/// used.
	/// </summary>
	public virtual void Awake ()  
	{
		// Chapter Defines **********************
		chapterMode				= 0;
		chapterEndEnabled		= false;
		chapterRainMode			= 0;
		chapterThunderstormMode	= 0;
		chapterMusicControllerEnabled	= false;

		currentTrack 			= -1;
		createLevelEndNotizNow	= false;
		
		// GameObject.Find only returns active objects. If no active "ShockEffects" exists it
		// returns null, and accessing .gameObject then throws, which stops the rest of Awake.
		GameObject shockEffects = GameObject.Find ("ShockEffects").gameObject;
		// ***************************************************************************
		// GENERAL CONFIG
		// ***************************************************************************
		GameGlobals.electricalLightEnabled		= electricityEnabled;
		// Initial push of the brightness. Update pushes it again on its first frame because
		// lastGeneralGIBrighness is still -1.
		Shader.SetGlobalFloat("_GeneralGIBrighness",generalGIBrighness);
		
		// **************************
		// Weather
		// **************************
		GameGlobals.weatherController.thunderstormIntensity			= thunderstormType;
		// These two flags tell the weather controller to begin rain or storm at full strength
		// instead of ramping up.
		GameGlobals.weatherController.startRainDirectAtMax			= startRainAtStart;
		GameGlobals.weatherController.startThunderstormDirectAtMax	= startThunderstormAtStart;
		
		// Adds 60 to 120 random seconds. For example, a base of 60 plus a roll of 90 gives a
		// 150-second wait before a delayed start.
		rainStartDelay			+= Random.Range(60f, 120f);
		thunderstormStartDelay	+= Random.Range(60f, 120f);
		
		// Setting mode 1 here skips the delayed-start branch entirely. If the matching stop flag
		// is set, the stop countdown then begins on the first frame.
		if(startRainAtStart == true)			chapterRainMode = 1;
		if(startThunderstormAtStart == true)	chapterThunderstormMode = 1;

		// ***************************************************************************
		// PRISONED IN HOUSE
		// ***************************************************************************
		shockPrisonedInHouse = shockEffects.transform.Find("EffectPrisonedInHouse").GetComponent<ShockPrisonedInHouse>();
		shockPrisonedInHouse.lockInThisChapter		= prisonStateLockInThisChapter;
		shockPrisonedInHouse.windowsLocked			= prisonStateWindowsLocked;
		shockPrisonedInHouse.backdoorLocked			= prisonStateBackdoorLocked;
		shockPrisonedInHouse.minDelay	= minDelayToLockWindowsAfterClose;
		shockPrisonedInHouse.maxDelay	= maxDelayToLockWindowsAfterClose;
		
		// ***************************************************************************
		// OUTSIDE
		// ***************************************************************************
		
		// **************************
		// Car Passby
		// **************************
		SoundCarPassby soundCarPassby = shockEffects.transform.Find("SoundCarPassby").GetComponent<SoundCarPassby>();
		if(soundCarPassbyEnabled == true)
		{
			soundCarPassby.minDelay = soundCarPassbyMinTime;
			soundCarPassby.maxDelay = soundCarPassbyMaxTime;
		}
		else Destroy(soundCarPassby.gameObject);
		
		// **************************
		// Church Bells
		// **************************
		SoundChurchbells soundChurchBells = shockEffects.transform.Find("SoundChurchBells").GetComponent<SoundChurchbells>();
		if(soundChurchbellsEnabled == true)
		{
		}
		else Destroy(soundChurchBells.gameObject);
				
		// **************************
		// Grass Move
		// **************************
		SoundGrassMove soundGrassMove = shockEffects.transform.Find("SoundGrassMove").GetComponent<SoundGrassMove>();
		if(soundGrassMoveEnabled == true)
		{
			soundGrassMove.minDelay = soundGrassMoveMinTime;
			soundGrassMove.maxDelay = soundGrassMoveMaxTime;
		}
		else Destroy(soundGrassMove.gameObject);
		
		// **************************
		// Grillen
		// **************************
		SoundGrillen soundGrillen = shockEffects.transform.Find("SoundGrillen").GetComponent<SoundGrillen>();
		if(soundGrillenEnabled == true)
		{
		}
		else Destroy(soundGrillen.gameObject);
		
		// **************************
		// Owl / Schuhu
		// **************************
		SoundOwl soundOwl = shockEffects.transform.Find("SoundOwl").GetComponent<SoundOwl>();
		if(soundOwlEnabled == true)
		{
			soundOwl.minDelay = soundOwlMinTime;
			soundOwl.maxDelay = soundOwlMaxTime;
		}
		else Destroy(soundOwl.gameObject);
		
		// **************************
		// Child Cry
		// **************************
		ShockChildCry shockChildCry = shockEffects.transform.Find("EffectChildCry").GetComponent<ShockChildCry>();
		// Either location flag keeps the object; it is destroyed only when both are false.
		if(effectChildCryInsideEnabled == true || effectChildCryOutsideEnabled == true)
		{
			shockChildCry.minDelay = childCryMinTime;
			shockChildCry.maxDelay = childCryMaxTime;
			shockChildCry.insideEnabled = effectChildCryInsideEnabled;
			shockChildCry.outsideEnabled = effectChildCryOutsideEnabled;
		}
		else Destroy(shockChildCry.gameObject);

		// **************************
		// Footstep Follower
		// **************************
		ShockFootstepFollower shockFootstepFollower = shockEffects.transform.Find("EffectFootstepFollower").GetComponent<ShockFootstepFollower>();
		if(effectFootstepFollowerEnabled == true)
		{
			shockFootstepFollower.minDelay = footstepFollowerMinTime;
			shockFootstepFollower.maxDelay = footstepFollowerMaxTime;
		}
		else Destroy(shockFootstepFollower.gameObject);
		
		// **************************
		// Rumble In The House
		// **************************
		RandomSoundRumbleInTheHouse shockRumbleInTheHouse = shockEffects.transform.Find("EffectRumbleInTheHouse").GetComponent<RandomSoundRumbleInTheHouse>();
		if(effectRumbleInTheHouseEnabled == true)
		{
			// The mapping is not one-to-one by name: Rumble1Allowed goes to rumbleInTheHouse and
			// Rumble2Allowed goes to randomRumble.
			shockRumbleInTheHouse.rumbleInTheHouse			= rumbleInTheHouseRumble1Allowed;
			shockRumbleInTheHouse.randomCreaks				= rumbleInTheHouseCreaksAllowed;
			shockRumbleInTheHouse.randomRattle				= rumbleInTheHouseRattleAllowed;
			shockRumbleInTheHouse.randomRumble				= rumbleInTheHouseRumble2Allowed;
			shockRumbleInTheHouse.randomSqueak				= rumbleInTheHouseSqueakAllowed;
			shockRumbleInTheHouse.randomTock				= rumbleInTheHouseTockAllowed;
			shockRumbleInTheHouse.randomWinch				= rumbleInTheHouseWinchAllowed;
			shockRumbleInTheHouse.minDelay					= rumbleMinTime;
			shockRumbleInTheHouse.maxDelay					= rumbleMaxTime;
		}
		else Destroy(shockRumbleInTheHouse.gameObject);
		
		// **************************
		// Wasserhahn Tropft
		// **************************
		ShockWasserhahnTropfen shockWasserhahnTropfen = shockEffects.transform.Find("EffectWasserhahnTropft").GetComponent<ShockWasserhahnTropfen>();
		if(effectWasserhahnTropftEnabled == true)
		{
			shockWasserhahnTropfen.minDelay = wasserhahnMinTime;
			shockWasserhahnTropfen.maxDelay = wasserhahnMaxTime;
		}
		else Destroy(shockWasserhahnTropfen.gameObject);
				
		// **************************
		// Phone Ring
		// **************************
		ShockPhoneRing shockPhoneRing = shockEffects.transform.Find("EffectPhoneRing").GetComponent<ShockPhoneRing>();
		if(effectPhoneRingEnabled == true)
		{
			shockPhoneRing.minDelay = phoneRingMinDelay;
			shockPhoneRing.maxDelay = phoneRingMaxDelay;
		}
		else Destroy(shockPhoneRing.gameObject);

		// **************************
		// Doorbell
		// **************************
		ShockDoorbell shockDoorbell = shockEffects.transform.Find("EffectDoorbell").GetComponent<ShockDoorbell>();
		if(effectDoorbellEnabled == true)
		{
			// isEvent is set only when the doorbell is kept, so the doorbellEventEnabled value has
			// no effect when effectDoorbellEnabled is false.
			shockDoorbell.isEvent	= doorbellEventEnabled;
			shockDoorbell.minDelay	= doorbellMinDelay;
			shockDoorbell.maxDelay	= doorbellMaxDelay;
		}
		else Destroy(shockDoorbell.gameObject);

		// **************************
		// Piano
		// **************************
		ShockPianoDing shockPiano = shockEffects.transform.Find("EffectPianoDing").GetComponent<ShockPianoDing>();
		if(effectPianoEnabled == true)
		{
			shockPiano.pianoHardScareEnabled	= effectPianoHardEnabled;
			shockPiano.minDelay					= pianoMinDelay;
			shockPiano.maxDelay					= pianoMaxDelay;
		}
		else Destroy(shockPiano.gameObject);

		// **************************
		// Psst
		// **************************
		ShockPsst shockPsst = shockEffects.transform.Find("EffectPsst").GetComponent<ShockPsst>();
		if(effectPsstEnabled == true)
		{
			shockPsst.minDelay = psstMinDelay;
			shockPsst.maxDelay = psstMaxDelay;
		}
		else Destroy(shockPsst.gameObject);

		
		// ***************************************************************************
		// SHOCK EFFEKTE
		// ***************************************************************************
		
		// **************************
		// Furniture X Change
		// **************************
		ShockFurnitureXChange shockFurnitureXChange = shockEffects.transform.Find("EffectFurnitureXChange").GetComponent<ShockFurnitureXChange>();
		// isEnabled is written before the check, so a disabled furniture effect stays in the scene
		// with isEnabled false and its delays at whatever the component holds.
		shockFurnitureXChange.isEnabled = effectFurnitureXChangeEnabled;
		if(effectFurnitureXChangeEnabled == true)
		{
			shockFurnitureXChange.minDelay	= furnitureXChangeMinDelay;
			shockFurnitureXChange.maxDelay	= furnitureXChangeMaxDelay;
		}
		
		// **************************
		// Buesten
		// **************************
		ShockBuesten shockBuesten = shockEffects.transform.Find("EffectBuesten").GetComponent<ShockBuesten>();
		// No enable check: the bust object is always kept and receives all three flags.
		shockBuesten.riseEnabled	= effectBuestenRiseEnabled;
		shockBuesten.moveEnabled	= effectBuestenMoveEnabled;
		shockBuesten.augenEnabled	= effectBuestenAugenEnabled;

		// **************************
		// SmallDog
		// **************************
		shockSmallDog = shockEffects.transform.Find("EffectSmallDog").GetComponent<ShockSmallDog>();
		if(shockSmallDogEnabled == true)
		{
			shockSmallDog.killEnabled	= shockSmallDogKillEnabled;
			shockSmallDog.minDelay		= shockSmallDogMinTime;
			shockSmallDog.maxDelay		= shockSmallDogMaxTime;
		}
		else Destroy(shockSmallDog.gameObject);
		
		// **************************
		// Spiegel Schlafzimmer
		// **************************
		ShockSpiegelSchlafzimmer shockSpiegelSchlafzimmer = shockEffects.transform.Find("EffectSpiegelSchlafzimmer").GetComponent<ShockSpiegelSchlafzimmer>();
		if(effectSpiegelSchlafzimmerEnabled == true)
		{
			shockSpiegelSchlafzimmer.clownEnabled	= spiegelSchlafzimmerClownEnabled;
			shockSpiegelSchlafzimmer.minDelay		= spiegelSchlafzimmerMinDelay;
			shockSpiegelSchlafzimmer.maxDelay		= spiegelSchlafzimmerMaxDelay;
		}
		else Destroy(shockSpiegelSchlafzimmer.gameObject);
		
		// **************************
		// Senso
		// **************************
		ShockSenso shockSenso = shockEffects.transform.Find("EffectSenso").GetComponent<ShockSenso>();
		// The senso effect is never destroyed here, even when all three of its flags are false.
		shockSenso.effectStufe1Enabled		= effectSensoStufe1Enabled;
		shockSenso.effectStufe2Enabled		= effectSensoStufe2Enabled;
		shockSenso.moveInHouseEnabled		= effectSensoMoveInHouseEnabled;
		
		shockSenso.minDelay		= sensoMinDelay;
		shockSenso.maxDelay		= sensoMaxDelay;
		
		// **************************
		// ToyTrain
		// **************************
		shockToyTrain = shockEffects.transform.Find("EffectToyTrain").GetComponent<ShockToyTrain>();
		if(effectToyTrainEnabled == true)
		{
			shockToyTrain.minDelay = toyTrainMinDelay;
			shockToyTrain.maxDelay = toyTrainMaxDelay;
		}
		else Destroy(shockToyTrain.gameObject);
		
		// **************************
		// Chicken
		// **************************
		shockChicken = shockEffects.transform.Find("EffectChicken").GetComponent<ShockChicken>();
		// MonoBehaviour.enabled stops Unity from calling the component's Update-style methods
		// while false, but the object itself stays in the scene.
		shockChicken.enabled = effectChickenEnabled;
		shockChicken.minDelay 	= chickenMinDelay;
		shockChicken.maxDelay 	= chickenMaxDelay;

		// **************************
		// Doors
		// **************************
		ShockDoors shockDoors = shockEffects.transform.Find("EffectDoors").GetComponent<ShockDoors>();
		if(effectDoorsEnabled == true)
		{
			shockDoors.minDelay 	= doorsMinDelay;
			shockDoors.maxDelay 	= doorsMaxDelay;
		}					
		else Destroy(shockDoors.gameObject);
		
		// **************************
		// Dreirad
		// **************************
		shockDreirad = shockEffects.transform.Find("EffectDreirad").GetComponent<ShockDreirad>();
		if(effectDreiradEnabled == true)
		{
			shockDreirad.minDelay	= dreiradMinDelay;
			shockDreirad.maxDelay	= dreiradMaxDelay;
		}
		else Destroy(shockDreirad.gameObject);
		
		// **************************
		// Eiswagen
		// **************************
		shockEiswagen = shockEffects.transform.Find("EffectEiswagen").GetComponent<ShockEiswagen>();
		if(effectEiswagenEnabled == true)
		{
			shockEiswagen.minDelay	= eiswagenMinDelay;
			shockEiswagen.maxDelay	= eiswagenMaxDelay;
		}
		else Destroy(shockEiswagen.gameObject);
		
		// **************************
		// Hamster
		// **************************
		shockHamster = shockEffects.transform.Find("EffectHamster").GetComponent<ShockHamster>();
		// The hamster object is never destroyed; both its enable flags and all four delays are
		// always copied.
		shockHamster.hamsterDisappearEnabled	= effectHamsterDisappearEnabled;
		shockHamster.hamsterKillEnabled			= effectHamsterKillEnabled;
		shockHamster.minDelayDisappear			= hamsterDisappearMinDelay;
		shockHamster.maxDelayDisappear			= hamsterDisappearMaxDelay;
		shockHamster.minDelayKill				= hamsterKillMinDelay;
		shockHamster.maxDelayKill				= hamsterKillMaxDelay;
		
		// **************************
		// Morsezeichen
		// **************************
		shockMorsezeichen = shockEffects.transform.Find("EffectMorsezeichen").GetComponent<ShockMorsezeichen>();
		if(effectMorsezeichenEnabled == true)
		{
			shockMorsezeichen.minDelay = morsezeichenMinDelay;
			shockMorsezeichen.maxDelay = morsezeichenMaxDelay;
		}
		else Destroy(shockMorsezeichen.gameObject);
		
		// **************************
		// Newton Cradle
		// **************************
		shockNewtonCradle = shockEffects.transform.Find("EffectNewtonCradle").GetComponent<ShockNewtonCradle>();
		if(effectNewtonCradleEnabled == true)
		{
			shockNewtonCradle.minDelay	= newtonCradleMinDelay;
			shockNewtonCradle.maxDelay	= newtonCradleMaxDelay;
		}
		else Destroy(shockNewtonCradle.gameObject);
		
		// **************************
		// Schaukelstuhl
		// **************************
		ShockSchaukelstuhl shockSchaukelstuhl = shockEffects.transform.Find("EffectSchaukelstuhl").GetComponent<ShockSchaukelstuhl>();
		if(effectSchaukelstuhlEnabled == true)
		{
			shockSchaukelstuhl.minDelay = schaukelstuhlMinDelay;
			shockSchaukelstuhl.maxDelay = schaukelstuhlMaxDelay;
		}
		else Destroy(shockSchaukelstuhl.gameObject);

		// **************************
		// Toy Cubes
		// **************************
		ShockToyCubes shockToyCubes = shockEffects.transform.Find("EffectToyCubes").GetComponent<ShockToyCubes>();
		if(effectToyCubesEnabled == true)
		{
			// The words setting is inverted here: words enabled means switchOnly is false.
			shockToyCubes.switchOnly	= !toyCubesWordsEnabled;
			shockToyCubes.minDelay		= toyCubesMinDelay;
			shockToyCubes.maxDelay		= toyCubesMaxDelay;
		}
		else Destroy(shockToyCubes.gameObject);

		// **************************
		// Window Slam
		// **************************
		ShockWindowSlam shockWindowSlam = shockEffects.transform.Find("EffectWindowSlam").GetComponent<ShockWindowSlam>();
		if(effectWindowSlamEnabled == true)
		{
			shockWindowSlam.minDelay = windowSlamMinDelay;
			shockWindowSlam.maxDelay = windowSlamMaxDelay;
		}
		else Destroy(shockWindowSlam.gameObject);
		
		// **************************
		// Erotic Scare
		// **************************
		ShockEroticScare shockEroticScare = shockEffects.transform.Find("EffectEroticScare").GetComponent<ShockEroticScare>();
		if(effectEroticScare == true)
		{
			// scareEnabled is only ever set to true here; the false case is handled by destroying
			// the object instead.
			shockEroticScare.scareEnabled	= true;
			shockEroticScare.minDelay		= eroticScareMinDelay;
			shockEroticScare.maxDelay		= eroticScareMaxDelay;
		}
		else Destroy(shockEroticScare.gameObject);

		// **************************
		// Leichensaecke
		// **************************
		shockLeichensaecke = shockEffects.transform.Find("EffectLeichensaecke").GetComponent<ShockLeichensaecke>();
		if(effectLeichensaeckeEnabled == true)
		{
			shockLeichensaecke.minDelay = leichensaeckeMinDelay;
			shockLeichensaecke.maxDelay = leichensaeckeMaxDelay;
		}
		else Destroy(shockLeichensaecke.gameObject);
		
		// **************************
		// Schuhspur
		// **************************
		shockSchuhspur = shockEffects.transform.Find("EffectSchuhspur").GetComponent<ShockSchuhspur>();
		if(effectSchuhspurEnabled == true)
		{
			shockSchuhspur.minDelay = schuhspurMinDelay;
			shockSchuhspur.maxDelay = schuhspurMaxDelay;
		}
		else Destroy(shockSchuhspur.gameObject);
		
		// **************************
		// Kleiderpuppe
		// **************************
		ShockKleiderpuppe shockKleiderpuppe = shockEffects.transform.Find("EffectKleiderpuppe").GetComponent<ShockKleiderpuppe>();
		// Always copied, whatever the flag value; the mannequin object is never removed.
		shockKleiderpuppe.kleiderpuppenEnabled	= effectKleiderpuppe;
		shockKleiderpuppe.turnToPlayer			= kleiderpuppeTurnToPlayer;
		shockKleiderpuppe.minDelay				= kleiderpuppeMinDelay;
		shockKleiderpuppe.maxDelay				= kleiderpuppeMaxDelay;

		// **************************
		// Buecherstapel
		// **************************
		shockBuecherstapel = shockEffects.transform.Find("EffectBuecherstapel").GetComponent<ShockBuecherstapel>();
		if(effectBuecherstapel == true)
		{
			// allowExplosion and the delays are copied only when the book stack is kept.
			shockBuecherstapel.allowExplosion		= buecherstapelExplodeEnabled;
			shockBuecherstapel.minDelay				= buecherstapelMinDelay;
			shockBuecherstapel.maxDelay				= buecherstapelMaxDelay;
		}
		else Destroy(shockBuecherstapel.gameObject);
		
		// **************************
		// Moebel Stapel
		// **************************
		shockMoebelStapel = shockEffects.transform.Find("EffectMoebelStapel").GetComponent<ShockMoebelStapel>();
		if(effectMoebelStapelEnabled == true)
		{
			shockMoebelStapel.minDelay = moebelStapelMinDelay;
			shockMoebelStapel.maxDelay = moebelStapelMaxDelay;
		}
		else Destroy(shockMoebelStapel.gameObject);
		
		// **************************
		// Nachbar auf der Leiter
		// **************************
		shockNachbar = shockEffects.transform.Find("EffectNachbar").GetComponent<ShockNachbar>();
		if(effectNachbarEnabled == true)
		{
			shockNachbar.minDelay = nachbarMinDelay;
			shockNachbar.maxDelay = nachbarMaxDelay;
		}
		else Destroy(shockNachbar.gameObject);
		
		// **************************
		// Anrufbeantworter
		// **************************
		shockAnrufbeantworter = shockEffects.transform.Find("EffectAnrufbeantworter").GetComponent<ShockAnrufbeantworter>();
		if(effectAnrufbeantworterEhemannEnabled == true)
		{
			shockAnrufbeantworter.minDelay = anrufbeantworterMinDelay;
			shockAnrufbeantworter.maxDelay = anrufbeantworterMaxDelay;
		}
		// This assignment sits outside the if, so the answering machine learns of a disabled
		// husband message instead of being destroyed.
		shockAnrufbeantworter.ehemannEnabled = effectAnrufbeantworterEhemannEnabled;
		
		// **************************
		// Telefon von der Polizei
		// **************************
		shockTelefonPolizei = shockEffects.transform.Find("EffectTelefonPolizei").GetComponent<ShockTelefonPolizei>();
		if(effectTelefonPolizeiEnabled == true)
		{
			shockTelefonPolizei.minDelay = telefonMinDelay;
			shockTelefonPolizei.maxDelay = telefonMaxDelay;
		}
		// Both flags are written unconditionally, so kabelRepaired reaches the police phone object
		// even when the police call is disabled.
		shockTelefonPolizei.polizeiEnabled = effectTelefonPolizeiEnabled;
		shockTelefonPolizei.kabelRepaired = effectTelefonKabelRepaired;

		// **************************
		// Critters
		// **************************
		shockCritters = shockEffects.transform.Find("EffectCritters").GetComponent<ShockCritters>();
		if(effectCrittersEnabled == true)
		{
			shockCritters.minDelay = crittersMinDelay;
			shockCritters.maxDelay = crittersMaxDelay;
		}
		else Destroy(shockCritters.gameObject);
		
		// **************************
		// Shadows
		// **************************
		ShockShadows shockShadows = shockEffects.transform.Find("EffectShadows").GetComponent<ShockShadows>();
		// Shadows only receive the flag; no delays are configured for them.
		shockShadows.isEnabled = effectShadowsEnabled;

		// **************************
		// Girl In Door
		// **************************
		GameObject EffectGirlInDoor = shockEffects.transform.Find("EffectGirlInDoor").gameObject;
		// EffectGirlInDoor is already a GameObject, so .gameObject returns the same object.
		if(!effectGirlInDoorEnabled) Destroy(EffectGirlInDoor.gameObject);
		
		// **************************
		// Clown In Back Of The Backyard
		// **************************
		ShockClown shockClown = shockEffects.transform.Find("EffectClown").GetComponent<ShockClown>();
		if(effectClownEnabled == true)
		{
			shockClown.clownDigging	= clownDigging;
			shockClown.clownWalk	= clownWalking;
			shockClown.minDelay	= clownMinDelay;
			shockClown.maxDelay	= clownMaxDelay;
		}
		else Destroy(shockClown.gameObject);
		
		// **************************
		// Clown In Mirror
		// **************************
		ShockClownInMirror shockClownInMirror = shockEffects.transform.Find("EffectClownInMirror").GetComponent<ShockClownInMirror>();
		if(effectClownInMirrorEnabled == true)
		{
			shockClownInMirror.minDelay	= clownInMirrorMinDelay;
			shockClownInMirror.maxDelay	= clownInMirrorMaxDelay;
		}
		else Destroy(shockClownInMirror.gameObject);
		
		// **************************
		// Clown Horn
		// **************************
		ShockClownHorn shockClownHorn = shockEffects.transform.Find("EffectClownHorn").GetComponent<ShockClownHorn>();
		if(effectClownHornEnabled == true)
		{
			shockClownHorn.minDelay	= clownHornMinDelay;
			shockClownHorn.maxDelay	= clownHornMaxDelay;
		}
		else Destroy(shockClownHorn.gameObject);

		// **************************
		// Luftballons
		// **************************
		shockLuftballons = shockEffects.transform.Find("EffectLuftballons").GetComponent<ShockLuftballons>();
		if(effectLuftballonsEnabled == true)
		{
			shockLuftballons.minDelay = luftballonsMinDelay;
			shockLuftballons.maxDelay = luftballonsMaxDelay;
		}
		else Destroy(shockLuftballons.gameObject);
		
		// **************************
		// Doll Baby
		// **************************
		ShockDollBaby shockDollBaby = shockEffects.transform.Find("DollBaby").GetComponent<ShockDollBaby>();
		// Each doll block copies dollLevel and the delays when its doll is enabled, or destroys
		// the doll's child when it is not.
		if(dollBabyEnabled == true)
		{
			shockDollBaby.dollLevel	= dollBabyLevel;
			shockDollBaby.minDelay	= dollBabyMinDelay;
			shockDollBaby.maxDelay	= dollBabyMaxDelay;
		}
		else Destroy(shockDollBaby.gameObject);

		// **************************
		// Doll Boy
		// **************************
		ShockDollBoy shockDollBoy = shockEffects.transform.Find("DollBoy").GetComponent<ShockDollBoy>();
		if(dollBoyEnabled == true)
		{
			shockDollBoy.dollLevel	= dollBoyLevel;
			shockDollBoy.minDelay	= dollBoyMinDelay;
			shockDollBoy.maxDelay	= dollBoyMaxDelay;
		}
		else Destroy(shockDollBoy.gameObject);

		// **************************
		// Doll Demonic
		// **************************
		ShockDollDemonic shockDollDemonic = shockEffects.transform.Find("DollDemonic").GetComponent<ShockDollDemonic>();
		if(dollDemonicEnabled == true)
		{
			shockDollDemonic.dollLevel	= dollDemonicLevel;
			shockDollDemonic.minDelay	= dollDemonicMinDelay;
			shockDollDemonic.maxDelay	= dollDemonicMaxDelay;
		}
		else Destroy(shockDollDemonic.gameObject);

		// **************************
		// Doll Halloween
		// **************************
		ShockDollHalloween shockDollHalloween = shockEffects.transform.Find("DollHalloween").GetComponent<ShockDollHalloween>();
		if(dollHalloweenEnabled == true)
		{
			shockDollHalloween.dollLevel= dollHalloweenLevel;
			shockDollHalloween.minDelay	= dollHalloweenMinDelay;
			shockDollHalloween.maxDelay	= dollHalloweenMaxDelay;
		}
		else Destroy(shockDollHalloween.gameObject);
				
		// **************************
		// Doll Jack In The Box
		// **************************
		ShockDollJackInTheBox shockDollJackInTheBox = shockEffects.transform.Find("DollJackInTheBox").GetComponent<ShockDollJackInTheBox>();
		// Jack-in-the-box only gets firstAppearance and wcEnabled; it has no delays to copy.
		if(dollJackInTheBoxEnabled == true)
		{
			shockDollJackInTheBox.firstAppearance	= jackFirstAppearance;
			shockDollJackInTheBox.wcEnabled			= jackWcEnabled;
		}
		else Destroy(shockDollJackInTheBox.gameObject);
				
		// **************************
		// Doll Laughing
		// **************************
		ShockDollLaughing shockDollLaughing = shockEffects.transform.Find("DollLaughing").GetComponent<ShockDollLaughing>();
		if(dollLaughingEnabled == true)
		{
			shockDollLaughing.dollLevel	= dollLaughingLevel;
			shockDollLaughing.minDelay	= dollLaughingMinDelay;
			shockDollLaughing.maxDelay	= dollLaughingMaxDelay;
		}
		else Destroy(shockDollLaughing.gameObject);
		
		// **************************
		// Doll Monkey
		// **************************
		ShockDollMonkey shockDollMonkey = shockEffects.transform.Find("DollMonkey").GetComponent<ShockDollMonkey>();
		if(dollMonkeyEnabled == true)
		{
			shockDollMonkey.dollLevel	= dollMonkeyLevel;
			shockDollMonkey.minDelay	= dollMonkeyMinDelay;
			shockDollMonkey.maxDelay	= dollMonkeyMaxDelay;
		}
		else Destroy(shockDollMonkey.gameObject);
		
		// **************************
		// Dolls Exteme (all dolls)
		// **************************
		shockDollsExtreme = shockEffects.transform.Find("EffectDollsExtreme").GetComponent<ShockDollsExtreme>();
		if(effectDollsExtremeEnabled == true)
		{
			shockDollsExtreme.minDelay = dollsExtremeMinDelay;
			shockDollsExtreme.maxDelay = dollsExtremeMaxDelay;
		}
		else Destroy(shockDollsExtreme.gameObject);
	}
	
	/// <summary>
	/// Intentionally empty so that subclasses can override it; calling base.Start() currently does
	/// nothing.
	/// </summary>
	public virtual void Start ()  
	{

	}
	
	/// <summary>
	/// Called every frame by Update. When the check reports no music playing, it advances to the
	/// next track and starts it. While music plays, it counts down the time left and starts the
	/// next track 10.5 seconds before the current one ends. The last argument to musicPlayTrack is
	/// true in both calls, while the fourth is 5 when starting fresh and 10f when changing over.
	/// </summary>
	protected void chapterMusicController()
	{
		// Returns at once while disabled, so currentTrack and currentTrackTimeRemaining keep their
		// last values.
		if(!chapterMusicControllerEnabled) return;
	
		if(MasterAudio.musicIsAnyChanelPlaying() == false)
		{
			currentTrack ++;
			// Wrap-around example: with three tracks, index 2 becomes 3, which is reset to 0, so
			// the list loops forever.
			if(currentTrack >= chapterTrackList.Length) currentTrack = 0;
			
			MasterAudio.musicPlayTrack(chapterTrackList[currentTrack],1f,5,true);
			// The track enum is cast to int to index soundtrackTimeLength, so that array's order
			// has to match the enum's numeric values.
			currentTrackTimeRemaining = MasterAudio.musicManager.soundtrackTimeLength[(int)chapterTrackList[currentTrack]];
		}
		else
		{
			// Counting down in Update ties this timer to game time, including any Time.timeScale
			// changes.
			currentTrackTimeRemaining -= Time.deltaTime;
			// Example: a track of 180 seconds triggers the next one after about 169.5 seconds of
			// countdown. This leaves 10.5 seconds of overlap for the call made with 10f.
			if(currentTrackTimeRemaining <= 10.5f)
			{
				currentTrack ++;
				if(currentTrack >= chapterTrackList.Length) currentTrack = 0;
			
				MasterAudio.musicPlayTrack(chapterTrackList[currentTrack],1f,10f,true);
				// Resets the countdown to the full length of the new track, so the early
				// change-over happens again for every track in the list.
				currentTrackTimeRemaining = MasterAudio.musicManager.soundtrackTimeLength[(int)chapterTrackList[currentTrack]];
			}
		}
	}
		
	/// <summary>
	/// Runs two independent state machines, one for rain and one for thunderstorm, each stepping
	/// from 0 to 1 to -1. Each step happens at most once, and each global weather flag is set only
	/// on the frame its mode changes.
	/// </summary>
	private void chapterWeatherController()
	{
		if(chapterRainMode == 0)
		{
			if(startRainWithDelay == true)
			{
				// Example: a randomized delay of 150 seconds at 60 frames per second reaches below
				// zero after about 9000 frames.
				rainStartDelay -= Time.deltaTime;
				if(rainStartDelay < 0)
				{
					// The mode change on the next line stops this block from running again, so
					// startRain is set to true only once by this code.
					GameGlobals.weatherController.startRain = true;
					chapterRainMode = 1;
				}
			}
		}
		else if(chapterRainMode == 1)
		{
			if(stopRainWithDelay == true)
			{
				rainEndDelay -= Time.deltaTime;
				if(rainEndDelay < 0)
				{
					// Moving to -1 ends rain handling for the chapter; nothing here can restart
					// rain afterwards.
					GameGlobals.weatherController.stopRain = true;
					chapterRainMode = -1;
				}
			}
		}
		
		// Thunderstorm handling mirrors the rain logic but uses its own mode field and delays, so
		// the two can start and stop at different times.
		if(chapterThunderstormMode == 0)
		{
			if(startThunderstormWithDelay == true)
			{
				thunderstormStartDelay -= Time.deltaTime;
				if(thunderstormStartDelay < 0)
				{
					GameGlobals.weatherController.startThunderstorm = true;
					chapterThunderstormMode = 1;
				}
			}
		}
		else if(chapterThunderstormMode == 1)
		{
			if(stopThunderstormWithDelay == true)
			{
				// Counting starts only after the storm has begun, whether it began at once in
				// Awake or after the start delay.
				thunderstormEndDelay -= Time.deltaTime;
				if(thunderstormEndDelay < 0)
				{
					GameGlobals.weatherController.stopThunderstorm = true;
					chapterThunderstormMode = -1;
				}
			}
		}
	}
	
	/// <summary>
	/// Each frame this re-sends the brightness when it has changed, then advances the music
	/// rotation, then steps the weather timers.
	/// </summary>
	public virtual void Update()
	{
		// A plain inequality check: any change to generalGIBrighness, however small, causes one
		// shader update on the next frame.
		if(lastGeneralGIBrighness != generalGIBrighness)
		{
			Shader.SetGlobalFloat("_GeneralGIBrighness",generalGIBrighness);
			lastGeneralGIBrighness = generalGIBrighness;
		}
	
		chapterMusicController();
				
		chapterWeatherController();
	}
}
