/*
 * Handles an Atari cartridge prop that the player can pick up. Start removes the Nightfall
 * cartridge from chapter 10 onward. Otherwise, when the saved GameGlobals.atari2600Cardridge names
 * this cartridge, Start moves it into the console's cartridge slot. In Update, an Interact press
 * on the highlighted cartridge records it as collected, adds its inventory icon and destroys the
 * object.
 */
using UnityEngine;
using Rewired;

public class Atari2600_Cardridge : MonoBehaviour
{
	public enum AtariCardridge { AtariGame01Nightfall, AtariGame02Fragman, AtariGame03Pheenyx };
	public AtariCardridge cardridge;
	private HighlightableObject highlight;
	
	// Use this for initialization
	void Start()
	{
		highlight = gameObject.GetComponent<HighlightableObject>();
		
		// The chapter check comes first, so from chapter 10 on Nightfall is removed even when the
		// save has it in the slot.
		if (cardridge == AtariCardridge.AtariGame01Nightfall && GameGlobals.chapterIndex >= 10)
		{
			Destroy(gameObject);
		}
		else
		{
			// Saved values 1, 2 and 3 stand for Nightfall, Fragman and Pheenyx; && binds tighter
			// than ||, so the unbracketed first pair groups like the others.
			if (GameGlobals.atari2600Cardridge == 1 && cardridge == AtariCardridge.AtariGame01Nightfall || (GameGlobals.atari2600Cardridge == 2 && cardridge == AtariCardridge.AtariGame02Fragman) || (GameGlobals.atari2600Cardridge == 3 && cardridge == AtariCardridge.AtariGame03Pheenyx))
			{
				Transform cardridgePos = GameGlobals.atari2600.GetComponent<Atari2600>().cardridgePos;
				gameObject.transform.parent = cardridgePos;
				gameObject.transform.localEulerAngles = Vector3.zero;
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
			}
		}
	}
	void Update()
	{
		if (highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			MasterAudio.sound2DPlay("takeCardridge", 1.0f, 0.01f);
			
			// Item as Collected
			GameGlobals.itemCollected[gameObject.GetComponent<ItemID>().itemID] = true;
						
			if (cardridge == AtariCardridge.AtariGame01Nightfall)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.AtariGame01Nightfall);
			}
			else if (cardridge == AtariCardridge.AtariGame02Fragman)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.AtariGame02Fragman);
			}
			else if (cardridge == AtariCardridge.AtariGame03Pheenyx)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.AtariGame03Pheenyx);
			}
			
			Destroy(gameObject);
		}
	}
}
