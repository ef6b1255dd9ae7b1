/*
 * Switches a radio between off (mode 0) and on (mode 1) when the player presses Interact while it
 * is highlighted, mirroring the state in GameGlobals.radioActive, the child "light" object and the
 * emission of the renderer's second material. While GameGlobals.electricalLightEnabled is false,
 * Update forces everything off every frame and parks in mode -1. The first frame with power back
 * re-enables highlighting and resumes in mode 0, so the radio comes back off.
 */
using System;
using Rewired;
using UnityEngine;

public class ObjectRadio : MonoBehaviour
{
	public int mode;
	
	private HighlightableObject highlightRadio;
	
	private GameObject licht;
	
	private GameObject sound;
	
	private Renderer radioRenderer;
	
	private void Start()
	{
		this.highlightRadio = base.GetComponent<HighlightableObject>();
		this.licht = base.transform.Find("light").gameObject;
		this.radioRenderer = base.GetComponent<Renderer>();
		if (GameGlobals.radioActive)
		{
			this.mode = 1;
			this.licht.SetActive(true);
			// Only material index 1 carries the emission change; index 0 is left as it is.
			this.radioRenderer.materials[1].SetFloat("_Emission", 1f);
		}
		else
		{
			this.licht.SetActive(false);
			this.radioRenderer.materials[1].SetFloat("_Emission", 0f);
			this.mode = 0;
		}
		this.sound = null;
	}
	
	private void Update()
	{
		if (!GameGlobals.electricalLightEnabled)
		{
			this.radioRenderer.materials[1].SetFloat("_Emission", 0f);
			this.licht.SetActive(false);
			if (this.sound != null)
			{
				UnityEngine.Object.Destroy(this.sound);
			}
			this.highlightRadio.enabled = false;
			GameGlobals.radioActive = false;
			this.mode = -1;
			return;
		}
		if (this.mode == 0)
		{
			if (this.highlightRadio.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.sound2DPlay("atariOn", 1f, 0.01f);
				this.radioRenderer.materials[1].SetFloat("_Emission", 1f);
				this.licht.SetActive(true);
				GameGlobals.radioActive = true;
				this.mode = 1;
				return;
			}
		}
		else if (this.mode == 1)
		{
			if (this.highlightRadio.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.sound2DPlay("atariOff", 1f, 0.01f);
				this.radioRenderer.materials[1].SetFloat("_Emission", 0f);
				this.licht.SetActive(false);
				GameGlobals.radioActive = false;
				if (this.sound != null)
				{
					UnityEngine.Object.Destroy(this.sound);
				}
				this.mode = 0;
				return;
			}
			// Starts the room-bound radio sound again whenever the previous one is null or
			// destroyed, so playback repeats for as long as the radio stays on.
			if (this.sound == null)
			{
				this.sound = MasterAudio.soundInRoomPlayAtPosition("radio", base.transform.position, 1f, 0.01f, 3);
			}
		}
		else if (this.mode == -1)
		{
			this.highlightRadio.enabled = true;
			this.mode = 0;
		}
	}
}
