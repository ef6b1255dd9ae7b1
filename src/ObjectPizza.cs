// The pizza in the kitchen: Interact takes it into the inventory (ObjectHerd bakes it on the oven's tray)
using UnityEngine;
using Rewired;

public class ObjectPizza : MonoBehaviour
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
				GameGlobals.inventoryController.collectInventoryItem (InventoryController.InventoryIcon.Pizza);

				Destroy (this.gameObject);
				return;
			}
		}
	}
}
