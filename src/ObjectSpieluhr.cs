/*
 * A one-time pickup: Start destroys the object unless chapterToAppear matches
 * GameGlobals.chapterIndex, and otherwise deactivates it, so Update does not run until the object
 * is activated again. On Interact it hides the other pickup prompts on the HUD, marks its ItemID
 * as collected, adds the Spieluhr inventory icon and destroys itself.
 */
using System;
using Rewired;
using UnityEngine;

public class ObjectSpieluhr : MonoBehaviour
{
	public ObjectSpieluhr.FirstAppearanceInChapter chapterToAppear;
	
	private HighlightableObject highlight;
	
	public int mode;
	
	private GameObject currentSample;
	
	public enum FirstAppearanceInChapter
	{
		Chapter1,
		Chapter2,
		Chapter3,
		Chapter4,
		Chapter5,
		Chapter6,
		Chapter7,
		Chapter8,
		Chapter9,
		Chapter10,
		Chapter11,
		Chapter12,
		Chapter13,
		Chapter14,
		Chapter15,
		Chapter16,
		Chapter17,
		Chapter18,
		Chapter19,
		Chapter20
	}
	
	private void Start()
	{
		this.highlight = base.gameObject.GetComponent<HighlightableObject>();
		this.mode = 0;
		// The enum's underlying values run from 0 to 19 in declaration order, so Chapter1 matches
		// chapterIndex 0.
		if ((int)this.chapterToAppear != GameGlobals.chapterIndex)
		{
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		base.gameObject.SetActive(false);
	}
	
	private void Update()
	{
		if (this.mode == 0 && this.highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			MasterAudio.sound2DPlay("takeObject", 1f, 0.01f);
			GameGlobals.hudDisplay.showPickupFlashlight = false;
			GameGlobals.hudDisplay.showPickupBatteries = false;
			GameGlobals.hudDisplay.showPickupKey = false;
			GameGlobals.hudDisplay.showPickupMatches = false;
			GameGlobals.hudDisplay.showPickupPaper = false;
			GameGlobals.hudDisplay.showPickupCandles = false;
			GameGlobals.hudDisplay.pickupFadeValue = 2f;
			GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
			GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Spieluhr);
			UnityEngine.Object.Destroy(base.gameObject);
			this.mode = -1;
		}
	}
}
