using UnityEngine;

public class CurtainController : MonoBehaviour {

	private float xFactor = 1.0f;
	private float zFactor = 1.0f;

	public ObjectWindow window;

	private Cloth curtainMain; // relevant main curtain cloth
	
	public bool negateX;
	public bool negateZ;

	void Start () {
		this.curtainMain = this.gameObject.GetComponent<Cloth> ();
		if (negateX)
			xFactor = -1.0f;
		if (negateZ) 
			zFactor = -1.0f;
	}
	
	void Update () {
		// The cloth simulation runs only outside room 0.
		this.curtainMain.enabled = (! (GameGlobals.roomInfo.roomID == 0));
		
		// Below an openness of 0.1 the wind is cut off. Above it, x reaches full strength at an
		// openness of 0.5. Example: wind 0.4 and openness 0.3 give x = 0.5 * 0.6 = 0.3 and z = 0.5
		// * 0.3 = 0.15.
		if (window.windowOpenValue <= 0.1f)
			curtainMain.externalAcceleration = new Vector3(0.0f, 0.0f, 0.0f);
		else {
			// x-richtung: wird an und aus gestellt, je nach window-stellung
			// z-richtung: wird kontinuierlich angepasst, je nach window-stellung
			curtainMain.externalAcceleration = new Vector3 (
				(GameGlobals.weatherController.globalWindIntensity+0.1f)* Mathf.Clamp01(window.windowOpenValue*2.0f) * this.xFactor, 
				0.0f,
				(GameGlobals.weatherController.globalWindIntensity+0.1f)*window.windowOpenValue * this.zFactor);
		}
	}
}
