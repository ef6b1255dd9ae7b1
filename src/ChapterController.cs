/*
 * Selects and runs the active chapter. Awake deactivates every child, activates the one matching
 * GameGlobals.chapterIndex, publishes it as GameGlobals.chapterDefines, and seeds the game clock
 * and a stop time. Update advances the clock every frame and steps a mode machine: wait for the
 * MAIN game state, show the chapter's time text and init sound, and play introduction texts for
 * the first chapter only. It then sets chapterInitDone for the chapter script to consume.
 * Afterwards it freezes the clock at the stop time and sets chapterDone once the chapter raises
 * chapterEndEnabled.
 */
using UnityEngine;

public class ChapterController : MonoBehaviour
{
    /// <summary>
    /// Reset in Awake and raised in mode 6 when the active chapter's chapterEndEnabled turns true.
    /// </summary>
    public bool chapterDone;
    /// <summary>
    /// Step of the Update state machine: 0 waits for MAIN, 1 starts the intro, 2 and 3 handle
    /// first-chapter texts, 5 waits for text and sound, 6 runs until the end, and -1 idles.
    /// </summary>
    public int mode;
    /// <summary>
    /// Child chosen in Awake; its ChapterDefines component is kept below and polled in mode 6.
    /// </summary>
    private GameObject currentChapter;
    private ChapterDefines currentChapterDefines;
    /// <summary>
    /// Object returned by the init clip playback; mode 5 waits until it compares equal to null.
    /// </summary>
    private GameObject initSound;
    /// <summary>
    /// Handshake to the chapter scripts: set true in mode 5 and reset by them when they leave their
    /// mode 0.
    /// </summary>
    public bool chapterInitDone;
    /// <summary>
    /// Game time at which mode 6 sets gameTimeSpeed to 0, computed in Awake from the chapter's
    /// start time.
    /// </summary>
    public int endTimeMinutes;
    public int endTimeHour;
    private int introductionTextID;
    /// <summary>
    /// Localization keys shown in order by mode 3, only for chapter index 0.
    /// </summary>
    public string[] introductionTexts;
    /// <summary>
    /// Sub-state of mode 3: 0 shows the current text, 1 waits for it to hide, 2 waits out the gap.
    /// </summary>
    private int introductionMode;
    /// <summary>
    /// Seconds left in the 0.5 second gap between introduction texts.
    /// </summary>
    private float introductionDelay;

	public ChapterController()
	{

	}
	
