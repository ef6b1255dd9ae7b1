/*
 * Lets the player pick up a candle while holding fewer than 5. The object is destroyed, an
 * introduction quest text shows for 3 seconds with the candle pickup icon, the item is marked
 * collected, and GameGlobals.candles goes up by one. At 5 or more, interacting plays a spoken
 * refusal line instead.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ObjectCandles : MonoBehaviour
{
	private HighlightableObject highlight;

	private void Start()
	{
		highlight = base.gameObject.GetComponent<HighlightableObject>();
	}

	private void Update()
	{
		if (GameGlobals.candles < 5)
		{
			if (highlight.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.sound2DPlay("takeCandle", 1f, 0.01f);
				// Unity's Destroy waits until the end of the frame, so the GetComponent call below
				// still finds the ItemID.
				Object.Destroy(base.gameObject);
				GameGlobals.hudDisplay.stopQuestTextNow = true;
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questTextTime = 3f;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_INTRODUCTION_15", true);
				GameGlobals.hudDisplay.showPickupFlashlight = false;
				GameGlobals.hudDisplay.showPickupBatteries = false;
				GameGlobals.hudDisplay.showPickupKey = false;
				GameGlobals.hudDisplay.showPickupMatches = false;
				GameGlobals.hudDisplay.showPickupPaper = false;
				GameGlobals.hudDisplay.showPickupCandles = true;
				GameGlobals.hudDisplay.pickupFadeValue = 2f;
				GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
				GameGlobals.candles++;
				return;
			}
		}
		else if (!GameGlobals.hudDisplay.showQuestText && highlight.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			// The showQuestText check above stops this line from restarting while quest text is
			// already on screen.
			GameGlobals.hudDisplay.showQuestText = true;
			GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_28", true);
			GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_28, 1f);
			GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
		}
	}
}
