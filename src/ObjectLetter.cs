/*
 * Runs a readable letter as a small state machine driven by mode. Start decides from the chapter
 * whether the letter is destroyed, hidden or left in place. Mode 0 waits for a pickup. Mode 1
 * starts the voiced line for the current text ID. Mode 2 waits for that line's HUD text to close
 * and then either loops back to mode 1 or finishes. Finishing re-enables the player and can
 * activate another object, destroy the letter and open the chapter end.
 */
using UnityEngine;
using Rewired;

public class ObjectLetter : MonoBehaviour
{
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

	public ObjectLetter.FirstAppearanceInChapter chapterToAppear;

	public int roomID = -1;

	public bool appearWhenPlayerIsInRoom;
	public bool enabledChapterEndAfterReading;

	HighlightableObject highlight;
	Renderer letterRenderer;
	BoxCollider letterCollider;
	bool letterIsActivated;
	bool readFirstTime;
	public bool destoryAfterReading;
	public bool autoReadText;

	public string[] textIDs;
	int textIndex;
	public bool hasHeadline;
	public string headlineText;
	public int mode;

	GameObject currentSample;

	public bool activeObjectAfterReading;
	public GameObject objectToActivate;

	void Start ()
	{
		highlight = gameObject.GetComponent<HighlightableObject> ();
		letterRenderer = gameObject.GetComponent<Renderer> ();
		letterCollider = gameObject.GetComponent<BoxCollider> ();

		textIndex = 0;
		mode = 0;

		// A letter from a later chapter is removed. A letter from the current chapter is new and
		// cannot be skipped. A letter from an earlier chapter stays visible with readFirstTime
		// false, so its reading can be cut short.
		if ((int)chapterToAppear > GameGlobals.chapterIndex) {
			readFirstTime = false;
			Destroy (this.gameObject);
		} else if ((int)chapterToAppear == GameGlobals.chapterIndex) {
			readFirstTime = true;
			// This copy stays active but is invisible and cannot be clicked until Update sees the
			// player in roomID.
			if (appearWhenPlayerIsInRoom) {
				letterRenderer.enabled = false;
				letterCollider.enabled = false;
				letterIsActivated = false;
			} else {
				this.gameObject.SetActive (false);
			}
		}
	}

	void Update ()
	{
		if (mode == 0) {
			if (appearWhenPlayerIsInRoom && !letterIsActivated) {
				if (GameGlobals.roomInfo.roomID == roomID) {
					letterRenderer.enabled = true;
					letterCollider.enabled = true;
					letterIsActivated = true;
				}
			}

			// With autoReadText off, pickup only destroys the letter; it does not mark the item as
			// collected.
			highlight.enabled = true;
			if (highlight.currentState) {
				if (ReInput.players.GetPlayer (0).GetButtonDown ("Interact")) {
					MasterAudio.sound2DPlay ("takePaper", 1f, 0.0100000007f);
					GameGlobals.hudDisplay.showPickupFlashlight = false;
					GameGlobals.hudDisplay.showPickupBatteries = false;
					GameGlobals.hudDisplay.showPickupKey = false;
					GameGlobals.hudDisplay.showPickupMatches = false;
					GameGlobals.hudDisplay.showPickupPaper = true;
					GameGlobals.hudDisplay.showPickupCandles = false;
					GameGlobals.hudDisplay.pickupFadeValue = 2f;

					if (autoReadText) {
						GameGlobals.playerDisabled = true;
						if (hasHeadline) {
							GameGlobals.hudDisplay.showHeadline = true;
							GameGlobals.hudDisplay.headlineText = Localization.Get (headlineText, true);
						}
						// The letter is hidden rather than destroyed so that the state machine can
						// keep running while the text plays.
						letterRenderer.enabled = false;
						letterCollider.enabled = false;
						mode = 1;
					} else {
						Destroy (this.gameObject);
						return;
					}
				}
			}
		} else if (mode == 1) {
			// Stops any quest text still showing, so that each line replaces the previous one.
			GameGlobals.hudDisplay.stopQuestTextNow = true;
			currentSample = MasterAudio.vocalPlayByStringname (textIDs [textIndex], 1f);
			GameGlobals.hudDisplay.questTextSample = currentSample;
			GameGlobals.hudDisplay.showQuestText = true;
			GameGlobals.hudDisplay.questTextTime = 3f;
			GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
			GameGlobals.hudDisplay.questText = Localization.Get (textIDs [textIndex], true);
			mode = 2;
		} else if (mode == 2) {
			// Reading can be skipped with Interact or the left mouse button only when this is not
			// the first reading in its own chapter.
			if (!readFirstTime) {
				if (ReInput.players.GetPlayer (0).GetButtonDown ("Interact") || Input.GetMouseButtonDown (0)) {
					GameGlobals.playerDisabled = false;
					GameGlobals.hudDisplay.headlineFadeout = true;
					letterRenderer.enabled = true;
					letterCollider.enabled = true;
					textIndex = 0;
					mode = 0;
					return;
				}
			}
			// The HUD clears showQuestText when the line fades out, and that moves on to the next
			// ID. Example: with two IDs, index 0 plays, then index 1 plays, then textIndex 2
			// reaches the length and reading ends.
			if (!GameGlobals.hudDisplay.showQuestText) {

				textIndex++;
				if (textIndex >= textIDs.Length) {
					GameGlobals.playerDisabled = false;
					GameGlobals.hudDisplay.headlineFadeout = true;

					if (activeObjectAfterReading) {
						if (objectToActivate != null) {
							if (!objectToActivate.activeInHierarchy) {
								objectToActivate.SetActive (true);
							}
						}
					}

					// Only the destroy path marks the item as collected. The other path resets the
					// letter so it can be read again, now skippable.
					if (destoryAfterReading) {
						GameGlobals.itemCollected [gameObject.GetComponent<ItemID> ().itemID] = true;
						Destroy (this.gameObject);
					} else {
						letterRenderer.enabled = true;
						letterCollider.enabled = true;
						textIndex = 0;
						readFirstTime = false;
						mode = 0;
					}

					// This check still runs after Destroy, because destruction is deferred to the
					// end of the frame.
					if ((int)chapterToAppear == GameGlobals.chapterIndex) {
						if (enabledChapterEndAfterReading) {
							GameGlobals.chapterDefines.chapterEndEnabled = true;
						}
					}
					
				} else {
					mode = 1;
				}
			}
		}
	}
}
