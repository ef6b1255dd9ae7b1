// The pliers in the garage: Interact takes them into the inventory (ShockTelefonPolizei repairs the phone's cable with them)
using UnityEngine;
using Rewired;

public class ObjectZange : MonoBehaviour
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
				GameGlobals.inventoryController.collectInventoryItem (InventoryController.InventoryIcon.Zange);

				Destroy (this.gameObject);
				return;
			}
		}
	}
}
