/*
 * Drives the in-game HUD. Awake caches UITexture and UILabel widgets found under this transform by
 * fixed child names and hides most of them. Update then calls one draw method per element every
 * frame. Other code steers the HUD only through the public show flags, fade values and texts, and
 * through shared GameGlobals state such as health, battery power and item counts. Timed effects
 * such as quest text, headline, lock symbol, screen flash, pickup icons and the movie overlay are
 * small state machines advanced by Time.deltaTime. Several of them clear their own trigger flag,
 * so setting such a flag acts as a one-shot request.
 */
using UnityEngine;

public class HudDisplay : MonoBehaviour
{
    /// <summary>
    /// Awake forces this back to true, so the loading screen is requested at start whatever the
    /// inspector says; drawLoadingScreen hides it once it turns false.
    /// </summary>
    public bool showLoadingScreen = true;
    /// <summary>
    /// Awake resets this to ThisLevel regardless of the inspector value.
    /// </summary>
    public LoadingScreenTyp loadingScreenID;
	/// <summary>
	/// Play is called on this each time the fake loading screen goes from hidden to shown; this
	/// class does not stop it.
	/// </summary>
	public MovieTexture fakeLoadingMovieTexture;
    public bool showFadeScreen;
    public bool showHealth;
    public bool showSubtitles;
    public bool showQuestText;
    /// <summary>
    /// One-shot request: drawQuestText aborts any quest text at once and clears this flag.
    /// </summary>
    public bool stopQuestTextNow;
    public bool showChapterEndScreen;
    /// <summary>
    /// When true, the quest text stays fully shown until questTextFadeOutNow is set; it is cleared
    /// after each fade-out.
    /// </summary>
    public bool questTextNoAutoFadeOut;
    /// <summary>
    /// When true, the hold phase waits until questTextSample is null and then fades out after a
    /// short 0.15 second countdown.
    /// </summary>
    public bool questTextSampleBasedFadeOut;
    /// <summary>
    /// Ends the hold phase early. It is cleared when fade-in completes, so it only takes effect if
    /// set while the text is fully visible.
    /// </summary>
    public bool questTextFadeOutNow;
    public bool showHeadline;
    /// <summary>
    /// Read only while the headline is fully faded in, where it starts the fade-out.
    /// </summary>
    public bool headlineFadeout;
    public bool showLockSymbol;
    public bool showInventoryIcon;
    public bool showEroticScare;
    public bool showFakeLoadingScreen;
    /// <summary>
    /// Cleared by drawScreenFlash once screenFlashValue drops below zero.
    /// </summary>
    public bool showScreenFlash;
    /// <summary>
    /// Alpha of the flash overlay. drawScreenFlash lowers it by 0.3 per second, so a flash started
    /// at 1 lasts about 3.3 seconds.
    /// </summary>
    public float screenFlashValue = 0.0f;
    /// <summary>
    /// Alpha applied to the chapter end background and to both hands on every frame the screen is
    /// shown.
    /// </summary>
    public float chapterEndValue = 0.0f;
    /// <summary>
    /// Seconds the quest text stays fully visible in timed mode. It is reset to 2 after every
    /// fade-out, so a custom time has to be set again for each text.
    /// </summary>
    public float questTextTime = 2.0f;
    /// <summary>
    /// Watched only in sample-based fade-out. When it becomes null the text fades out shortly
    /// after; Unity also compares destroyed objects equal to null.
    /// </summary>
    public GameObject questTextSample;
    public string headlineText;
    private GameObject headline;
    private UILabel uiLabelHeadline;
    private float headlineColor;
    /// <summary>
    /// 0 idle, 1 fade-in, 2 hold, 3 fade-out; see drawHeadlineText.
    /// </summary>
    public int headlineMode = 0;
    

    // Item pickup
    public bool showPickupFlashlight;
    public bool showPickupMatches;
    public bool showPickupKey;
    public bool showPickupBatteries;
    public bool showPickupPaper;
    public bool showPickupCandles;
    /// <summary>
    /// Shared countdown for all pickup icons. Each shown icon subtracts deltaTime from it and uses
    /// this value, clamped to 0..1, as its alpha.
    /// </summary>
    public float pickupFadeValue = 1.0f;
    
    // Fading
    public float fakeLoadingScreenFadeValue = 0.0f;
    /// <summary>
    /// Alpha of the loading screen. Start sets it to 1, and drawLoadingScreen applies it without
    /// changing it.
    /// </summary>
    public float loadingScreenFadeValue = 1.0f;
    public float fadeScreenFadeValue = 0.0f;
    /// <summary>
    /// drawHealth reads four entries: index 0 at zero health up to index 3 at full health.
    /// </summary>
    public Color[] healthBarColors;
    public string questText;
    
