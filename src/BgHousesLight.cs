/*
 * Randomly switches the lit windows of a background house. Each of six rooms has an on/off flag,
 * and the flag picks which of two materials goes into that room's slot of the window renderer's
 * material array. Start randomizes every flag and applies them. After that, each update counts
 * down a random 2–30 second delay and then flips one random room. In the menu, the six room light
 * objects are switched along with the materials. Elsewhere, those objects are destroyed at start
 * and only the materials change.
 */
using UnityEngine;

/// <summary>
/// Flackerndes Licht
/// </summary>
public class BgHousesLight : MonoBehaviour {

    #region Public Variables

    public Material matLightsOff;

    public Material matLightsOn;

	public bool lightStatusRoom1 = false;

	public bool lightStatusRoom2 = false;

	public bool lightStatusRoom3 = false;
	
	public bool lightStatusRoom4 = false;
	
	public bool lightStatusRoom5 = false;
	
	public bool lightStatusRoom6 = false;

	/// <summary>
	/// Index into the window renderer's material array for room 1. A value of -1 leaves the room
	/// out, so neither its slot nor its light object is ever touched; the other five indices work
	/// the same way.
	/// </summary>
	public int matIndexRoom1 = -1;
	
	public int matIndexRoom2 = -1;
	
	public int matIndexRoom3 = -1;
	
	public int matIndexRoom4 = -1;
	
	public int matIndexRoom5 = -1;
	
	public int matIndexRoom6 = -1;
	
	/// <summary>
	/// Is this instance the menu, or the main gameplay planet?
	/// If this planet is the menu, all lights are actual light scources.
	/// If this is not the menu, only one light is an actual light scourse (for performance reasons) and all other lights are just faked by the shader.
	/// </summary>
	public bool isMenu;
	
    #endregion

    #region Private Variables

    private Renderer windowRenderer;

    /// <summary>
    /// Working copy of the renderer's material array. Slots are replaced here and the whole array
    /// is written back at the end of updateLightStatus.
    /// </summary>
    private Material[] mats;

	private GameObject lightRoom1;

	private GameObject lightRoom2;

	private GameObject lightRoom3;

	private GameObject lightRoom4;
	
	private GameObject lightRoom5;
	
	private GameObject lightRoom6;

    private float delay;
	
	
	
    #endregion

    #region Main Methods

    protected void Start() {
        ///////
        // Init
        windowRenderer = transform.Find ("fenster").GetComponent<Renderer> ();
		// All six children must exist under these names, since .gameObject on the null that Find
		// returns for a missing child throws.
		lightRoom1 = transform.Find ("lightRoom1").gameObject;
		lightRoom2 = transform.Find ("lightRoom2").gameObject;
		lightRoom3 = transform.Find ("lightRoom3").gameObject;
		lightRoom4 = transform.Find ("lightRoom4").gameObject;
		lightRoom5 = transform.Find ("lightRoom5").gameObject;
		lightRoom6 = transform.Find ("lightRoom6").gameObject;
		// Outside the menu the real lights are removed and only the window materials show lit
		// rooms, so updateLightStatus touches the light objects only when isMenu is set.
		if (! isMenu) {
			Destroy(lightRoom1);
			Destroy(lightRoom2);
			Destroy(lightRoom3);
			Destroy(lightRoom4);
			Destroy(lightRoom5);
			Destroy(lightRoom6);
		}

        mats = windowRenderer.materials;
		
		this.delay = Random.Range (2.0f, 30.0f);
		// Random.Range with int bounds excludes the upper bound, so each room starts on or off
		// with even odds.
		this.lightStatusRoom1 = Random.Range (0, 2) == 0;
		this.lightStatusRoom2 = Random.Range (0, 2) == 0;
		this.lightStatusRoom3 = Random.Range (0, 2) == 0;
		this.lightStatusRoom4 = Random.Range (0, 2) == 0;
		this.lightStatusRoom5 = Random.Range (0, 2) == 0;
		this.lightStatusRoom6 = Random.Range (0, 2) == 0;
        this.updateLightStatus();
    }
	
