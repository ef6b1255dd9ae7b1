/*
 * Handles picking up a Kreisel item that belongs to a single chapter. In Start, copies made for
 * any other chapter are destroyed. The copy for the current chapter is deactivated, so its Update
 * runs only after other code reactivates it. While highlighted, an Interact press plays the pickup
 * sound and clears every HUD pickup banner. It then marks the item's ItemID as collected, adds the
 * Kreisel icon to the inventory and destroys the object.
 */
using UnityEngine;
using Rewired;

public class ObjectKreisel : MonoBehaviour
{
	public enum FirstAppearanceInChapter
	{
		Chapter1,
		Chapter2,
		Chapter3,
		Chapter4,
		Chapter5,
		Chapter6,
		Chapter7,
		Chapter8,
		Chapter9,
		Chapter10,
		Chapter11,
		Chapter12,
		Chapter13,
		Chapter14,
		Chapter15,
		Chapter16,
		Chapter17,
		Chapter18,
		Chapter19,
		Chapter20
	}

	public ObjectKreisel.FirstAppearanceInChapter chapterToAppear;

	HighlightableObject highlight;

	public int mode;

	GameObject currentSample;

	void Start ()
	{
		highlight = gameObject.GetComponent<HighlightableObject> ();
		mode = 0;

		// The enum's order matters: Chapter1 casts to 0, so it matches a chapterIndex of 0.
		if ((int)chapterToAppear != GameGlobals.chapterIndex) {
			Destroy (this.gameObject);
		} else {
			this.gameObject.SetActive (false);
		}
	}
	

	void Update ()
	{
		if (mode == 0) {
			if (highlight.currentState) {
				if (ReInput.players.GetPlayer (0).GetButtonDown ("Interact")) {
					MasterAudio.sound2DPlay ("takeObject", 1f, 0.0100000007f);
					GameGlobals.hudDisplay.showPickupFlashlight = false;
					GameGlobals.hudDisplay.showPickupBatteries = false;
					GameGlobals.hudDisplay.showPickupKey = false;
					GameGlobals.hudDisplay.showPickupMatches = false;
					GameGlobals.hudDisplay.showPickupPaper = false;
					GameGlobals.hudDisplay.showPickupCandles = false;
					GameGlobals.hudDisplay.pickupFadeValue = 2f;

					GameGlobals.itemCollected [gameObject.GetComponent<ItemID> ().itemID] = true;

					GameGlobals.inventoryController.collectInventoryItem (InventoryController.InventoryIcon.Kreisel);

					Destroy (this.gameObject);
					// Destroy takes effect at the end of the frame, so mode -1 keeps the pickup
					// branch from running again before then.
					mode = -1;
				} 
			}
		}
	}
}