    private GameObject health;
    private GameObject loadingScreen;
    private GameObject fadeScreen;
    private GameObject flashScreen;
    private GameObject chapterEnd;
    private GameObject itemsPickup;
    private GameObject itemBatteries;
    private GameObject itemFlashlight;
    private GameObject itemPaper;
    private GameObject itemKey;
    private GameObject itemMatches;
    private GameObject itemCandles;
    private UITexture uiTextureItemBatteries;
    private UITexture uiTextureItemFlashlight;
    private UITexture uiTextureItemPaper;
    private UITexture uiTextureItemKey;
    private UITexture uiTextureItemMatches;
    private UITexture uiTextureItemCandles;
    private UITexture uiTextureEndScreen;
    private UITexture uiTexturefadeScreen;
    private UITexture uiTextureloadingScreen;
    private UITexture uiTextureScreenFlash;
    private GameObject lockSymbol;
    private UITexture uiTextureLockSymbol;
    /// <summary>
    /// 0 idle, 1 fade-in, 2 hold, 3 fade-out; lockColor is the alpha and lockDelay the hold
    /// countdown.
    /// </summary>
    private int lockMode;
    private float lockDelay;
    private float lockColor;
    
    private GameObject healthBar;
    private UITexture healthUITexture;
    private GameObject batteryDisplay;
    /// <summary>
    /// Each of these three arrays holds five icons. drawBatterieDisplay hides all fifteen and then
    /// shows at most one battery icon and one flashlight icon.
    /// </summary>
    private GameObject[] batteryCountIcons;
    private GameObject[] flashlightPowerOn;
    private GameObject[] flashlightPowerOff;
    private GameObject keyDisplay;
    private GameObject[] keyCountIcons;
    private GameObject candlesDisplay;
    private GameObject[] candlesCountIcons;
    private GameObject matchesDisplay;
    private GameObject[] matchesCountIcons;
    private GameObject questBox;
    private UILabel uiLabelQuestText;
    /// <summary>
    /// 0 idle, 1 fade-in, 2 hold, 3 fade-out; questColor is the label alpha and questDelay the hold
    /// countdown.
    /// </summary>
    private int questMode;
    private float questColor;
    private float questDelay;
    
    private GameObject inventoryIcon;
    private UITexture inventoryIconTexture;
    
    private UITexture uiTextureEndScreenZeigerStunde;
    private UITexture uiTextureEndScreenZeigerMinute;
    private Transform endscreenZeigerStunde;
    private Transform endscreenZeigerMinute;

    private GameObject eroticScare;
    /// <summary>
    /// 0 waits for showEroticScare, 1 waits for the movie to end, and -1 means finished.
    /// </summary>
    private int eroticScareMode;
    public MovieTexture eroticScareMovie;
    private GameObject fakeLoadingScreen;
    private UITexture uiTextureFakeLoadingScreen;

    public enum LoadingScreenTyp
    {
        ThisLevel = 0,
        MainMenu = 1,
        NextLevel = 2
    }
    
