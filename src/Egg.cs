/*
 * Handles an egg that the player can pick up, and on load puts the egg saved in
 * GameGlobals.eggInMicrowave back at the microwave's egg position. An Interact press on the
 * highlighted egg marks it collected, adds its inventory icon and destroys the object.
 */
using UnityEngine;
using Rewired;

public class Egg : MonoBehaviour
{
	public enum EggType { Brown01, Brown02, Brown03, White01, White02, White03 };
	public EggType eggtype;
	private HighlightableObject highlight;
	
	// Use this for initialization
	void Start()
	{
		highlight = gameObject.GetComponent<HighlightableObject>();
		
		// Saved values 1 to 6 follow the EggType order, Brown01 to White03, so a match means
		// eggInMicrowave == (int)eggtype + 1, and 0 matches no egg; && binds tighter than ||, so
		// the unbracketed first pair groups like the others.
		if (GameGlobals.eggInMicrowave == 1 && eggtype == EggType.Brown01 || 
			(GameGlobals.eggInMicrowave == 2 && eggtype == EggType.Brown02) || 
			(GameGlobals.eggInMicrowave == 3 && eggtype == EggType.Brown03) || 
			(GameGlobals.eggInMicrowave == 4 && eggtype == EggType.White01) || 
			(GameGlobals.eggInMicrowave == 5 && eggtype == EggType.White02) || 
			(GameGlobals.eggInMicrowave == 6 && eggtype == EggType.White03))
		{
			Transform eggPos = GameGlobals.microwave.GetComponent<ObjectMikrowelle>().eggPos;
			gameObject.transform.parent = eggPos;
			gameObject.transform.localEulerAngles = Vector3.zero;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
		}
	}
	void Update()
	{
		if (highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			MasterAudio.sound2DPlay("takeEgg", 1.0f, 0.01f);
			
			// Item as Collected
			GameGlobals.itemCollected[gameObject.GetComponent<ItemID>().itemID] = true;			
			
			// White eggs continue the inventory numbering, so White01 becomes Egg04White.
			if (eggtype == EggType.Brown01)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Egg01Brown);
			}
			else if (eggtype == EggType.Brown02)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Egg02Brown);
			}
			else if (eggtype == EggType.Brown03)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Egg03Brown);
			}
			else if (eggtype == EggType.White01)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Egg04White);
			}
			else if (eggtype == EggType.White02)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Egg05White);
			}
			else if (eggtype == EggType.White03)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Egg06White);
			}
			
			Destroy(gameObject);
		}
	}
}
