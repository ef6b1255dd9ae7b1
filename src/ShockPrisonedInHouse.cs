/*
 * Locks the player inside the house in stages, driven by public request flags and a mode number.
 * Awake picks one of three setups. With no lock this chapter and unlocked windows, the child
 * boards are destroyed. With a lock this chapter, the boards are gathered and hidden, and mode 1
 * waits. With windows already locked, the boards are shown, the volume lights removed and the
 * windows locked. Mode 0 locks the back door on request. Modes 1 to 4 slam every window, wait,
 * then nail the boards up one by one while the scene darkens and player pressure rises, ending in
 * mode -1.
 */
using UnityEngine;

public class ShockPrisonedInHouse : MonoBehaviour
{
    /// <summary>
    /// These are request flags polled by Update: lockBackdoorNow only in mode 0, blockWindowsNow
    /// only in mode 1. Each is cleared when it is acted on.
    /// </summary>
    public bool lockBackdoorNow;
    public bool blockWindowsNow;
    public bool unlockHouse;

    //init state
    public bool backdoorLocked;
    public bool windowsLocked;

    /// <summary>
    /// Awake checks this before windowsLocked, so when both are set the board sequence setup wins.
    /// </summary>
    public bool lockInThisChapter;

    public ObjectWindow[] windows;
    public ObjectDoor backDoor;

    public GameObject[] objectsVolumeLight;


    public int mode;
    public float delay;
    public float minDelay = 60.0f;
    public float maxDelay = 180.0f;

    /// <summary>
    /// Per-window countdowns and done flags for the slam in mode 2, sized to the windows array at
    /// the end of Awake.
    /// </summary>
    float[] windowSlamDelays;
    bool[] windowClosed;

    /// <summary>
    /// The boards are this object's children, indexed in child order; bretterDelay and
    /// bretterActive run parallel to them.
    /// </summary>
    GameObject[] bretter;
    int numBretter;
    float[] bretterDelay;
    bool[] bretterActive;

    void Awake()
    {
        this.mode = 0;

        // Neither lock applies, so the boards are removed. Mode stays 0, so a back door lock can
        // still be requested.
        if (this.lockInThisChapter == false && this.windowsLocked == false)
        {
            foreach (Transform child in this.transform)
            {
                Destroy(child.gameObject);
            }

            this.mode = 0;
        }
        else if (this.lockInThisChapter == true)
        {
            this.numBretter = this.transform.childCount;
            this.bretter = new GameObject[this.numBretter];
            this.bretterDelay = new float[this.numBretter];
            this.bretterActive = new bool[this.numBretter];

            int cnt = 0;
            foreach (Transform child in this.transform)
            {
                this.bretter[cnt] = child.gameObject;
                child.gameObject.SetActive(false);

                cnt++;
            }

            // Mode 1 does nothing until blockWindowsNow is set.
            this.mode = 1;
        }
        else if (this.windowsLocked == true)
        {
            //activate all the stuff
            foreach (Transform child in this.transform)
            {
                child.gameObject.SetActive(true);
            }

            //disable lights
            for (int i = 0; i < this.objectsVolumeLight.Length; i++)
            {
                DestroyImmediate(this.objectsVolumeLight[i]);
            }

            //lock windows
            for (int i = 0; i < this.windows.Length; i++)
            {
                this.windows[i].windowLocked = true;
            }
        }

        // Allocated for every setup, so windows must be assigned even when no slam will run.
        this.windowSlamDelays = new float[this.windows.Length];
        this.windowClosed = new bool[this.windows.Length];

    }

    void Start()
    {
        if (backdoorLocked == true)
        {
            // Start runs after every active object's Awake, so the door has done its own setup
            // before this lock is set.
            this.backDoor.doorTempLocked = true;
        }
        
    }