    /// <summary>
    /// Looks up every HUD widget by fixed child path and caches it, so the draw methods never
    /// search the hierarchy per frame. If a name is missing, Transform.Find returns null and the
    /// following .gameObject or GetComponent access throws, so renaming prefab children breaks
    /// Awake. It also hides pickups, counters, quest box, overlay and headline, and resets all
    /// state machines to idle. eroticScareMovie must be assigned in the inspector, because Stop is
    /// called on it here.
    /// </summary>
    void Awake()
    {
        loadingScreenID = LoadingScreenTyp.ThisLevel;
        health = transform.Find("AnchorHealth").gameObject;
        chapterEnd = transform.Find("ChapterEndScreen").gameObject;
        loadingScreen = transform.Find("LoadingScreen").gameObject;
        fakeLoadingScreen = transform.Find("LoadingScreenSpider").gameObject;
        fadeScreen = transform.Find("ScreenFader").gameObject;
        flashScreen = transform.Find("ScreenFlash").gameObject;
        itemsPickup = transform.Find("AnchorPickups").gameObject;
        itemBatteries = itemsPickup.transform.Find("itemBatteries").gameObject;
        itemFlashlight = itemsPickup.transform.Find("itemFlashlight").gameObject;
        itemPaper = itemsPickup.transform.Find("itemPaper").gameObject;
        itemKey = itemsPickup.transform.Find("itemKey").gameObject;
        itemMatches = itemsPickup.transform.Find("itemMatches").gameObject;
        itemCandles = itemsPickup.transform.Find("itemCandles").gameObject;
        uiTexturefadeScreen = fadeScreen.transform.Find("fadeplane").gameObject.GetComponent<UITexture>();
        uiTextureloadingScreen = loadingScreen.transform.Find("plane").gameObject.GetComponent<UITexture>();
        uiTextureFakeLoadingScreen = fakeLoadingScreen.transform.Find("plane").gameObject.GetComponent<UITexture>();
        endscreenZeigerMinute = chapterEnd.transform.Find("zeigerMinute");
        endscreenZeigerStunde = chapterEnd.transform.Find("zeigerStunde");
        uiTextureEndScreenZeigerStunde = endscreenZeigerStunde.gameObject.GetComponent<UITexture>();
        uiTextureEndScreenZeigerMinute = endscreenZeigerMinute.gameObject.GetComponent<UITexture>();
        uiTextureEndScreen = chapterEnd.transform.Find("plane").GetComponent<UITexture>();
        chapterEnd.SetActive(false);
        uiTextureScreenFlash = flashScreen.transform.Find("fadeplane").gameObject.GetComponent<UITexture>();
        healthBar = health.transform.Find("bar").gameObject;
        healthUITexture = healthBar.GetComponent<UITexture>();
        itemBatteries.SetActive(false);
        itemFlashlight.SetActive(false);
        itemPaper.SetActive(false);
        itemKey.SetActive(false);
        itemMatches.SetActive(false);
        itemCandles.SetActive(false);
        uiTextureItemBatteries = itemBatteries.GetComponent<UITexture>();
        uiTextureItemFlashlight = itemFlashlight.GetComponent<UITexture>();
        uiTextureItemPaper = itemPaper.GetComponent<UITexture>();
        uiTextureItemKey = itemKey.GetComponent<UITexture>();
        uiTextureItemMatches = itemMatches.GetComponent<UITexture>();
        uiTextureItemCandles = itemCandles.GetComponent<UITexture>();
        batteryDisplay = transform.Find("AnchorBattery").gameObject;
        // Array sizes must match the child lookups below: five battery counts, plus five on and
        // five off flashlight states.
        batteryCountIcons = new GameObject[5];
        flashlightPowerOn = new GameObject[5];
        flashlightPowerOff = new GameObject[5];
        batteryCountIcons[0] = batteryDisplay.transform.Find("battery_01").gameObject;
        batteryCountIcons[1] = batteryDisplay.transform.Find("battery_02").gameObject;
        batteryCountIcons[2] = batteryDisplay.transform.Find("battery_03").gameObject;
        batteryCountIcons[3] = batteryDisplay.transform.Find("battery_04").gameObject;
        batteryCountIcons[4] = batteryDisplay.transform.Find("battery_05").gameObject;
        flashlightPowerOn[0] = batteryDisplay.transform.Find("flashlight_01_on").gameObject;
        flashlightPowerOn[1] = batteryDisplay.transform.Find("flashlight_02_on").gameObject;
        flashlightPowerOn[2] = batteryDisplay.transform.Find("flashlight_03_on").gameObject;
        flashlightPowerOn[3] = batteryDisplay.transform.Find("flashlight_04_on").gameObject;
        flashlightPowerOn[4] = batteryDisplay.transform.Find("flashlight_05_on").gameObject;
        flashlightPowerOff[0] = batteryDisplay.transform.Find("flashlight_01_off").gameObject;
        flashlightPowerOff[1] = batteryDisplay.transform.Find("flashlight_02_off").gameObject;
        flashlightPowerOff[2] = batteryDisplay.transform.Find("flashlight_03_off").gameObject;
        flashlightPowerOff[3] = batteryDisplay.transform.Find("flashlight_04_off").gameObject;
        flashlightPowerOff[4] = batteryDisplay.transform.Find("flashlight_05_off").gameObject;
        batteryDisplay.SetActive(false);
        matchesDisplay = transform.Find("AnchorMatches").gameObject;
        // Ten icons, one for each matches count from 1 to 10.
        matchesCountIcons = new GameObject[10];
        matchesCountIcons[0] = matchesDisplay.transform.Find("matches_01").gameObject;
        matchesCountIcons[1] = matchesDisplay.transform.Find("matches_02").gameObject;
        matchesCountIcons[2] = matchesDisplay.transform.Find("matches_03").gameObject;
        matchesCountIcons[3] = matchesDisplay.transform.Find("matches_04").gameObject;
        matchesCountIcons[4] = matchesDisplay.transform.Find("matches_05").gameObject;
        matchesCountIcons[5] = matchesDisplay.transform.Find("matches_06").gameObject;
        matchesCountIcons[6] = matchesDisplay.transform.Find("matches_07").gameObject;
        matchesCountIcons[7] = matchesDisplay.transform.Find("matches_08").gameObject;
        matchesCountIcons[8] = matchesDisplay.transform.Find("matches_09").gameObject;
        matchesCountIcons[9] = matchesDisplay.transform.Find("matches_10").gameObject;
        matchesDisplay.SetActive(false);
        keyDisplay = transform.Find("AnchorKeys").gameObject;
        keyCountIcons = new GameObject[5];
        keyCountIcons[0] = keyDisplay.transform.Find("key_01").gameObject;
        keyCountIcons[1] = keyDisplay.transform.Find("key_02").gameObject;
        keyCountIcons[2] = keyDisplay.transform.Find("key_03").gameObject;
        keyCountIcons[3] = keyDisplay.transform.Find("key_04").gameObject;
        keyCountIcons[4] = keyDisplay.transform.Find("key_05").gameObject;
        keyDisplay.SetActive(false);
        candlesDisplay = transform.Find("AnchorCandles").gameObject;
        candlesCountIcons = new GameObject[5];
        candlesCountIcons[0] = candlesDisplay.transform.Find("candle_01").gameObject;
        candlesCountIcons[1] = candlesDisplay.transform.Find("candle_02").gameObject;
        candlesCountIcons[2] = candlesDisplay.transform.Find("candle_03").gameObject;
        candlesCountIcons[3] = candlesDisplay.transform.Find("candle_04").gameObject;
        candlesCountIcons[4] = candlesDisplay.transform.Find("candle_05").gameObject;
        candlesDisplay.SetActive(false);
        questBox = transform.Find("AnchorQuesttext").gameObject;
        uiLabelQuestText = questBox.transform.Find("questText").gameObject.GetComponent<UILabel>();
        questBox.SetActive(false);
        questMode = 0;
        questColor = 0.0f;
        // These assignments override inspector values, so the HUD always starts with only the
        // loading screen requested.
        showLoadingScreen = true;
        showFadeScreen = false;
        showHealth = false;
        showSubtitles = false;
        showQuestText = false;
        showChapterEndScreen = false;
        questTextNoAutoFadeOut = false;
        showPickupFlashlight = false;
        showPickupBatteries = false;
        showPickupKey = false;
        showPickupMatches = false;
        showPickupPaper = false;
        showPickupCandles = false;
        inventoryIcon = transform.Find("AnchorInventoryIcon").gameObject;
        inventoryIconTexture = inventoryIcon.transform.Find("icon").GetComponent<UITexture>();
        inventoryIcon.SetActive(false);
        showLockSymbol = false;
        lockSymbol = transform.Find("AnchorLock").gameObject;
        uiTextureLockSymbol = lockSymbol.transform.Find("lock").GetComponent<UITexture>();
        lockMode = 0;
        lockDelay = 0.0f;
        lockColor = 0.0f;
        eroticScare = transform.Find("EroticScare").gameObject;
        eroticScare.SetActive(false);
        // Stopped here so the movie does not run until drawEroticScare starts it.
        eroticScareMovie.Stop();
        eroticScareMode = 0;
        showEroticScare = false;
        // A single Find with a slash path reaches the label inside AnchorQuestHeadline.
        headline = transform.Find("AnchorQuestHeadline/questHeadline").gameObject;
        uiLabelHeadline = headline.GetComponent<UILabel>();
        headline.SetActive(false);
        showHeadline = false;
        headlineFadeout = false;
        headlineColor = 0.0f;
        headlineMode = 0;
    }

