/*
 * Handles the player interacting with a can. A regular can lowers GameGlobals.durst and is
 * consumed. A beer can, or a regular can while durst is below 0.25, only plays a spoken line with
 * quest text. The handle returned for that line is kept in GameGlobals.vocalDrinking, and while it
 * is set this can's collider stays off.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ObjectCan : MonoBehaviour
{
	private HighlightableObject highlight;

	private BoxCollider colliderCan;

	public bool isBeer;

	private void Start()
	{
		highlight = GetComponent<HighlightableObject>();
		colliderCan = GetComponent<BoxCollider>();
	}

	private void Update()
	{
		if (GameGlobals.vocalDrinking != null)
		{
			colliderCan.enabled = false;
		}
		else
		{
			colliderCan.enabled = true;
		}
		if (highlight.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			if (isBeer)
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_12", true);
				GameGlobals.vocalDrinking = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_12, 1f);
				GameGlobals.hudDisplay.questTextSample = GameGlobals.vocalDrinking;
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
			}
			else if (GameGlobals.durst >= 0.25f)
			{
				// Each can removes 0.5, clamped at zero; for example durst 0.3 becomes -0.2 and
				// then 0.
				GameGlobals.durst -= 0.5f;
				if (GameGlobals.durst < 0f)
				{
					GameGlobals.durst = 0f;
				}
				MasterAudio.sound2DPlay("takeCan", 1f, 0.01f);
				GameGlobals.itemCollected[base.gameObject.GetComponent<ItemID>().itemID] = true;
				GameGlobals.cansDrunken++;
				// This is an equality check, so the achievement is requested only on the 26th can.
				if (GameGlobals.cansDrunken == 26)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0011_THIRSTY");
				}
				Object.Destroy(base.gameObject);
			}
			else
			{
				GameGlobals.hudDisplay.showQuestText = true;
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_11", true);
				GameGlobals.vocalDrinking = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_11, 1f);
				GameGlobals.hudDisplay.questTextSample = GameGlobals.vocalDrinking;
				GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
			}
		}
	}
}
