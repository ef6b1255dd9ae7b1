/*
 * Picks up the Lappen when it is highlighted and Interact is pressed. It marks the item as
 * collected, adds it to the inventory and destroys the object, without changing any HUD pickup
 * banner.
 */
using UnityEngine;
using Rewired;

public class ObjectLappen : MonoBehaviour
{

	HighlightableObject highlight;

	void Start ()
	{
		highlight = gameObject.GetComponent<HighlightableObject> ();
	}

	void Update ()
	{
		if (highlight.currentState) {
			if (ReInput.players.GetPlayer (0).GetButtonDown ("Interact")) {
				MasterAudio.sound2DPlay ("takeObject", 1f, 0.0100000007f);

				GameGlobals.itemCollected [gameObject.GetComponent<ItemID> ().itemID] = true;
				GameGlobals.inventoryController.collectInventoryItem (InventoryController.InventoryIcon.Lappen);

				Destroy (this.gameObject);
				return;
			}
		}
	}
}
