/*
 * Lets the player pick up a highlighted battery by pressing Interact on Rewired player 0. Before
 * the flashlight is collected, pressing only shows a hint text. At five or more batteries, it
 * plays a spoken line with matching text instead. Otherwise it removes the object, shows the
 * battery pickup on the HUD, marks the item collected and raises the global battery count.
 */
using UnityEngine;
using Rewired;

public class ObjectBattery : MonoBehaviour {

    private HighlightableObject highlight;

    void Start () {

        // Update reads this every frame without a null check, so the object must carry a
        // HighlightableObject.
        highlight = gameObject.GetComponent<HighlightableObject>();
    }

    void Update() {

        if (!GameGlobals.flashlightCollected) {

            if (highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {

                GameGlobals.hudDisplay.stopQuestTextNow = true;

                GameGlobals.hudDisplay.showQuestText = true;
                GameGlobals.hudDisplay.questTextTime = 3.0f;
                GameGlobals.hudDisplay.questText = Localization.Get("ID_INTRODUCTION_14", true);
            }

            return;
        }

        if (GameGlobals.batteries >= 5) {

            // The showQuestText check stops repeated presses from restarting the voice line while
            // its text is still shown.
            if (highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact") && !GameGlobals.hudDisplay.showQuestText) {

                GameGlobals.hudDisplay.showQuestText = true;
                GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_27", true);

                GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_27, 1f);
                GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
            }

            return;
        }

        if (highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact")) {

            MasterAudio.sound2DPlay("takeBattery", 1f, 0.01f);

            // Destroy takes effect after this frame, so the lines below can still read this
            // object's components.
            Destroy(gameObject);

            GameGlobals.hudDisplay.stopQuestTextNow = true;

            GameGlobals.hudDisplay.showQuestText = true;
            GameGlobals.hudDisplay.questTextTime = 3.0f;
            GameGlobals.hudDisplay.questText = Localization.Get("ID_INTRODUCTION_06", true);
            GameGlobals.hudDisplay.showPickupFlashlight = false;
            GameGlobals.hudDisplay.showPickupBatteries = true;
            GameGlobals.hudDisplay.showPickupKey = false;
            GameGlobals.hudDisplay.showPickupMatches = false;
            GameGlobals.hudDisplay.showPickupPaper = false;
            GameGlobals.hudDisplay.showPickupCandles = false;
            GameGlobals.hudDisplay.pickupFadeValue = 2.0f;

            GameGlobals.itemCollected[gameObject.GetComponent<ItemID>().itemID] = true;

            GameGlobals.batteries++;
        }
    }
}