	void Awake()
    {
        chapterDone = false;
        chapterInitDone = false;
        // Registers this component globally; chapter scripts read and clear chapterInitDone
        // through it.
        GameGlobals.chapterController = gameObject.GetComponent<ChapterController>();
        mode = 0;

        // Every chapter child starts inactive so that only the selected one runs its scripts.
        foreach (Transform chapter in transform)
        {
            chapter.gameObject.SetActive(false);
        }

        // Fallback: a chapterIndex outside 0..19 matches no case and keeps chapter_01.
        currentChapter = transform.Find("chapter_01").gameObject;

        // Index n selects the child named chapter_ with n + 1 as two digits; for example, 9
        // selects chapter_10.
        switch (GameGlobals.chapterIndex)
        {
            case 0:
                currentChapter = transform.Find("chapter_01").gameObject;
                break;
            case 1:
                currentChapter = transform.Find("chapter_02").gameObject;
                break;
            case 2:
                currentChapter = transform.Find("chapter_03").gameObject;
                break;
            case 3:
                currentChapter = transform.Find("chapter_04").gameObject;
                break;
            case 4:
                currentChapter = transform.Find("chapter_05").gameObject;
                break;
            case 5:
                currentChapter = transform.Find("chapter_06").gameObject;
                break;
            case 6:
                currentChapter = transform.Find("chapter_07").gameObject;
                break;
            case 7:
                currentChapter = transform.Find("chapter_08").gameObject;
                break;
            case 8:
                currentChapter = transform.Find("chapter_09").gameObject;
                break;
            case 9:
                currentChapter = transform.Find("chapter_10").gameObject;
                break;
            case 10:
                currentChapter = transform.Find("chapter_11").gameObject;
                break;
            case 11:
                currentChapter = transform.Find("chapter_12").gameObject;
                break;
            case 12:
                currentChapter = transform.Find("chapter_13").gameObject;
                break;
            case 13:
                currentChapter = transform.Find("chapter_14").gameObject;
                break;
            case 14:
                currentChapter = transform.Find("chapter_15").gameObject;
                break;
            case 15:
                currentChapter = transform.Find("chapter_16").gameObject;
                break;
            case 16:
                currentChapter = transform.Find("chapter_17").gameObject;
                break;
            case 17:
                currentChapter = transform.Find("chapter_18").gameObject;
                break;
            case 18:
                currentChapter = transform.Find("chapter_19").gameObject;
                break;
            case 19:
                currentChapter = transform.Find("chapter_20").gameObject;
                break;
        }

        // The chosen child must carry a ChapterDefines component. Activating it lets its scripts
        // run, and publishing it lets chapter scripts reach it as GameGlobals.chapterDefines.
        currentChapterDefines = currentChapter.GetComponent<ChapterDefines>();
        currentChapter.SetActive(true);
        GameGlobals.chapterDefines = currentChapterDefines;

        GameGlobals.gameTimeSeconds = 0.0F;

        // At speed 2, one game minute of 60 game seconds passes in 30 real seconds, so a half-hour
        // chapter lasts 15 real minutes.
        GameGlobals.gameTimeSpeed = 2.0F;
        GameGlobals.gameTimeMinutes = currentChapterDefines.startTimeMinutes;
        GameGlobals.gameTimeHours = currentChapterDefines.startTimeHours;

        // The stop time is the next half or full hour. A start at 22:00 stops at 22:30, a start at
        // 22:15 or 22:45 stops at 23:00, and 23:15 wraps to 0:00.
        if (GameGlobals.gameTimeMinutes == 0)
        {
            endTimeMinutes = 30;
            endTimeHour = GameGlobals.gameTimeHours;
        }
        else
        {
            endTimeMinutes = 0;
            endTimeHour = GameGlobals.gameTimeHours + 1;
            if (endTimeHour == 24)
            {
                endTimeHour = 0;
            }
        }
    }
	