    void Update()
    {

        if (this.mode == 0)
        {
            if (this.lockBackdoorNow == true)
            {
                //can it be done right now?
                if (this.backDoor.doorMode == 0 && GameGlobals.roomInfo.roomID == 5)
                {
                    // The request is only carried out while the door is in doorMode 0 and the
                    // player is in room 5. Until then the flag stays set and the check repeats
                    // each frame.
                    this.lockBackdoorNow = false;

                    this.backDoor.doorTempLocked = true;

                    MasterAudio.soundPlayAtPosition("doorGetLocked", this.backDoor.transform.position, 1.0f, 0.01f);
                    MasterAudio.soundPlayAtPosition("clownLaughShort", this.backDoor.transform.position, 1.0f, 0.01f);

                    // Asks the chapter logic to create its level end note; mode -1 then stops all
                    // further handling.
                    GameGlobals.chapterDefines.createLevelEndNotizNow = true;

                    this.mode = -1;
                }
            }
        }
        else if (this.mode == 1)
        {
            if (this.blockWindowsNow == true)
            {
                this.blockWindowsNow = false;
                //we are ready

                for (int i = 0; i < this.windowSlamDelays.Length; i++)
                {
                    // Each window gets its own slam time between 0.01 and 2 seconds, so the slams
                    // scatter over about two seconds.
                    this.windowSlamDelays[i] = Random.Range(0.01f, 2.0f);
                    this.windowClosed[i] = false;
                }

                this.mode = 2;
            }

        }
        else if (this.mode == 2)
        {
            for (int i = 0; i < this.windowSlamDelays.Length; i++)
            {
                this.windowSlamDelays[i] -= Time.deltaTime;

                // The windowClosed check makes each window slam only once, even though its
                // countdown keeps falling.
                if (this.windowSlamDelays[i] < 0.0f && this.windowClosed[i] == false)
                {
                    //slam
                    this.windows[i].windowSlamClose = true;

                    this.windowClosed[i] = true;
                }

            }

            //all closed?
            bool anyOpen = false;
            // Mode 2 finishes once every window has slammed.
            for (int i = 0; i < this.windowClosed.Length; i++)
            {
                if (this.windowClosed[i] == false)
                { 
                    anyOpen = true;
                }
            }

            if (anyOpen == false)
            {
                this.mode = 3;
                // A new random wait, 60 to 180 seconds with the defaults, before the boards start.
                this.delay = Random.Range(this.minDelay, this.maxDelay);
                MasterAudio.sound2DPlay("clownLaughShort", 1.0f, 0.01f);
            }
        }
        else if (this.mode == 3)
        {
            this.delay -= Time.deltaTime;
            if (this.delay < 0.0f)
            {
                for (int i = 0; i < this.numBretter; i++)
                {
                    this.bretterActive[i] = false;
                    // Each board appears between 1.5 and 10 seconds after this point, so they go
                    // up in random order.
                    this.bretterDelay[i] = Random.Range(1.50f, 10.0f);

                    GameGlobals.flashlightDistortion = true;
                    GameGlobals.playerUnderPressure = true;
                    GameGlobals.playerPressureValue = 0.0f;

                    this.mode = 4;
                }

                MasterAudio.sound2DPlayClip("stinger", "stinger_01", 1.0f, 0.01f);
                MasterAudio.sound2DPlay("clownLaughLong", 1.0f, 0.01f);
            }
        }
        else if (this.mode == 4)
        {
            // The global lighting falls by 0.33 per second, so a brightness of 1.0 reaches 0 after
            // about 3 seconds and is then held at 0.
            GameGlobals.chapterDefines.generalGIBrighness -= 0.33f * Time.deltaTime;
            if (GameGlobals.chapterDefines.generalGIBrighness <= 0.0f)
            {
                GameGlobals.chapterDefines.generalGIBrighness = 0.0f;
            }

            // Pressure rises by 0.02 per second from the 0 set in mode 3, reaching the 0.5 cap
            // after 25 seconds if the boards take that long.
            GameGlobals.playerPressureValue += 0.02f * Time.deltaTime;
            if (GameGlobals.playerPressureValue >= 0.5f)
            {
                GameGlobals.playerPressureValue = 0.5f;
            }

            //brettern 
            for (int i = 0; i < this.numBretter; i++)
            {
                this.bretterDelay[i] -= Time.deltaTime;

                // As with the window slam, the active flag keeps each board from being shown and
                // sounded twice.
                if (this.bretterDelay[i] < 0.0f && this.bretterActive[i] == false)
                {
                    this.bretter[i].SetActive(true);
                    this.bretterActive[i] = true;

                    MasterAudio.soundPlayAtPosition("windowBretter", this.bretter[i].transform.position, 1.0f, 0.01f);
                }
            }

            bool anyInactive = false;
            for (int i = 0; i < this.numBretter; i++)
            {
                if (this.bretterActive[i] == false)
                {
                    anyInactive = true;
                }
            }

            // When the last board is up, the flashlight and pressure effects are cleared; the
            // darkened lighting is left as it is.
            if (anyInactive == false)
            {
                GameGlobals.flashlightDistortion = false;
                GameGlobals.playerUnderPressure = false;
                GameGlobals.playerPressureValue = 0.0f;

                
                MasterAudio.sound2DPlayClip("shockRiser", "shock_riser_500ms_01", 1.0f, 0.01f);

                GameGlobals.hudDisplay.showScreenFlash = true;
                GameGlobals.hudDisplay.screenFlashValue = 0.1f;

                // As with the back door, the level end note is requested and mode -1 ends the
                // sequence.
                GameGlobals.chapterDefines.createLevelEndNotizNow = true;

                this.mode = -1;
            }
        }



    }
}
