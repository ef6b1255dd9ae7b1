/*
 * Each time the player interacts, plays one of four voice lines with matching localized HUD text,
 * cycling from a random starting index chosen in Start. While the returned voice object exists,
 * Update returns early with the collider off, so a new line cannot start over the current one.
 * Each use increments GameGlobals.numVibratorUsage.
 */
using System;
using Rewired;
using UnityEngine;

public class ObjectVibrator : MonoBehaviour
{
	private HighlightableObject highlight;
	
	private GameObject sound;
	
	private BoxCollider colliderVibrator;
	
	private int sampleID;
	
	private void Start()
	{
		this.highlight = base.GetComponent<HighlightableObject>();
		this.colliderVibrator = base.GetComponent<BoxCollider>();
		// Random.Range with int arguments excludes the upper bound, so sampleID is 0 to 3.
		this.sampleID = UnityEngine.Random.Range(0, 4);
	}
	
	private void Update()
	{
		if (this.sound != null)
		{
			this.colliderVibrator.enabled = false;
			return;
		}
		this.colliderVibrator.enabled = true;
		if (this.highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			GameGlobals.hudDisplay.showQuestText = true;
			GameGlobals.numVibratorUsage++;
			// Because this is an equality test, the achievement call happens only on the 25th use,
			// not on later ones.
			if (GameGlobals.numVibratorUsage == 25)
			{
				GameGlobals.mainGame.steamworks.SetAchievement("ACH_0016_VIBRATOR");
			}
			switch (this.sampleID)
			{
			case 0:
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_43", true);
				this.sound = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_43, 1f);
				break;
			case 1:
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_44", true);
				this.sound = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_44, 1f);
				break;
			case 2:
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_45", true);
				this.sound = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_45, 1f);
				break;
			case 3:
				GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_46", true);
				this.sound = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_46, 1f);
				break;
			}
			this.sampleID++;
			if (this.sampleID >= 4)
			{
				this.sampleID = 0;
			}
			GameGlobals.hudDisplay.questTextSample = this.sound;
			GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
		}
	}
}
