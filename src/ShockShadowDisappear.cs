/*
 * Fades a shadow's material alpha according to the flashlight state and the player's distance. The
 * alpha is 0.75 times two factors. The first is visiblity, which with reactToFlashlight drops to 0
 * while the flashlight is on and otherwise rises by 0.5 per second up to 1. The second is
 * distVisibility.
 */
using UnityEngine;

public class ShockShadowDisappear : MonoBehaviour {

    public bool reactToFlashlight;

    public float visiblity;
    public float distVisibility;

	void Awake () {
        visiblity = 0f;
	}
	
	void Update () {
        if (reactToFlashlight) {
            if (GameGlobals.flashlightActive) {
                visiblity = 0f;
            } else {
                visiblity += Time.deltaTime * 0.5f;
                if (visiblity >= 1f) {
                    visiblity = 1f;
                }
            }
        } else {
            visiblity = 1f;
        }

        // Within 8 m (squared distance 64) the factor rises linearly from 0 at 3 m to 1 at 8 m; at
        // 5.5 m it is (5.5 - 3) / 5 = 0.5.
        if ((GameGlobals.player.transform.position - gameObject.transform.position).sqrMagnitude < 64.0f) {
            var dist = Vector3.Distance(GameGlobals.player.transform.position, gameObject.transform.position);
            if (dist > 3f) {
                distVisibility = (dist - 3f) / 5f;
            } else {
                distVisibility = 0f;
            }
        } else {
            distVisibility = 1f;
        }

        GetComponent<Renderer>().materials[0].SetColor("_Color", new Color(0.8f, 0.8f, 0.8f, 0.75f * visiblity * distVisibility));
	}
}
