/*
 * Plays a small dog barking at a fixed point and, when killEnabled, escalates into a scripted
 * scare. Update walks the integer mode: 0 waits for the next bark or the kill timer, and 1 plays a
 * burst of barks. Modes 2 to 4 play aggressive barks and then two death clips, tied to the player
 * being in room 2. Modes 5 and 6 show a clown once the player looks away. The sound field holds
 * the current clip's object, and each new clip waits until it compares equal to null.
 */
using UnityEngine;

public class ShockSmallDog : MonoBehaviour {

    public bool shockDogKillDone;
    public bool killEnabled;
    public int mode;
    public float delay;
    public float killDelay;
    public float minDelay = 15f;
    public float maxDelay = 60f;
    private int numBarks;
    private GameObject sound;
    private Vector3 pos;
    /// <summary>
    /// Three renderers used as view checks; index 1 also decides whether the player is looking at
    /// the clown.
    /// </summary>
    public Renderer[] refObjects;
    private GameObject clown;
    private float seeClownTime;
    public ObjectWindow windowEsszimmer;

	// Use this for initialization
	void Start () {
        pos = transform.Find("pos").position;
        // The marker's position is cached before the marker is removed.
        Destroy(transform.Find("pos").gameObject);
        mode = 0;
        delay = Random.Range(minDelay, maxDelay);
        killDelay = Random.Range(60f, 180f);
        clown = transform.Find("clown").gameObject;
        clown.SetActive(false);
        if (killEnabled == false) {
            // Without killEnabled the clown is destroyed; modes 5 and 6 are reached only through
            // the kill timer, so they never touch it in that case.
            Destroy(clown);
        }
        // With no clip pending, the first bark in mode 1 starts at once.
        sound = null;
	}
	
	// Update is called once per frame
	void Update () {
        if (mode == 0) { // wait - waiting until next bark
            if (killEnabled) {
                killDelay -= Time.deltaTime;
                // The kill timer runs only in mode 0; once it expires, the ordinary barks give way
                // to the aggressive sequence.
                if (killDelay < 0f) {
                    sound = MasterAudio.soundInRoomPlayAtPosition("smallDogAgressive", pos, 1f, 0.01f, 0);
                    delay = Random.Range(3f, 7f);
                    mode = 2;
                } else {
                    delay -= Time.deltaTime;
                    if (delay < 0) {
                        mode = 1;
                        // The int overload of Random.Range excludes the upper bound, so each burst
                        // is 1 to 4 barks.
                        numBarks = Random.Range(1, 5);
                    }
                }
            } else {
                delay -= Time.deltaTime;
                if (delay < 0) {
                    mode = 1;
                    numBarks = Random.Range(1, 5);
                }
            }
        } else if (mode == 1) {  // playing small bark
            if (sound == null) {
                sound = MasterAudio.soundInRoomPlayAtPosition("smallDog", pos, 1f, 0.01f, 0);
                numBarks--;
                if (numBarks <= 0) {
                    mode = 0;
                    delay = UnityEngine.Random.Range(minDelay, maxDelay);
                }
            }
        } else if (mode == 2) { // playing agressive bark
            if (sound == null) {
                // Room 2 is checked only after the current aggressive bark ends; until then, barks
                // repeat 3 to 7 seconds after each one finishes.
                if (GameGlobals.roomInfo.roomID == 2) {
                    mode = 3;
                } else {
                    delay -= Time.deltaTime;
                    if (delay < 0f) {
                        sound = MasterAudio.soundInRoomPlayAtPosition("smallDogAgressive", pos, 1f, 0.01f, 0);
                        delay = UnityEngine.Random.Range(3f, 7f);
                    }
                }
            }
        } else if (mode == 3) { // play die sound after waiting for Kitchen view
            if (GameGlobals.roomInfo.roomID == 2) {
                if (sound == null) {
                    sound = MasterAudio.soundInRoomPlayClipAtPosition("smallDogKill", "nf_dog_outdoor_die_01", pos, 1f, 0.01f, 0);
                    mode = 4;
                }
            } else {
                // If the player left room 2 before the death clip could start, the aggressive bark
                // loop resumes.
                if (sound == null) {
                    delay = UnityEngine.Random.Range(3f, 7f);
                    mode = 2;
                }
            }
        } else if (mode == 4) { // wait for second sound play snippet
            if (GameGlobals.roomInfo.roomID == 2 && sound == null) {
                sound = MasterAudio.soundInRoomPlayClipAtPosition("smallDogKill", "nf_dog_outdoor_die_02", pos, 1f, 0.01f, 0);
                mode = 5;
            }
        } else if (mode == 5) { // wait for player to look away
            // All three renderers must be out of view, so the window opens and the clown appears
            // unseen.
            if (GameGlobals.roomInfo.roomID == 2 && refObjects[0].isVisible == false && refObjects[1].isVisible == false && refObjects[2].isVisible == false) {
                windowEsszimmer.windowSlamOpen = true;
                clown.SetActive(true);                
                MasterAudio.soundInRoomPlayAtPosition("clownLaughLong", clown.transform.position, 1f, 0.01f, 0);
                delay = 10f;
                seeClownTime = 3f;
                mode = 6;
            }
        } else if (mode == 6) { // wait for player to look at clown, else remove clown
            // Neither timer is reset, so the clown needs 3 seconds of total viewing, possibly
            // split up, and the 10 seconds count down only while it is not seen.
            if (refObjects[1].isVisible) {
                seeClownTime -= Time.deltaTime;
                if (seeClownTime < 0f) {
                    MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_07", 1f, 0.01f);
                    clown.SetActive(false);
                    GameGlobals.hudDisplay.screenFlashValue = 0.5f;
                    GameGlobals.hudDisplay.showScreenFlash = true;
                    GameGlobals.chapterDefines.createLevelEndNotizNow = true;
                    // Mode -1 matches no branch, so the component stays idle from here on.
                    mode = -1;
                }
            } else {
                delay -= Time.deltaTime;
                if (delay < 0) {
                    clown.SetActive(false);
                    mode = -1;
                }
            }
        }
	}
}
