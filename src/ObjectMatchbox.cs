/*
 * Handles picking up matches, with the carried count capped at 10. When the count is already full,
 * Interact only plays a spoken line, and only if no quest text is showing. Otherwise Interact or a
 * left click adds five matches, shows a message and the matches pickup banner, and destroys the
 * box unless dontDestroyOnCollect is set.
 */
using UnityEngine;
using Rewired;

public class ObjectMatchbox : MonoBehaviour
{
	HighlightableObject highlight;
	public bool dontDestroyOnCollect;

	void Start ()
	{
		highlight = GetComponent<HighlightableObject> ();
	}
	

	void Update ()
	{	
		if (GameGlobals.matches >= 10) {
			if (highlight.currentState) {
				if (ReInput.players.GetPlayer (0).GetButtonDown ("Interact")) {
					if (!GameGlobals.hudDisplay.showQuestText) {
						GameGlobals.hudDisplay.showQuestText = true;
						GameGlobals.hudDisplay.questText = Localization.Get ("ID_WIFE_26", true);
						GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay (VocalManager.VocalSample.ID_WIFE_26, 1f);
						GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					}
				}
			}
		} else {
			if (highlight.currentState) {
				if (ReInput.players.GetPlayer (0).GetButtonDown ("Interact") || Input.GetKeyDown (KeyCode.Mouse0)) {
			
					// Any current quest text is cut off first, so the pickup message always
					// appears.
					GameGlobals.hudDisplay.stopQuestTextNow = true;
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questTextTime = 3f;
					GameGlobals.hudDisplay.questText = Localization.Get ("ID_INTRODUCTION_13", true);

					MasterAudio.sound2DPlay ("takeMatchbox", 1f, 0.0100000007f);

					// The new count is clamped at 10. Example: 7 + 5 = 12, which is stored as 10.
					GameGlobals.matches += 5;
					if (GameGlobals.matches >= 10) {
						GameGlobals.matches = 10;
					}

					GameGlobals.hudDisplay.showPickupFlashlight = false;
					GameGlobals.hudDisplay.showPickupBatteries = false;
					GameGlobals.hudDisplay.showPickupKey = false;
					GameGlobals.hudDisplay.showPickupMatches = true;
					GameGlobals.hudDisplay.showPickupPaper = false;
					GameGlobals.hudDisplay.showPickupCandles = false;
					GameGlobals.hudDisplay.pickupFadeValue = 2f;

					// A box that is kept is not marked as collected, so it can be taken from again
					// each time the count drops below 10.
					if (!dontDestroyOnCollect) {
						GameGlobals.itemCollected [gameObject.GetComponent<ItemID> ().itemID] = true;
						Destroy (this.gameObject);
					}
					return;
				}
			}
		}
	}
}