    /// <summary>
    /// Runs after every Awake. It shows the loading screen at full alpha and hides health and
    /// fader, so the first frame opens on an opaque loading screen.
    /// </summary>
    void Start()
    {
        health.SetActive(false);
        fadeScreen.SetActive(false);
        loadingScreen.SetActive(true);
        loadingScreenFadeValue = 1.0f;
        questTextSampleBasedFadeOut = false;
    }

    /// <summary>
    /// Scales the bar along x by GameGlobals.health and tints it by blending neighbouring
    /// healthBarColors entries over three bands: up to 0.33, up to 0.66, and above. Health is
    /// expected in 0..1.
    /// </summary>
    void drawHealth()
    {
        if (!showHealth)
        {
            health.SetActive(false);
            return;
        }
        else
        {
            health.SetActive(true);
        }

        // The tiny offset keeps the x scale from being exactly zero when health is zero.
        healthBar.transform.localScale = new Vector3(GameGlobals.health + 0.000001f, 1.0f, 1.0f);
            
        float r, g, b;

        // Example: health 0.5 falls in the middle band, where t = (0.5 - 0.33) * 3 = 0.51, so the
        // color is about halfway between entries 1 and 2. Mathf.Lerp clamps t, so health above 1
        // still gives entry 3.
        if (GameGlobals.health <= 0.33f)
        {
            r = Mathf.Lerp(healthBarColors[0].r, healthBarColors[1].r, GameGlobals.health * 3.0f);
            g = Mathf.Lerp(healthBarColors[0].g, healthBarColors[1].g, GameGlobals.health * 3.0f);
            b = Mathf.Lerp(healthBarColors[0].b, healthBarColors[1].b, GameGlobals.health * 3.0f);
        }
        else if (GameGlobals.health <= 0.66f)
        {
            r = Mathf.Lerp(healthBarColors[1].r, healthBarColors[2].r, (GameGlobals.health - 0.33f) * 3.0f);
            g = Mathf.Lerp(healthBarColors[1].g, healthBarColors[2].g, (GameGlobals.health - 0.33f) * 3.0f);
            b = Mathf.Lerp(healthBarColors[1].b, healthBarColors[2].b, (GameGlobals.health - 0.33f) * 3.0f);
        }
        else
        {
            r = Mathf.Lerp(healthBarColors[2].r, healthBarColors[3].r, (GameGlobals.health - 0.66f) * 3.0f);
            g = Mathf.Lerp(healthBarColors[2].g, healthBarColors[3].g, (GameGlobals.health - 0.66f) * 3.0f);
            b = Mathf.Lerp(healthBarColors[2].b, healthBarColors[3].b, (GameGlobals.health - 0.66f) * 3.0f);
        }

        healthUITexture.color = new Color(r, g, b);
    }

    /// <summary>
    /// Shows or hides the loading screen from showLoadingScreen and applies loadingScreenFadeValue
    /// as alpha; the fade itself comes from whatever code changes that value.
    /// </summary>
    void drawLoadingScreen()
    {
        if (!showLoadingScreen)
        {
            loadingScreen.SetActive(false);
            return;
        }
        else
        {
            if (!loadingScreen.activeInHierarchy)
            {
                loadingScreen.SetActive(true);
            }
        }
        uiTextureloadingScreen.color = new Color(1, 1, 1, loadingScreenFadeValue);
    }

	/// <summary>
	/// Same pattern as the loading screen, but the movie is started each time the screen goes from
	/// hidden to shown, and alpha comes from fakeLoadingScreenFadeValue.
	/// </summary>
	void drawFakeLoadingScreen()
	{
		if (!showFakeLoadingScreen)
		{
			fakeLoadingScreen.SetActive(false);
			return;
		}
		else
		{
			if (!fakeLoadingScreen.activeInHierarchy)
			{
				fakeLoadingMovieTexture.Play();
				fakeLoadingScreen.SetActive(true);
			}
		}
		uiTextureFakeLoadingScreen.color = new Color(1, 1, 1, fakeLoadingScreenFadeValue);
	}

