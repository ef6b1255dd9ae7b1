/*
 * Makes a mirror tip forward while the player is in its room and, after the player pushes it back,
 * can briefly switch its material to a specified cubemap. Update steps through mode in order: a
 * random wait, a 4 second in-room wait, a wait until the mirror is rendered, the fall, the
 * player's press, the rise and the optional cubemap flash. It ends at -1, where nothing runs.
 */
using UnityEngine;

public class ShockSpiegelSchlafzimmer : MonoBehaviour {

    public Transform spiegel;
    private HighlightableObject highlightSpiegel;
    private BoxCollider colliderSpiegel;
    public int roomID;
    public bool clownEnabled;

    public float delay;
    public float minDelay = 60f;
    public float maxDelay = 180f;
    public int mode;
    private float angle;
    private Renderer spiegelRenderer;

	void Start () {
        mode = 0;
        // Only the x angle is kept, and the writes in modes 3 and 5 set y and z to zero.
        angle = spiegel.transform.localEulerAngles.x;
        delay = Random.Range(minDelay, maxDelay);
        spiegelRenderer = spiegel.GetComponent<Renderer>();
        colliderSpiegel = spiegel.GetComponent<BoxCollider>();
        highlightSpiegel = spiegel.GetComponent<HighlightableObject>();
        // The collider is on only between the end of the fall and the player's press, so the
        // mirror can be used only while tipped.
        colliderSpiegel.enabled = false;
    }

    void Update() {
        if (mode == 0) { // waiting until mirror should fall
            delay -= Time.deltaTime;
            if (delay < 0f) {
                // Once the random wait is over, it keeps waiting until the player is in roomID.
                if (GameGlobals.roomInfo.roomID == roomID) {
                    delay = 4f;
                    mode = 1;
                }
            }
        } else if (mode == 1) { // trigger checking
            // The 4 second countdown pauses whenever the player is in another room.
            if (GameGlobals.roomInfo.roomID == roomID) {
                delay -= Time.deltaTime;
                if (delay < 0f) {
                    mode = 2;
                }
            }
        } else if (mode == 2) { // wait until spiegel is visible
            // Renderer.isVisible is true when any camera renders the mirror, so the fall starts in
            // view.
            if (spiegelRenderer.isVisible) {
                mode = 3;
                MasterAudio.soundInRoomPlayAtPosition("mirrorDown", spiegel.position, 1f, 0.01f, roomID);
            }
        } else if (mode == 3) { // let spiegel fall down
            // At 45 degrees per second, a fall from 0 to below -10 takes about 0.23 seconds.
            angle -= Time.deltaTime * 45f;
            if (angle < -10f) {
                colliderSpiegel.enabled = true;
                mode = 4;
            }
            spiegel.transform.localEulerAngles = new Vector3(angle, 0f, 0f);
        } else if (mode == 4) { // wait until player interacts with spiegel
            if (highlightSpiegel.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {
                mode = 5;
                MasterAudio.soundInRoomPlayAtPosition("mirrorUp", spiegel.position, 1f, 0.01f, roomID);
                colliderSpiegel.enabled = false;
            }
        } else if (mode == 5) { // let spiegel go up with a clown inside
            angle += Time.deltaTime * 30f;
            // At 30 degrees per second, rising from about -10 to 4.4 takes about 0.48 seconds.
            if (angle >= 4.4f) {
                if (clownEnabled) {
                    // The shader flag switches to the specified cubemap for 0.25 seconds, and mode
                    // 6 switches it back.
                    spiegelRenderer.materials[0].SetFloat("_useSpecifiedCubemap", 1f);
                    delay = 0.25f;
                    GameGlobals.hudDisplay.showScreenFlash = true;
                    GameGlobals.hudDisplay.screenFlashValue = 0.6f;
                    MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_01", 1f, 0.01f);
                    mode = 6;
                } else {
                    mode = -1;
                }
            }
            spiegel.transform.localEulerAngles = new Vector3(angle, 0f, 0f);
        } else if (mode == 6) { // wait for clown to fade back out
            delay -= Time.deltaTime;
            if (delay < 0f) {
                spiegelRenderer.materials[0].SetFloat("_useSpecifiedCubemap", 0f);
                mode = -1;
            }
        }
    }
}