	void Update()
    {
        // the game clock: seconds into minutes into hours, past 23 to 0
        GameGlobals.gameTimeSeconds += Time.deltaTime * GameGlobals.gameTimeSpeed;
        // Only one minute is carried per frame and the remainder is kept; for example, 59.98 +
        // 0.04 leaves 0.02 seconds of the next minute. A frame adding more than 60 leaves the rest
        // for the next frame.
        if (GameGlobals.gameTimeSeconds >= 60.0F)
        {
            GameGlobals.gameTimeSeconds -= 60.0F;
            GameGlobals.gameTimeMinutes++;
            if (GameGlobals.gameTimeMinutes == 60)
            {
                GameGlobals.gameTimeMinutes = 0;
                // The modulo wraps hour 23 to 0, so 23:59 plus one minute becomes 0:00.
                GameGlobals.gameTimeHours = (GameGlobals.gameTimeHours + 1) % 24;
            }
        }

        if (mode == 0)
        {
            if (GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN)
            {
                mode = 1;
            }
        }
        else if (mode == 1)
        {
            // Mode 1 runs for a single frame: it shows the chapter's time text, starts the init
            // clip and picks the next mode.
            GameGlobals.hudDisplay.showQuestText = true;
            // Index n shows ID_GAMETIME_ with n + 1 as two digits; an index outside 0..19 leaves
            // the previous questText in place.
            switch (GameGlobals.chapterIndex)
            {
                case 0:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_01");
                    break;
                case 1:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_02");
                    break;
                case 2:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_03");
                    break;
                case 3:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_04");
                    break;
                case 4:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_05");
                    break;
                case 5:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_06");
                    break;
                case 6:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_07");
                    break;
                case 7:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_08");
                    break;
                case 8:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_09");
                    break;
                case 9:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_10");
                    break;
                case 10:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_11");
                    break;
                case 11:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_12");
                    break;
                case 12:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_13");
                    break;
                case 13:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_14");
                    break;
                case 14:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_15");
                    break;
                case 15:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_16");
                    break;
                case 16:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_17");
                    break;
                case 17:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_18");
                    break;
                case 18:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_19");
                    break;
                case 19:
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_GAMETIME_20");
                    break;
            }

            // Same mapping for the clip name, init_01 to init_20; an index outside 0..19 leaves
            // initSound unchanged.
            switch (GameGlobals.chapterIndex)
            {
                case 0:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_01", 1.0F, 0.01F);
                    break;
                case 1:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_02", 1.0F, 0.01F);
                    break;
                case 2:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_03", 1.0F, 0.01F);
                    break;
                case 3:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_04", 1.0F, 0.01F);
                    break;
                case 4:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_05", 1.0F, 0.01F);
                    break;
                case 5:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_06", 1.0F, 0.01F);
                    break;
                case 6:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_07", 1.0F, 0.01F);
                    break;
                case 7:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_08", 1.0F, 0.01F);
                    break;
                case 8:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_09", 1.0F, 0.01F);
                    break;
                case 9:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_10", 1.0F, 0.01F);
                    break;
                case 10:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_11", 1.0F, 0.01F);
                    break;
                case 11:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_12", 1.0F, 0.01F);
                    break;
                case 12:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_13", 1.0F, 0.01F);
                    break;
                case 13:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_14", 1.0F, 0.01F);
                    break;
                case 14:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_15", 1.0F, 0.01F);
                    break;
                case 15:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_16", 1.0F, 0.01F);
                    break;
                case 16:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_17", 1.0F, 0.01F);
                    break;
                case 17:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_18", 1.0F, 0.01F);
                    break;
                case 18:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_19", 1.0F, 0.01F);
                    break;
                case 19:
                    initSound = MasterAudio.sound2DPlayClip("chapterInit", "init_20", 1.0F, 0.01F);
                    break;
            }

            // Applies to the time text just set; mode 3 uses the same 4 seconds for each
            // introduction text.
            GameGlobals.hudDisplay.questTextTime = 4.0F;

            // Only the first chapter plays the introduction texts; the others go straight to
            // waiting for the text and sound.
            if (GameGlobals.chapterIndex == 0)
            {
                mode = 2;
            }
            else
            {
                mode = 5;
            }            
        }
        else if (mode == 2)
        {
            // wait for quest text to be shown
            if (GameGlobals.hudDisplay.showQuestText == false)
            {
                mode = 3;
                // Resets the sub-state so the texts start from the first key.
                introductionMode = 0;
                introductionTextID = 0;
            }
        }
        else if (mode == 3)
        {
            // introduction texts of chapter 1
            if (introductionMode == 0)
            {
                GameGlobals.hudDisplay.showQuestText = true;
                // Expects introductionTexts to hold at least one key, since index 0 is read before
                // any length check.
                GameGlobals.hudDisplay.questText = Localization.Get(introductionTexts[introductionTextID]);
                GameGlobals.hudDisplay.questTextTime = 4.0F;
                introductionMode = 1;
            }
            else if (introductionMode == 1)
            {
                if (GameGlobals.hudDisplay.showQuestText == false)
                {
                    introductionTextID++;
                    // With three keys, the ID becomes 3 after the third text hides, which ends the
                    // loop and goes to mode 5 without a final gap.
                    if (introductionTextID >= introductionTexts.Length)
                    {
                        mode = 5;
                    }
                    else
                    {
                        introductionDelay = 0.5F;
                        introductionMode = 2;
                    }
                }
            }
            else if (introductionMode == 2)
            {
                introductionDelay -= Time.deltaTime;
                if (introductionDelay < 0.0F)
                {
                    introductionMode = 0;
                }
            }
        }
        else if (mode == 5)
        {
            // A destroyed Unity object also compares equal to null, so this waits until both the
            // HUD text and the init sound object are gone.
            if (GameGlobals.hudDisplay.showQuestText == false && initSound == null)
            {
                // Signals the chapter scripts; their mode 0 consumes and clears this flag.
                chapterInitDone = true;
                mode = 6;
            }
        }
        else if (mode == 6)
        {
            // wait for endtime to set timeSpeed to zero
            if (GameGlobals.gameTimeHours == endTimeHour && GameGlobals.gameTimeMinutes == endTimeMinutes)
            {
                // With speed 0 the clock stops advancing, so the time stays at the stop time and
                // this match repeats each frame.
                GameGlobals.gameTimeSpeed = 0.0F;
            }

            // Chapter scripts set chapterEndEnabled through GameGlobals.chapterDefines, the same
            // object as currentChapterDefines.
            if (currentChapterDefines.chapterEndEnabled == true)
            {
                chapterDone = true;
                // Mode -1 has no branch, so after this only the clock code at the top of Update
                // keeps running.
                mode = -1;
            }
        }
	}
}
