/*
 * Runs a four-colour memory game on an interactive machine and, in a second setup, turns the same
 * machine into a roaming scare. Start looks up the buttons, their lights, highlights and colliders
 * under the senso object. Update then drives everything through the integer mode: 0 is idle, 1 and
 * 2 play the sequence, 3 and 4 take the player's repeat, and 5 handles a wrong press. Modes 10 and
 * 11 are the scare path, entered only when effectStufe2Enabled is set at Start. The delay field is
 * one countdown shared by every timed mode, and sensoPos is copied back to GameGlobals each frame.
 */
using UnityEngine;

public class ShockSenso : MonoBehaviour {

    public bool effectStufe1Enabled;
    public bool effectStufe2Enabled;
    public bool moveInHouseEnabled;

    public int mode;

    public GameObject senso;
    private GameObject buttonGelb;
    private GameObject buttonRot;
    private GameObject buttonGruen;
    private GameObject buttonBlau;
    private HighlightableObject highlightSenso;
    private HighlightableObject highlightButtonGelb;
    private HighlightableObject highlightButtonBlau;
    private HighlightableObject highlightButtonGruen;
    private HighlightableObject highlightButtonRot;
    private CapsuleCollider colliderSenso;
    private MeshCollider colliderButtonGelb;
    private MeshCollider colliderButtonBlau;
    private MeshCollider colliderButtonGruen;
    private MeshCollider colliderButtonRot;
    private GameObject lightGelb;
    private GameObject lightRot;
    private GameObject lightGruen;
    private GameObject lightBlau;
    /// <summary>
    /// Holds MAX_ROUNDS colour codes, 0 blue, 1 yellow, 2 green and 3 red, matching the switch in
    /// Update; a round uses only the first runde+1 entries.
    /// </summary>
    private int[] sensoSignals;
    /// <summary>
    /// With 16 the game is won when runde reaches 15, so signal never indexes past 14 inside this
    /// array.
    /// </summary>
    private int MAX_ROUNDS = 16;

    /// <summary>
    /// Zero-based round number; round n plays and then expects n+1 signals.
    /// </summary>
    public int runde;

    /// <summary>
    /// Index into sensoSignals of the signal being played or expected; mode 11 reuses it to count
    /// flashes.
    /// </summary>
    public int signal;
    /// <summary>
    /// Countdown in seconds shared by all timed modes; each mode reloads it before handing over to
    /// the next.
    /// </summary>
    public float delay;
    public float minDelay = 30f;
    public float maxDelay = 180f;
    /// <summary>
    /// Filled from the ten sensoPos child markers only when effectStufe2Enabled is set, so only
    /// modes 10 and 11 read these arrays.
    /// </summary>
    private Vector3[] sensoPositions;
    private Quaternion[] sensoRotations;
    /// <summary>
    /// Indexed by sensoPos, it gives the room ID for each of the ten marker positions, so it needs
    /// at least ten entries; these IDs are compared with the player's current room.
    /// </summary>
    public int[] sensoRoomList;
    public int sensoPos;
    /// <summary>
    /// Seconds the player must spend in the machine's room before the scare fires; it counts down
    /// only while the player is there and is not reset when they leave.
    /// </summary>
    public float inRoomDelay;


