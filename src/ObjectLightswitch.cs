/*
 * Toggles a wall switch that controls a set of lamps. Each Interact press on the highlighted
 * switch flips the rocker between two rotations and plays an on or off sound. When the electricity
 * is on and lamps are assigned, it also switches every lamp between ON and OFF. Otherwise only the
 * rocker moves, and the "dead" sounds play instead.
 */
using UnityEngine;
using Rewired;

public class ObjectLightswitch : MonoBehaviour
{
	public GameObject[] lampen;

	bool wippeState;
	HighlightableObject hightlightableObject;
	bool noLights;
	float yAngle;

	void Start ()
	{
		noLights = false;
		// Only the first slot is tested, so an empty array or a null first entry makes the switch
		// purely cosmetic.
		if (lampen.Length == 0) {
			noLights = true;
		} else if (lampen [0] == null) {
			noLights = true;
		}

		hightlightableObject = GetComponent<HighlightableObject> ();
		wippeState = false;
		// The initial Y angle is kept so that each flip changes only the Z rotation, between 0 and
		// 180 degrees.
		yAngle = this.transform.localEulerAngles.y;
	}
	
	void Update ()
	{
		if (hightlightableObject.currentState) {
			if (ReInput.players.GetPlayer (0).GetButtonDown ("Interact")) {
				if (GameGlobals.electricalLightEnabled && !noLights) {

					// Each lamp toggles on its own status, so lamps that start out of step stay
					// out of step. A status other than ON or OFF is left unchanged.
					for (int i = 0; i < lampen.Length; i++) {
						if (lampen [i].GetComponent<ObjectElectricalLight> ().lightStatus == ObjectElectricalLight.LightStatus.OFF) {
							lampen [i].GetComponent<ObjectElectricalLight> ().lightStatus = ObjectElectricalLight.LightStatus.ON;
						} else if (lampen [i].GetComponent<ObjectElectricalLight> ().lightStatus == ObjectElectricalLight.LightStatus.ON) {
							lampen [i].GetComponent<ObjectElectricalLight> ().lightStatus = ObjectElectricalLight.LightStatus.OFF;
						}
					}

					if (!wippeState) {
						wippeState = true;
						this.transform.localEulerAngles = new Vector3 (0f, yAngle, 180f);
						MasterAudio.soundPlayAtPosition ("lightswitchOn", this.gameObject.transform.position, 1f, 0.0100000007f);
					} else {
						wippeState = false;
						this.transform.localEulerAngles = new Vector3 (0f, yAngle, 0f);
						MasterAudio.soundPlayAtPosition ("lightswitchOff", this.gameObject.transform.position, 1f, 0.0100000007f);
					}

				} else {
					if (!wippeState) {
						wippeState = true;
						this.transform.localEulerAngles = new Vector3 (0f, yAngle, 180f);
						MasterAudio.soundPlayAtPosition ("lightswitchDeadOn", this.gameObject.transform.position, 1f, 0.0100000007f);
					} else {
						wippeState = false;
						this.transform.localEulerAngles = new Vector3 (0f, yAngle, 0f);
						MasterAudio.soundPlayAtPosition ("lightswitchDeadOff", this.gameObject.transform.position, 1f, 0.0100000007f);
					}
				}
			}
		}
	}
}
