/*
 * Lets the player pick up this object with Interact. A paper sound plays, the HUD shows only the
 * paper pickup with fade value 2, the item is marked collected and the object is removed.
 */
using System;
using Rewired;
using UnityEngine;

public class ObjectFoto : MonoBehaviour
{
	private HighlightableObject highlight;

	private void Start()
	{
		this.highlight = base.gameObject.GetComponent<HighlightableObject>();
	}

	private void Update()
	{
		this.highlight.enabled = true;
		if (this.highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			MasterAudio.sound2DPlay("takePaper", 1f, 0.01f);
			GameGlobals.hudDisplay.showPickupFlashlight = false;
			GameGlobals.hudDisplay.showPickupBatteries = false;
			GameGlobals.hudDisplay.showPickupKey = false;
			GameGlobals.hudDisplay.showPickupMatches = false;
			GameGlobals.hudDisplay.showPickupPaper = true;
			GameGlobals.hudDisplay.showPickupCandles = false;
			GameGlobals.hudDisplay.pickupFadeValue = 2f;
			GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
