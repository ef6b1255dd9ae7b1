using UnityEngine;

public class LightDisableOnPowerfail : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This is checked in Start and on every frame, so the object is gone as soon as electrical
		// light turns off, and it is not restored.
		if (! GameGlobals.electricalLightEnabled)
			Destroy (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (!GameGlobals.electricalLightEnabled)
			Destroy (this.gameObject);
	}
}
