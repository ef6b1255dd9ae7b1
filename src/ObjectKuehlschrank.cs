/*
 * Turns the fridge's inner light on while the upper door is open and the electricity is on, and
 * off otherwise.
 */
using UnityEngine;
using Rewired;

public class ObjectKuehlschrank : MonoBehaviour
{
	public int mode;
	ObjectFridgeDoor fridgeDoor;
	GameObject licht;

	void Start ()
	{
		// The children are found by these exact names, so renaming either child in the scene
		// breaks this lookup.
		fridgeDoor = transform.Find ("kuehlschrank_tuere_oben").GetComponent<ObjectFridgeDoor> ();
		licht = transform.Find ("light").gameObject;
	}
	

	void Update ()
	{
		// When mode is not 0, the light is left in whatever state it was already in.
		if (mode == 0){
			if (fridgeDoor.mode != 0) {
				if (GameGlobals.electricalLightEnabled) {
					if (!licht.activeInHierarchy) {
						licht.SetActive (true);
					}
				} else {
					if (licht.activeInHierarchy) {
						licht.SetActive (false);
					}
				}
			} else {
				if (licht.activeInHierarchy) {
					licht.SetActive (false);
				}
			}
		}
	}
}
