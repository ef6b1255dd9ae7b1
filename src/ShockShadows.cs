/*
 * When enabled, starts every listed animation and then removes only this component; otherwise it
 * destroys the whole object.
 */
using UnityEngine;

public class ShockShadows : MonoBehaviour {

    public bool isEnabled;
    public Animation[] shadowAnims;


	// Use this for initialization
	void Start () {
        if (isEnabled) {
            for (int i = 0; i < shadowAnims.Length; i++) {
                shadowAnims[i].Play();
            }
            Destroy(GetComponent<ShockShadows>());
        } else {
            Destroy(gameObject);
        }
	}
}