	// Use this for initialization
	void Start () {
        // The children are looked up by fixed names, so if one is renamed Find returns null and
        // reading .gameObject throws.
        buttonBlau = senso.transform.Find("button_blau").gameObject;
        buttonRot = senso.transform.Find("button_rot").gameObject;
        buttonGruen = senso.transform.Find("button_gruen").gameObject;
        buttonGelb = senso.transform.Find("button_gelb").gameObject;
        highlightSenso = senso.GetComponent<HighlightableObject>();
        highlightButtonGelb = buttonGelb.GetComponent<HighlightableObject>();
        highlightButtonBlau = buttonBlau.GetComponent<HighlightableObject>();
        highlightButtonGruen = buttonGruen.GetComponent<HighlightableObject>();
        highlightButtonRot = buttonRot.GetComponent<HighlightableObject>();
        colliderSenso = senso.GetComponent<CapsuleCollider>();
        colliderButtonGelb = buttonGelb.GetComponent<MeshCollider>();
        colliderButtonBlau = buttonBlau.GetComponent<MeshCollider>();
        colliderButtonGruen = buttonGruen.GetComponent<MeshCollider>();
        colliderButtonRot = buttonRot.GetComponent<MeshCollider>();
        // Button colliders start off and are switched on only while the player repeats the
        // sequence in modes 3 and 4.
        colliderButtonGelb.enabled = false;
        colliderButtonBlau.enabled = false;
        colliderButtonGruen.enabled = false;
        colliderButtonRot.enabled = false;
        lightGelb = buttonGelb.transform.Find("light").gameObject;
        lightBlau = buttonBlau.transform.Find("light").gameObject;
        lightGruen = buttonGruen.transform.Find("light").gameObject;
        lightRot = buttonRot.transform.Find("light").gameObject;
        lightGelb.SetActive(false);
        lightBlau.SetActive(false);
        lightGruen.SetActive(false);
        lightRot.SetActive(false);
        sensoSignals = new int[MAX_ROUNDS];
        // Restores the stored marker index; it must be 0 to 9 because it indexes both marker
        // arrays and sensoRoomList.
        sensoPos = GameGlobals.sensoPosition;
        if (effectStufe2Enabled) {
            sensoPositions = new Vector3[10];
            sensoRotations = new Quaternion[10];
            for (int i = 0; i < 10; i++) {
                // Marker names run from sensoPos0 to sensoPos9; ToString("0") yields a single
                // digit for these values.
                sensoPositions[i] = transform.Find("sensoPos" + i.ToString("0")).position;
                sensoRotations[i] = transform.Find("sensoPos" + i.ToString("0")).rotation;
            }
            senso.transform.position = sensoPositions[sensoPos];
            senso.transform.rotation = sensoRotations[sensoPos];
            colliderSenso.enabled = false;

            delay = Random.Range(minDelay, maxDelay);
            // The scare setup starts in mode 10, and modes 10 and 11 never hand over to the game
            // modes.
            mode = 10;
        } else {
            mode = 0;
        }
        // The markers are removed in both setups, after their poses have been copied in the scare
        // setup.
        for (int i = 0; i < 10; i++) {
            Destroy(transform.Find("sensoPos" + i.ToString("0")).gameObject);
        }
        // The first in-room wait is 30 to 60 seconds.
        inRoomDelay = UnityEngine.Random.Range(30f, 60f);
	}

    /// <summary>
    /// Fills every slot with 0 to 3, because the int overload of Random.Range excludes its upper
    /// bound, and rewinds signal so playback starts at the first entry.
    /// </summary>
    void createRandomArray() {
        for (int i = 0; i < MAX_ROUNDS; i++) {
            sensoSignals[i] = UnityEngine.Random.Range(0, 4);
        }
        signal = 0;
    }

