/*
 * Lets the player pick up the flashlight with Interact. The item is marked collected, a sound
 * plays and the object is removed. The HUD shows only the flashlight pickup, and the introduction
 * text appears for two seconds.
 */
using System;
using Rewired;
using UnityEngine;

public class ObjectFlashlight : MonoBehaviour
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
			GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
			MasterAudio.sound2DPlay("takeFlashlight", 1f, 0.01f);
			UnityEngine.Object.Destroy(base.gameObject);
			GameGlobals.hudDisplay.showPickupFlashlight = true;
			GameGlobals.hudDisplay.showPickupBatteries = false;
			GameGlobals.hudDisplay.showPickupKey = false;
			GameGlobals.hudDisplay.showPickupMatches = false;
			GameGlobals.hudDisplay.showPickupPaper = false;
			GameGlobals.hudDisplay.showPickupCandles = false;
			GameGlobals.hudDisplay.pickupFadeValue = 2f;
			GameGlobals.flashlightCollected = true;
			// Picking it up resets the battery count to 0 and battery power to full.
			GameGlobals.batteries = 0;
			GameGlobals.batteryPower = 1f;
			// Cuts off any running quest text before the new one is shown.
			GameGlobals.hudDisplay.stopQuestTextNow = true;
			GameGlobals.hudDisplay.showQuestText = true;
			GameGlobals.hudDisplay.questTextTime = 2f;
			GameGlobals.hudDisplay.questText = Localization.Get("ID_INTRODUCTION_05", true);
		}
	}
}