	/// <summary>
	/// Aktualisiert nach vorgabe die Raumzustände und die Lichter
	/// </summary>
	private void updateLightStatus() {
		if (matIndexRoom1 != -1) {
			if (this.lightStatusRoom1)
            	mats[matIndexRoom1] = this.matLightsOn;
   			else
            	mats[matIndexRoom1] = this.matLightsOff;
		
			// The light object is destroyed when not in the menu, so it may only be switched
			// inside this check.
			if (isMenu) {
				this.lightRoom1.SetActive(this.lightStatusRoom1);
			}
		}
		if (matIndexRoom2 != -1) {
			if (this.lightStatusRoom2)
            	mats[matIndexRoom2] = this.matLightsOn;
   			else
            	mats[matIndexRoom2] = this.matLightsOff;
		
			if (isMenu) {
				this.lightRoom2.SetActive(this.lightStatusRoom2);
			}
		}
		if (matIndexRoom3 != -1) {
			if (this.lightStatusRoom3)
            	mats[matIndexRoom3] = this.matLightsOn;
   			else
            	mats[matIndexRoom3] = this.matLightsOff;

			if (isMenu) {
				this.lightRoom3.SetActive(this.lightStatusRoom3);
			}
		}
		if (matIndexRoom4 != -1) {
			if (this.lightStatusRoom4)
            	mats[matIndexRoom4] = this.matLightsOn;
   			else
            	mats[matIndexRoom4] = this.matLightsOff;

			if (isMenu) {
				this.lightRoom4.SetActive(this.lightStatusRoom4);
			}
			}
		if (matIndexRoom5 != -1) {
			if (this.lightStatusRoom5)
            	mats[matIndexRoom5] = this.matLightsOn;
   			else
            	mats[matIndexRoom5] = this.matLightsOff;

			if (isMenu) {
				this.lightRoom5.SetActive(this.lightStatusRoom5);
			}
		}
		if (matIndexRoom6 != -1) {
			if (this.lightStatusRoom6)
            	mats[matIndexRoom6] = this.matLightsOn;
   			else
            	mats[matIndexRoom6] = this.matLightsOff;

			if (isMenu) {
				this.lightRoom6.SetActive(this.lightStatusRoom6);
			}
		}
        // Renderer.materials hands out a copy of the array, so the replaced slots reach the
        // renderer only through this assignment.
        this.windowRenderer.materials = mats;
	}
	
	/// <summary>
	/// Update menu light status
	/// </summary>
	private void menuUpdate() {
		this.delay -= Time.deltaTime;
		if (this.delay < 0.0f) {
			this.delay = Random.Range (2.0f, 30.0f);
        	// Picks one of the six rooms (0–5, upper bound excluded) and flips only that one, so
        	// at most one window changes per expiry.
        	switch (Random.Range (0, 6)) {
        		case 0:
            		this.lightStatusRoom1 = !this.lightStatusRoom1;
            		break;
        		case 1:
            		this.lightStatusRoom2 = !this.lightStatusRoom2;
            		break;
        		case 2:
            		this.lightStatusRoom3 = !this.lightStatusRoom3;
            		break;
        		case 3:
            		this.lightStatusRoom4 = !this.lightStatusRoom4;
            		break;
        		case 4:
            		this.lightStatusRoom5 = !this.lightStatusRoom5;
            		break;
				case 5:
            		this.lightStatusRoom6 = !this.lightStatusRoom6;
            		break;
			}
	        this.updateLightStatus();			
		}
	}
	
	/// <summary>
	/// Update main game light status
	/// </summary>
	private void mainGameUpdate() {
		this.delay -= Time.deltaTime;
		if (this.delay < 0.0f) {
			this.delay = Random.Range (2.0f, 30.0f);
        	// Same toggling as the menu path; the behaviour differs only in updateLightStatus
        	// skipping the destroyed light objects.
        	switch (Random.Range (0, 6)) {
        		case 0:
            		this.lightStatusRoom1 = !this.lightStatusRoom1;
            		break;
        		case 1:
            		this.lightStatusRoom2 = !this.lightStatusRoom2;
            		break;
        		case 2:
            		this.lightStatusRoom3 = !this.lightStatusRoom3;
            		break;
        		case 3:
            		this.lightStatusRoom4 = !this.lightStatusRoom4;
            		break;
        		case 4:
            		this.lightStatusRoom5 = !this.lightStatusRoom5;
            		break;
				case 5:
            		this.lightStatusRoom6 = !this.lightStatusRoom6;
            		break;
			}
	        this.updateLightStatus();			
		}
	}

    protected void Update() {		
		if (this.isMenu) {
			this.menuUpdate();
		} else {
			this.mainGameUpdate();
		}
	}

    #endregion
}