    /// <summary>
    /// Full-screen fader: visible while showFadeScreen is true, with alpha from
    /// fadeScreenFadeValue, which this class does not change.
    /// </summary>
    void drawFadeScreen()
    {
        if (!showFadeScreen)
        {
            fadeScreen.SetActive(false);
            return;
        }
        else
        {
            if (!fadeScreen.activeInHierarchy)
            {
                fadeScreen.SetActive(true);
            }
        }
        uiTexturefadeScreen.color = new Color(1, 1, 1, fadeScreenFadeValue);
    }

    /// <summary>
    /// Shows the chapter end screen. The hands are set only on the frame it becomes active, from
    /// GameGlobals.chapterController's endTimeHour and endTimeMinutes; later frames only update
    /// alpha from chapterEndValue.
    /// </summary>
    void drawChapterEndScreen()
    {
        if (!showChapterEndScreen)
        {
            chapterEnd.SetActive(false);
            return;
        }
        else
        {
            if (!chapterEnd.activeInHierarchy)
            {
                chapterEnd.SetActive(true);
                // Only the value 30 moves the minute hand, to 180 degrees; any other minute value
                // leaves it at 0.
                float minuten = 0.0f;

                if (GameGlobals.chapterController.endTimeMinutes == 30)
                {
                    minuten = 180.0f;
                }

                // 30 degrees per hour, plus 15 when the minutes are 30. Example: hour 3 with
                // minutes 30 gives stunden 105, so the hour hand is set to -105 degrees around z
                // while the minute hand sits at 180.
                float stunden = 30.0f * GameGlobals.chapterController.endTimeHour;
                if (GameGlobals.chapterController.endTimeMinutes == 30)
                {
                    stunden += 15.0f;
                }

                endscreenZeigerMinute.localEulerAngles = new Vector3(0.0f, 0.0f, minuten);
                endscreenZeigerStunde.localEulerAngles = new Vector3(0.0f, 0.0f, -stunden);
            }
        }
        uiTextureEndScreen.color = new Color(1.0f, 1.0f, 1.0f, chapterEndValue);
        uiTextureEndScreenZeigerMinute.color = new Color(1.0f, 1.0f, 1.0f, chapterEndValue);
        uiTextureEndScreenZeigerStunde.color = new Color(1.0f, 1.0f, 1.0f, chapterEndValue);
    }

    /// <summary>
    /// Fades the flash overlay out on its own. A caller sets showScreenFlash and screenFlashValue,
    /// and this method hides the overlay and clears the flag once the value drops below zero.
    /// </summary>
    void drawScreenFlash()
    {
        if (!showScreenFlash)
        {
            flashScreen.SetActive(false);
            return;
        }
        else
        {
            if (!flashScreen.activeInHierarchy)
            {
                flashScreen.SetActive(true);
            }
        }
        uiTextureScreenFlash.color = new Color(1, 1, 1, screenFlashValue);
        screenFlashValue -= Time.deltaTime * 0.3f;
        if (screenFlashValue < 0.0f)
        {
            screenFlashValue = 0.0f;
            flashScreen.SetActive(false);
            showScreenFlash = false;
        }
    }

    /// <summary>
    /// Six identical blocks, one per pickup icon. Each shown icon takes its alpha from
    /// pickupFadeValue and subtracts deltaTime from that shared value. If two icons show at once,
    /// the value falls twice as fast and both end together. Nothing here raises pickupFadeValue
    /// again after it reaches zero.
    /// </summary>
    void drawPickupItems()
    {

        if (showPickupBatteries)
        {
            if (!itemBatteries.activeInHierarchy)
            {
                itemBatteries.SetActive(true);
            }

            uiTextureItemBatteries.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp01(pickupFadeValue));

            pickupFadeValue -= Time.deltaTime;
            // Clearing the flag leaves the icon active until the else branch hides it on the next
            // call.
            if (pickupFadeValue <= 0.0f)
            {
                showPickupBatteries = false;
            }
        }
        else
        {
            if (itemBatteries.activeInHierarchy)
            {
                itemBatteries.SetActive(false);
            }
        }
        
        if (showPickupFlashlight)
        {
            if (!itemFlashlight.activeInHierarchy)
            {
                itemFlashlight.SetActive(true);
            }

            uiTextureItemFlashlight.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp01(pickupFadeValue));

