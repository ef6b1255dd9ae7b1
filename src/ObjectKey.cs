/*
 * Collectible key. An Interact press while it is highlighted records its keyID and its ItemID as
 * collected, raises the key count, shows only the key pickup notice, plays a sound and destroys
 * the object.
 */
using UnityEngine;

public class ObjectKey : MonoBehaviour
{

	private HighlightableObject highlight;

	public int keyID = -1; // from 0 to 63

	void Start()
	{
		highlight = gameObject.GetComponent<HighlightableObject>();

		// These checks only log an error; the key stays in play either way.
		if(keyID == -1) 
		{
			Debug.LogError("Key has no ID !!!");
			return;
		}
		else if(keyID >= GameGlobals.MAX_KEYS_TO_SAVE) 
		{
			Debug.LogError("Key ID larger than 63 !!!");
			return;
		}
	}

	void Update() 
	{   

		// Re-enabled every frame, so anything that disables the highlight is undone on the next
		// Update.
		highlight.enabled = true;

		if(highlight.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			if(keyID != -1)
			{
				GameGlobals.collectedKeyList[keyID] = true;
			}

			GameGlobals.keysCollected = GameGlobals.keysCollected + 1;
			MasterAudio.sound2DPlay("takeKey", 1, 0.01f);

			GameGlobals.hudDisplay.showPickupFlashlight = false;
			GameGlobals.hudDisplay.showPickupBatteries = false;
			GameGlobals.hudDisplay.showPickupKey = true;
			GameGlobals.hudDisplay.showPickupMatches = false;
			GameGlobals.hudDisplay.showPickupPaper = false;
			GameGlobals.hudDisplay.showPickupCandles = false;
			GameGlobals.hudDisplay.pickupFadeValue = 2.0f;

			// Needs an ItemID component on the same object.
			GameGlobals.itemCollected[gameObject.GetComponent<ItemID>().itemID] = true;

			Destroy(gameObject);
		}
	}

}
