/*
 * Lets the player pick up an axe. When it is highlighted and Interact is pressed, the item is
 * marked collected by its ItemID, a sound plays, every HUD pickup icon flag is cleared and the
 * object is destroyed.
 */
using System;
using Rewired;
using UnityEngine;
using Object = UnityEngine.Object;

public class ObjectAxe : MonoBehaviour
{
	private HighlightableObject highlight;

	private void Start()
	{
		highlight = base.gameObject.GetComponent<HighlightableObject>();
	}

	private void Update()
	{
		// The highlight is re-enabled every frame, before its state is read.
		highlight.enabled = true;
		if (highlight.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
			MasterAudio.sound2DPlay("takeAxe", 1f, 0.01f);
			GameGlobals.hudDisplay.showPickupFlashlight = false;
			GameGlobals.hudDisplay.showPickupBatteries = false;
			GameGlobals.hudDisplay.showPickupKey = false;
			GameGlobals.hudDisplay.showPickupMatches = false;
			GameGlobals.hudDisplay.showPickupPaper = false;
			GameGlobals.hudDisplay.showPickupCandles = false;
			GameGlobals.hudDisplay.pickupFadeValue = 2f;
			Object.Destroy(base.gameObject);
		}
	}
}
