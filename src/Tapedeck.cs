// The tape deck (music channel beside radio, C64 and Atari): a tape from the inventory goes in, Interact plays and stops it; tape and play state are saved
using UnityEngine;
using Rewired;

public class Tapedeck : MonoBehaviour
{
	// modes
	// -1 = no power
	// 0 = empty
	// 1 = tape inserted, stopped
	// 2 = playing
	public int mode;

	private HighlightableObject highlightTapedeck;

	private GameObject sound;

	// Sound group of each tape, GameGlobals.tape 1..5 (InventoryIcon Tape01..Tape05)
	private static readonly string[] tapeSounds = { "tape01Northpolyptica", "tape02Nightwatch", "tape03Rock", "tape04Markus", "tape05SyntheticSounds" };


	void Start()
	{
		highlightTapedeck = GetComponent<HighlightableObject>();
		sound = null;

		if (GameGlobals.tape == 0)
			mode = 0;
		else if (GameGlobals.tapedeckActive)
			mode = 2;
		else
			mode = 1;
	}


	void Update()
	{
		if (!GameGlobals.electricalLightEnabled)
		{
			if (sound != null)
			{
				Destroy(sound);
			}
			highlightTapedeck.enabled = false;
			GameGlobals.tapedeckActive = false;
			mode = -1;
			return;
		}

		if (mode == 0)
		{
			if (highlightTapedeck.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				InventoryController.InventoryIcon icon = GameGlobals.inventoryController.selectedInventoryIcon;

				if (icon >= InventoryController.InventoryIcon.Tape01Northpolyptica && icon <= InventoryController.InventoryIcon.Tape05SyntheticSounds)
				{
					GameGlobals.inventoryController.releaseInventoryItem(icon, -1);
					GameGlobals.tape = 1 + (icon - InventoryController.InventoryIcon.Tape01Northpolyptica);

					MasterAudio.soundPlayAtPosition("insertTape", transform.position, 1.0f, 0.01f);
					mode = 1;
				}
			}
		}
		else if (mode == 1)
		{
			if (highlightTapedeck.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("atariOn", transform.position, 1.0f, 0.01f);
				GameGlobals.tapedeckActive = true;
				mode = 2;
			}
		}
		else if (mode == 2)
		{
			if (highlightTapedeck.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("atariOff", transform.position, 1.0f, 0.01f);
				if (sound != null)
				{
					Destroy(sound);
				}
				GameGlobals.tapedeckActive = false;
				mode = 1;
				return;
			}

			// The tape starts over when it has run out
			if (sound == null)
			{
				sound = MasterAudio.soundPlayAtPosition(tapeSounds[GameGlobals.tape - 1], transform.position, 1.0f, 0.01f);
			}
		}
		// The power is back: the deck can be used again, its tape stopped
		else if (mode == -1)
		{
			highlightTapedeck.enabled = true;
			mode = GameGlobals.tape == 0 ? 0 : 1;
		}
	}
}
