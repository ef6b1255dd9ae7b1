/*
 * Replaces a shadow with particles once the player comes near a marker point, then triggers a
 * screen flash, a scare report and a sound, and removes the whole object two seconds later. Awake
 * caches the marker's world position and destroys the marker, so mode 0 only compares the player
 * against that stored point.
 */
using UnityEngine;

public class ShockShadowExplode : MonoBehaviour {

    public bool reactToFlashlight;
    public int mode;

    public float visiblity;
    public float distVisibility;

    private Renderer shadowRenderer;
    private Vector3 triggerPos;
    private GameObject shadow;
    private GameObject particles;
    private float delay;

    void Awake() {
        visiblity = 0f;

        shadow = transform.Find("shadow").gameObject;
        shadowRenderer = shadow.GetComponent<Renderer>();

        particles = shadow.transform.Find("particles").gameObject;
        particles.SetActive(false);

        GameObject triggerPosGo = transform.Find("triggerPos").gameObject;
        triggerPos = triggerPosGo.transform.position;
        Destroy(triggerPosGo);

        mode = 0;
    }

    void Update() {
        if (mode == 0) { // check if player is near trigger
            var triggerDist = (GameGlobals.player.transform.position - triggerPos).sqrMagnitude;
            // A squared distance below 3 means the player is within about 1.73 m.
            if (triggerDist < 3f) {
                mode = 1;
                // Only the renderer is hidden, so the particles object, a child of the shadow,
                // still shows.
                shadowRenderer.enabled = false;
                particles.SetActive(true);
                GameGlobals.hudDisplay.screenFlashValue = 0.05f;
                GameGlobals.hudDisplay.showScreenFlash = true;
                GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 2f);
                MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_09", 1f, 0.01f);
                delay = 2f;
            }
        } else if (mode == 1) { // wait 2 secs and destroy shadow
            delay -= Time.deltaTime;
            if (delay < 0f) {
                mode = -1;
                Destroy(gameObject);
            }
        }
    }
}
