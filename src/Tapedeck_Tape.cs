// A tape for the tape deck: Interact takes it into the inventory; the tape in the deck (GameGlobals.tape) does not lie in the house as well
using UnityEngine;
using Rewired;

public class Tapedeck_Tape : MonoBehaviour
{
	public enum Tape { Tape01Northpolyptica, Tape02Nightwatch, Tape03Rock, Tape04Markus, Tape05SyntheticSounds };
	public Tape tape;
	private HighlightableObject highlight;
	
	void Start()
	{
		highlight = gameObject.GetComponent<HighlightableObject>();
		
		if (GameGlobals.tape == 1 + (int)tape)
		{
			Destroy(gameObject);
		}
	}
	void Update()
	{
		if (highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			MasterAudio.sound2DPlay("takeObject", 1.0f, 0.01f);
			
			// Item as Collected
			GameGlobals.itemCollected[gameObject.GetComponent<ItemID>().itemID] = true;
			GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Tape01Northpolyptica + (int)tape);
			
			Destroy(gameObject);
		}
	}
}