            pickupFadeValue -= Time.deltaTime;
            if (pickupFadeValue <= 0)
            {
                showPickupFlashlight = false;
            }
        }
        else
        {
            if (itemFlashlight.activeInHierarchy)
            {
                itemFlashlight.SetActive(false);
            }
        }
        if (showPickupKey)
        {
            if (!itemKey.activeInHierarchy)
            {
                itemKey.SetActive(true);
            }

            uiTextureItemKey.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp01(pickupFadeValue));

            pickupFadeValue -= Time.deltaTime;
            if (pickupFadeValue <= 0)
            {
                showPickupKey = false;
            }
        }
        else
        {
            if (itemKey.activeInHierarchy)
            {
                itemKey.SetActive(false);
            }
        }

        if (showPickupPaper)
        {
            if (!itemPaper.activeInHierarchy)
            {
                itemPaper.SetActive(true);
            }

            uiTextureItemPaper.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp01(pickupFadeValue));

            pickupFadeValue -= Time.deltaTime;
            if (pickupFadeValue <= 0)
            {
                showPickupPaper = false;
            }
        }
        else
        {
            if (itemPaper.activeInHierarchy)
            {
                itemPaper.SetActive(false);
            }
        }

        if (showPickupMatches)
        {
            if (!itemMatches.activeInHierarchy)
            {
                itemMatches.SetActive(true);
            }

            uiTextureItemMatches.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp01(pickupFadeValue));

            pickupFadeValue -= Time.deltaTime;
            if (pickupFadeValue <= 0)
            {
                showPickupMatches = false;
            }
        }
        else
        {
            if (itemMatches.activeInHierarchy)
            {
                itemMatches.SetActive(false);
            }
        }

        if (showPickupCandles)
        {
            if (!itemCandles.activeInHierarchy)
            {
                itemCandles.SetActive(true);
            }

            uiTextureItemCandles.color = new Color(1.0f, 1.0f, 1.0f, Mathf.Clamp01(pickupFadeValue));

            pickupFadeValue -= Time.deltaTime;
            if (pickupFadeValue <= 0)
            {
                showPickupCandles = false;
            }
        }
        else
        {
            if (itemCandles.activeInHierarchy)
            {
                itemCandles.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Visible only once GameGlobals.flashlightCollected is true. Hides all fifteen icons, then
    /// shows exactly one flashlight icon for the charge level and, if batteries are held, the one
    /// battery icon for that count.
    /// </summary>
    void drawBatterieDisplay()
    {
        if (!GameGlobals.flashlightCollected)
        {
            if (batteryDisplay.activeInHierarchy)
            {
                batteryDisplay.SetActive(false);
            }
            return;
        }
        else
        {
            if (!batteryDisplay.activeInHierarchy)
            {
                batteryDisplay.SetActive(true);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            batteryCountIcons[i].SetActive(false);
            flashlightPowerOn[i].SetActive(false);
            flashlightPowerOff[i].SetActive(false);
        }

        // Charge bands: 0.75 and up uses index 4, 0.5 uses 3, 0.25 uses 2, anything above zero
        // below that uses 1, and zero or less uses 0. The on or off variant follows
        // GameGlobals.flashlightActive. Example: power 0.3 with the light on shows
        // flashlightPowerOn[2].
        if (GameGlobals.batteryPower >= 0.75f)
        {
            if (GameGlobals.flashlightActive)
            {
                flashlightPowerOn[4].SetActive(true);
            }
            else
            {
                flashlightPowerOff[4].SetActive(true);
            }
        }
        else if (GameGlobals.batteryPower >= 0.5f)
        {
            if (GameGlobals.flashlightActive)
            {
                flashlightPowerOn[3].SetActive(true);
            }
            else
            {
                flashlightPowerOff[3].SetActive(true);
            }
        }
        else if (GameGlobals.batteryPower >= 0.25f)
        {
            if (GameGlobals.flashlightActive)
            {
                flashlightPowerOn[2].SetActive(true);
            }
            else
            {
                flashlightPowerOff[2].SetActive(true);
            }
        }
        else if (GameGlobals.batteryPower >= 0.125f)
        {
            if (GameGlobals.flashlightActive)
            {
                flashlightPowerOn[1].SetActive(true);
            }
            else
            {
                flashlightPowerOff[1].SetActive(true);
            }
        }
        else if (GameGlobals.batteryPower > 0)
        {
            if (GameGlobals.flashlightActive)
            {
                flashlightPowerOn[1].SetActive(true);
            }
            else
            {
                flashlightPowerOff[1].SetActive(true);
            }
        }
        else if (GameGlobals.flashlightActive)
        {
            flashlightPowerOn[0].SetActive(true);
        }
        else
        {
            flashlightPowerOff[0].SetActive(true);
        }

        // GameGlobals.batteries is expected to be 0 to 5. The count picks a single icon, so 3
        // batteries shows battery_03 only.
        if (GameGlobals.batteries == 0)
        {
            return;
        }

        batteryCountIcons[GameGlobals.batteries - 1].SetActive(true);
    }

    /// <summary>
    /// Shows one icon for the current matches count. A count of zero or below is written back to
    /// GameGlobals.matches as 0, and the display is hidden.
    /// </summary>
    void drawMatchesDisplay()
    {

        if (GameGlobals.matches <= 0)
        {
            GameGlobals.matches = 0;
            if (matchesDisplay.activeInHierarchy)
            {
                matchesDisplay.SetActive(false);
            }
            return;
        }
        else
        {
            if (!matchesDisplay.activeInHierarchy)
            {
                matchesDisplay.SetActive(true);
            }
        }

        for (int i = 0; i < 10; i++)
        {
            matchesCountIcons[i].SetActive(false);
        }

        // Counts are expected from 1 to 10; for example, 4 matches shows matchesCountIcons[3].
        matchesCountIcons[GameGlobals.matches - 1].SetActive(true);
    }

    /// <summary>
    /// Same scheme for keys with five icons, so keysCollected is expected from 1 to 5; negative
    /// counts are reset to 0 in GameGlobals.
    /// </summary>
    void drawKeysDisplay()
    {
        if (GameGlobals.keysCollected <= 0)
        {
            GameGlobals.keysCollected = 0;
            if (keyDisplay.activeInHierarchy)
            {
                keyDisplay.SetActive(false);
            }
            return;
        }
        else
        {
            if (!keyDisplay.activeInHierarchy)
            {
                keyDisplay.SetActive(true);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            keyCountIcons[i].SetActive(false);
        }

        keyCountIcons[GameGlobals.keysCollected - 1].SetActive(true);
    }

    /// <summary>
    /// Same scheme for candles with five icons; GameGlobals.candles is raised to 0 from below and
    /// expected to be at most 5.
    /// </summary>
    void drawCandlesDisplay()
    {
        if (GameGlobals.candles <= 0)
        {
            GameGlobals.candles = 0;
            if (candlesDisplay.activeInHierarchy)
            {
                candlesDisplay.SetActive(false);
            }
            return;
        }
        else
        {
            if (!candlesDisplay.activeInHierarchy)
            {
                candlesDisplay.SetActive(true);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            this.candlesCountIcons[i].SetActive(false);
        }

        candlesCountIcons[GameGlobals.candles - 1].SetActive(true);
    }

    /// <summary>
    /// Runs the quest text as a state machine in questMode, started by showQuestText. It fades in
    /// at 1.5 alpha per second, about 0.66 seconds from 0.01. It then holds, fades out at the same
    /// rate, and finally resets showQuestText and the per-text options.
    /// </summary>
    void drawQuestText()
    {
        // The abort leaves showQuestText as it is, so if it is still true the mode 0 branch below
        // restarts the text in the same call.
        if (stopQuestTextNow)
        {
            questMode = 0;
            questBox.SetActive(false);
            stopQuestTextNow = false;
        }

        if (questMode == 0)
        {
            if (questBox.activeInHierarchy)
            {
                questBox.SetActive(false);
            }

            if (showQuestText)
            {
                questBox.SetActive(true);
                questMode = 1;
                questColor = 0.01f;
                // questText is copied only here, so later changes to it do not affect a text that
                // is already showing.
                uiLabelQuestText.text = questText;
                uiLabelQuestText.color = new Color(0.865f, 0.850f, 0.807f, questColor);
            }
        }
        else if (questMode == 1)
        {
            questColor += Time.deltaTime * 1.5f;
            if (questColor >= 1.0f)
            {
                questColor = 1.0f;
                questMode = 2;
                questDelay = questTextTime;
                questTextFadeOutNow = false;
            }
            uiLabelQuestText.color = new Color(0.865f, 0.850f, 0.807f, questColor);
        }
        else if (questMode == 2)
        {
            // The hold phase has three variants: wait for questTextFadeOutNow, wait for
            // questTextSample to be gone, or count questDelay down from questTextTime.
            if (questTextNoAutoFadeOut)
            {
                if (questTextFadeOutNow)
                {
                    questColor = 1.0f;
                    questMode = 3;
                }
            }
            else
            {
                if (questTextSampleBasedFadeOut)
                {
                    if (questTextSample == null)
                    {
                        questTextSampleBasedFadeOut = false;
                        // Clearing the flag makes the following frames use the timed branch, so
                        // the fade-out starts 0.15 seconds later.
                        questDelay = 0.15f;
                    }
                }
                else
                {
                    questDelay -= Time.deltaTime;
                    if (questDelay <= 0.0f || questTextFadeOutNow)
                    {
                        questColor = 1.0f;
                        questMode = 3;
                    }
                }
            }
        }
        else if (questMode == 3)
        {
            // Example: starting from 1.0 at 1.5 per second, the text is gone in about 0.67
            // seconds.
            questColor -= Time.deltaTime * 1.5f;
            if (questColor <= 0.0f)
            {
                questColor = 0.0f;
                questMode = 0;
                questDelay = 0.0f;
                showQuestText = false;
                questBox.SetActive(false);
                questTextTime = 2.0f;
                questTextNoAutoFadeOut = false;
                questTextFadeOutNow = false;
            }
            uiLabelQuestText.color = new Color(0.865f, 0.850f, 0.807f, questColor);
        }
    }

    /// <summary>
    /// Shows the selected inventory icon, or hides it when the selection is NONE or the item index
    /// is -1. While GameGlobals.inventoryController is null it returns without touching the widget.
    /// The texture is picked by the enum's integer value, so the controller's inventoryIconTexture
    /// array must follow the enum order.
    /// </summary>
    void drawInventoryIcon()
    {
        if (GameGlobals.inventoryController == null)
        {
            return;
        }
        if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.NONE || GameGlobals.currentSelectedInventoryItem == -1)
        {
            if (inventoryIcon.activeInHierarchy)
            {
                inventoryIcon.SetActive(false);
            }
            return;
        }
        else
        {
            if (!inventoryIcon.activeInHierarchy)
            {
                inventoryIcon.SetActive(true);
            }
        }

        inventoryIconTexture.mainTexture = GameGlobals.inventoryController.inventoryIconTexture[(int)GameGlobals.inventoryController.selectedInventoryIcon];
    }

    /// <summary>
    /// A request through showLoadingScreen's sibling flag showLockSymbol fades the lock to 0.7
    /// alpha at 2 per second (0.35 seconds). It then holds for 0.2 seconds and fades out at 1.5 per
    /// second, about 0.47 seconds. The flag is cleared when taken and again at the end, so requests
    /// made while the symbol animates are dropped.
    /// </summary>
    void drawLockSymbol()
    {
        if (lockMode == 0)
        {
            if (showLockSymbol)
            {
                showLockSymbol = false;
                lockMode = 1;
                lockSymbol.SetActive(true);
                lockColor = 0.0f;
                uiTextureLockSymbol.color = new Color(1.0f, 1.0f, 1.0f, lockColor);
            }
            else if (lockSymbol.activeInHierarchy)
            {
                lockSymbol.SetActive(false);
            }
        }
        else if (lockMode == 1)
        {
            lockColor += Time.deltaTime * 2.0f;
            if (lockColor >= 0.7f)
            {
                lockColor = 0.7f;
                lockDelay = 0.2f;
                lockMode = 2;
            }
            uiTextureLockSymbol.color = new Color(1.0f, 1.0f, 1.0f, lockColor);
        }
        else if (lockMode == 2)
        {
            lockDelay -= Time.deltaTime;
            if (lockDelay < 0.0f)
            {
                lockMode = 3;
            }
        }
        else if (lockMode == 3)
        {
            lockColor -= Time.deltaTime * 1.5f;
            if (lockColor <= 0.0f)
            {
                lockDelay = 0.0f;
                lockMode = 0;
                showLockSymbol = false;
                lockSymbol.SetActive(false);
            }
            uiTextureLockSymbol.color = new Color(1.0f, 1.0f, 1.0f, lockColor);
        }
    }

    /// <summary>
    /// While GameGlobals.eroticScareDone is false, showEroticScare shows the overlay, starts the
    /// movie and sets GameGlobals.disablePause and playerDisabled. When the movie stops playing, it
    /// undoes these, marks eroticScareDone and plays a 2D sound. After that, nothing here runs
    /// again.
    /// </summary>
    void drawEroticScare()
    {
        if (GameGlobals.eroticScareDone)
        {
            return;
        }

        if (eroticScareMode == 0)
        {
            if (showEroticScare)
            {
                eroticScare.SetActive(true);
                eroticScareMovie.Play();
                GameGlobals.disablePause = true;
                GameGlobals.playerDisabled = true;
                eroticScareMode = 1;
                
            }
        }
        else if (eroticScareMode == 1)
        {
            // isPlaying turns false when the movie ends, which hands control back to the player.
            if (!eroticScareMovie.isPlaying)
            {
                eroticScare.SetActive(false);
                eroticScareMovie.Stop();
                GameGlobals.disablePause = false;
                GameGlobals.playerDisabled = false;
                eroticScareMode = -1;
                GameGlobals.eroticScareDone = true;
                // clown laugh long.
                MasterAudio.sound2DPlay("clownLaughLong", 1.0f, 0.01f);
            }
        }
    }

    /// <summary>
    /// showHeadline is consumed in mode 0 and the text fades in at 1.5 per second. It stays until
    /// headlineFadeout is set, then fades out at 1 per second. The headline object stays active at
    /// zero alpha after fading out.
    /// </summary>
    void drawHeadlineText()
    {
        if (headlineMode == 0)
        {
            if (showHeadline)
            {
                headlineMode = 1;
                headlineColor = 0.0f;
                uiLabelHeadline.text = headlineText;
                uiLabelHeadline.color = new Color(0.8f, 0.8f, 0.8f, headlineColor);
                showHeadline = false;
                headlineFadeout = false;
                headline.SetActive(true);
            }
        }
        else if (headlineMode == 1)
        {
            headlineColor += Time.deltaTime * 1.5f;
            if (headlineColor >= 1.0f)
            {
                headlineColor = 1.0f;
                headlineMode = 2;
            }
            uiLabelHeadline.color = new Color(0.8f, 0.8f, 0.8f, headlineColor);
        }
        else if (headlineMode == 2)
        {
            if (headlineFadeout)
            {
                headlineMode = 3;
                headlineColor = 1.0f;
            }
        }
        else if (headlineMode == 3)
        {
            headlineColor -= Time.deltaTime;
            if (headlineColor <= 0.0f)
            {
                headlineColor = 0.0f;
                headlineMode = 0;
                headlineFadeout = false;
            }
            uiLabelHeadline.color = new Color(0.8f, 0.8f, 0.8f, headlineColor);
        }
    }

    /// <summary>
    /// Calls every draw method once per frame. Each reads its own flags, although several share
    /// GameGlobals values.
    /// </summary>
    void Update()
    {
        drawHealth();
        drawLoadingScreen();
		drawFakeLoadingScreen();
        drawFadeScreen();
        drawScreenFlash();
        drawPickupItems();
        drawBatterieDisplay();
        drawKeysDisplay();
        drawCandlesDisplay();
        drawQuestText();
        drawHeadlineText();
        drawMatchesDisplay();
        drawChapterEndScreen();
        drawInventoryIcon();
        drawLockSymbol();
        drawEroticScare();
    }
} // class