	// Update is called once per frame
	void Update () {

        if (mode == 0) {          // waiting to start
            // The colliders are forced off on every idle frame, so an abort from modes 1 to 4 also
            // leaves the buttons unusable.
            colliderButtonBlau.enabled = false;
            colliderButtonRot.enabled = false;
            colliderButtonGelb.enabled = false;
            colliderButtonGruen.enabled = false;
            if (highlightSenso.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {
                MasterAudio.sound2DPlay("atariOn", 1f, 0.01f);
                createRandomArray();
                // The first signal plays half a second after the start press.
                delay = 0.5f;
                runde = 0;
                mode = 1;
            }
        } else if (mode == 1) {   // sequence playing
            // Pressing the body again in any of modes 1 to 4 aborts the game: all lights go off
            // and it returns to idle with round zero.
            if (highlightSenso.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {
                MasterAudio.sound2DPlay("atariOn", 1f, 0.01f);
                lightBlau.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                lightRot.SetActive(false);
                mode = 0;
                runde = 0;
                return;
            }
            delay -= Time.deltaTime;
            // When a signal starts, delay is set to 1.0 and mode 2 keeps the light on for that
            // second. Mode 2 then returns here with delay already below zero, so the next signal
            // plays on the following frame, giving about one signal per second.
            if (delay < 0) {
                delay = 1.0f;

                switch (sensoSignals[signal]) {
                    case 0: if (effectStufe1Enabled == false) {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_blue", senso.transform.position, 1f, 0.01f, 13);
                        } else {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_blue_broken", senso.transform.position, 1f, 0.01f, 13);
                        }
                        lightBlau.SetActive(true);
                        break;
                    case 1: if (effectStufe1Enabled == false) {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_yellow", senso.transform.position, 1f, 0.01f, 13);
                        } else {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_yellow_broken", senso.transform.position, 1f, 0.01f, 13);
                        }
                        lightGelb.SetActive(true);
                        break;
                    case 2: if (effectStufe1Enabled == false) {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_green", senso.transform.position, 1f, 0.01f, 13);
                        } else {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_green_broken", senso.transform.position, 1f, 0.01f, 13);
                        }
                        lightGruen.SetActive(true);
                        break;
                    case 3: if (effectStufe1Enabled == false) {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_red", senso.transform.position, 1f, 0.01f, 13);
                        } else {
                            MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_red_broken", senso.transform.position, 1f, 0.01f, 13);
                        }
                        lightRot.SetActive(true);
                        break;
                    default: break;
                }
                mode = 2;
            }
        } else if (mode == 2) {  // waiting for next signal
            if (highlightSenso.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {
                MasterAudio.sound2DPlay("atariOn", 1f, 0.01f);
                lightBlau.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                lightRot.SetActive(false);
                mode = 0;
                runde = 0;
                return;
            }
            delay -= Time.deltaTime;
            if (delay < 0f) {
                lightBlau.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                lightRot.SetActive(false);
                mode = 1;
                signal++;
                // After the round's last signal (signal reaches runde+1, for example 3 in runde
                // 2), the buttons become usable and signal rewinds to 0, so mode 3 checks presses
                // from the first entry.
                if (signal >= runde+1) {
                    colliderButtonBlau.enabled = true;
                    colliderButtonRot.enabled = true;
                    colliderButtonGelb.enabled = true;
                    colliderButtonGruen.enabled = true;
                    signal = 0;
                    mode = 3;
                }
            }
        } else if (mode == 3) {  // waiting for input from player - sequence repeat
            if (highlightSenso.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {
                MasterAudio.sound2DPlay("atariOn", 1f, 0.01f);
                lightBlau.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                lightRot.SetActive(false);
                mode = 0;
                runde = 0;
                return;
            }
            // Each button whose highlight is active when Interact is pressed lights up and sounds.
            // The press is then judged against sensoSignals[signal]: a match goes to mode 4 and a
            // mismatch to mode 5, each after a 0.5 second pause.
            if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {
                if (highlightButtonBlau.currentState) {
                    if (effectStufe1Enabled == false) {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_blue", senso.transform.position, 1f, 0.01f, 13);
                    } else {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_blue_broken", senso.transform.position, 1f, 0.01f, 13);
                    }
                    lightBlau.SetActive(true);
                    if (sensoSignals[signal] == 0) {
                        delay = 0.5f;
                        mode = 4;
                    } else {
                        delay = 0.5f;
                        mode = 5;
                    }
                } if (highlightButtonGelb.currentState) {
                    if (effectStufe1Enabled == false) {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_yellow", senso.transform.position, 1f, 0.01f, 13);
                    } else {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_yellow_broken", senso.transform.position, 1f, 0.01f, 13);
                    }
                    lightGelb.SetActive(true);
                    if (sensoSignals[signal] == 1) {
                        delay = 0.5f;
                        mode = 4;
                    } else {
                        delay = 0.5f;
                        mode = 5;
                    }
                } if (highlightButtonGruen.currentState) {
                    if (effectStufe1Enabled == false) {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_green", senso.transform.position, 1f, 0.01f, 13);
                    } else {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_green_broken", senso.transform.position, 1f, 0.01f, 13);
                    }
                    lightGruen.SetActive(true);
                    if (sensoSignals[signal] == 2) {
                        delay = 0.5f;
                        mode = 4;
                    } else {
                        delay = 0.5f;
                        mode = 5;
                    }
                } if (highlightButtonRot.currentState) {
                    if (effectStufe1Enabled == false) {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonNormal", "senso_red", senso.transform.position, 1f, 0.01f, 13);
                    } else {
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonBroken", "senso_red_broken", senso.transform.position, 1f, 0.01f, 13);
                    }
                    lightRot.SetActive(true);
                    if (sensoSignals[signal] == 3) {
                        delay = 0.5f;
                        mode = 4;
                    } else {
                        delay = 0.5f;
                        mode = 5;
                    }
                }
            }
        } else if (mode == 4) {    // waiting between sequence inputs
            if (highlightSenso.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {
                MasterAudio.sound2DPlay("atariOn", 1f, 0.01f);
                lightBlau.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                lightRot.SetActive(false);
                mode = 0;
                runde = 0;
                return;
            }
            // The pressed light stays on for 0.5 seconds, then signal advances to the next
            // expected entry.
            delay -= Time.deltaTime;
            if (delay < 0f) {
                lightBlau.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                lightRot.SetActive(false);
                mode = 3;
                signal++;
                // Once all runde+1 presses have matched, the buttons lock, a new sequence is
                // generated, and after a 1 second pause mode 1 plays one more signal than before.
                if (signal >= runde+1) {
                    mode = 1;
                    colliderButtonBlau.enabled = false;
                    colliderButtonRot.enabled = false;
                    colliderButtonGelb.enabled = false;
                    colliderButtonGruen.enabled = false;
                    signal = 0;
                    createRandomArray();
                    delay = 1.0f;
                    runde++;
                    // For example, finishing runde 14 (15 presses) makes runde 15, which meets
                    // MAX_ROUNDS-1, so the achievement is set and the game returns to idle.
                    if (runde>=MAX_ROUNDS-1) {
                        GameGlobals.mainGame.steamworks.SetAchievement("ACH_0013_VISO");
                        mode = 0;
                        runde = 0;
                        MasterAudio.sound2DPlay("atariOn", 1f, 0.01f);
                        return;
                    }
                }
            }
        } else if (mode == 5) {  // wrong input from player
            delay -= Time.deltaTime;
            // After the 0.5 second pause showing the pressed light, the fail sound plays and the
            // game goes idle; runde keeps its value until the next start sets it to 0.
            if (delay < 0) {
                if (effectStufe1Enabled == false) {
                    MasterAudio.soundInRoomPlayClipAtPosition("sensoFail", "senso_fail", senso.transform.position, 1f, 0.01f, 13);
                } else {
                    MasterAudio.soundInRoomPlayClipAtPosition("sensoFail", "senso_fail_broken", senso.transform.position, 1f, 0.01f, 13);
                }
                lightBlau.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                lightRot.SetActive(false);
                mode = 0;
            }
        } else if (mode == 10) { // waiting for player to see the senso machine
            // Two clocks run here: inRoomDelay only while the player is in the machine's room, and
            // delay only while the player is elsewhere.
            if (GameGlobals.roomInfo.roomID == sensoRoomList[sensoPos]) {
                inRoomDelay -= Time.deltaTime;
                if (inRoomDelay < 0f) {
                    MasterAudio.sound2DPlayClip("shockRiser", "shock_riser_2s_03", 1f, 0.01f);
                    GameGlobals.hudDisplay.showScreenFlash = true;
                    GameGlobals.hudDisplay.screenFlashValue = 0.2f;
                    // signal counts flashes in mode 11, and a delay of 0 makes the first flash
                    // happen on the next frame.
                    signal = 0;
                    delay = 0.0f;
                    mode = 11;
                }
            } else {
                delay -= Time.deltaTime;
                // Relocation happens only when moveInHouseEnabled is set; otherwise delay just
                // keeps falling.
                if (delay < 0f && moveInHouseEnabled) {
                    // If the machine is currently rendered by any camera, the move is postponed by
                    // 3 to 5 seconds.
                    if ((GameGlobals.roomInfo.roomID == sensoRoomList[sensoPos]) || (senso.GetComponent<Renderer>().isVisible)) {
                        delay = UnityEngine.Random.Range(3f, 5f);
                    } else {
                        int newRoomID = -1;
                        // Up to ten random tries look for a different marker whose room the player
                        // cannot see. The loop stops at the first hit, and if every try fails the
                        // machine stays where it is.
                        for (int i = 0; (i < 10) && (newRoomID == -1); i++) {
                            int newSensoPos = UnityEngine.Random.Range(0, 10);
                            if (newSensoPos != sensoPos) {
                                if (!GameGlobals.roomInfo.isRoomVisibleFromPlayer(sensoRoomList[newSensoPos])) {
                                    newRoomID = sensoRoomList[newSensoPos];
                                    senso.transform.position = sensoPositions[newSensoPos];
                                    senso.transform.rotation = sensoRotations[newSensoPos];
                                    sensoPos = newSensoPos;
                                    // A machine that has just moved needs only 2 to 5 seconds of
                                    // in-room time.
                                    inRoomDelay = UnityEngine.Random.Range(2f, 5f);
                                }
                            }
                        }
                        // The next relocation attempt comes after another minDelay to maxDelay
                        // seconds, 30 to 180 by default.
                        delay = UnityEngine.Random.Range(minDelay, maxDelay);
                    }
                }
            }
        } else if (mode == 11) { // shock success
            delay -= Time.deltaTime;
            if (delay < 0f) {
                lightBlau.SetActive(false);
                lightRot.SetActive(false);
                lightGelb.SetActive(false);
                lightGruen.SetActive(false);
                // Each pass lights one random colour for 0.4 seconds, with a sound placed in the
                // machine's room.
                switch (Random.Range(0, 4)) {
                    case 0:
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonSuperbroken", "senso_blue_superbroken", senso.transform.position, 1, 0.01f, sensoRoomList[sensoPos]);
                        lightBlau.SetActive(true);
                        break;
                    case 1:
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonSuperbroken", "senso_green_superbroken", senso.transform.position, 1, 0.01f, sensoRoomList[sensoPos]);
                        lightGruen.SetActive(true);
                        break;
                    case 2:
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonSuperbroken", "senso_yellow_superbroken", senso.transform.position, 1, 0.01f, sensoRoomList[sensoPos]);
                        lightGelb.SetActive(true);
                        break;
                    case 3:
                        MasterAudio.soundInRoomPlayClipAtPosition("sensoButtonSuperbroken", "senso_red_superbroken", senso.transform.position, 1, 0.01f, sensoRoomList[sensoPos]);
                        lightRot.SetActive(true);
                        break;
                }
                delay = 0.4f;
                signal++;
                // After ten passes the fail sound plays and all lights go out in the same frame,
                // so the tenth light is cleared at once. A repeat scare then needs 500 more
                // seconds in the room, and mode 10 resumes.
                if (signal>=10) {
                    inRoomDelay = 500f;
                    delay = Random.Range(minDelay, maxDelay);
                    MasterAudio.soundInRoomPlayClipAtPosition("sensoFail", "senso_fail_superbroken", senso.transform.position, 1f, 0.01f, sensoRoomList[sensoPos]);
                    lightBlau.SetActive(false);
                    lightRot.SetActive(false);
                    lightGelb.SetActive(false);
                    lightGruen.SetActive(false);
                    mode = 10;
                }
            }
        }
        // Written every frame so GameGlobals always holds the current marker index, which Start
        // reads back.
        GameGlobals.sensoPosition = sensoPos;
	}
}
