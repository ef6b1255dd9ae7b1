/*
 * Drives a switchable light whose switch position is kept across scenes in
 * GameGlobals.statusDunstabzug. The lamp lights only while GameGlobals.electricalLightEnabled is
 * true. mode records the switch position whether or not there is power: Start restores it from the
 * global, and Update toggles it on Interact while the schalter is highlighted and writes it back
 * every frame. In mode 1 the light objects follow the power flag, so a power cut darkens the lamp
 * and restored power lights it again without any input.
 */
using UnityEngine;
using HighlightingSystem;
using Rewired;

public class ObjectDunstabzug : MonoBehaviour
{
	public int mode;
	/* 0: light off
	 * 1: light on
	 */

	private GameObject dunstabzugLight;
	/// <summary>
	/// Two alternative lamp models; every branch below activates exactly one of them.
	/// </summary>
	private GameObject lampeAn;
	private GameObject lampeAus;
	private Transform schalter;
	private HighlightableObject highlightSchalter;

	void Start()
	{
		dunstabzugLight = transform.Find("light").gameObject;
		schalter = transform.Find("dunstabzug_schalter");
		lampeAn = transform.Find("dunstabzug_lampe_an").gameObject;
		lampeAus = transform.Find("dunstabzug_lampe_aus").gameObject;

		highlightSchalter = schalter.GetComponent<HighlightableObject>();

		//Setting original status
		lampeAn.SetActive(false);
		lampeAus.SetActive(true);
		// The switch sits at -5 degrees when on and +5 when off, matching the angles Update sets.
		schalter.transform.localEulerAngles = new Vector3(0f, GameGlobals.statusDunstabzug ? -5f : 5f, 0f);
		if(GameGlobals.statusDunstabzug)
		{
			if(GameGlobals.electricalLightEnabled)
			{
				dunstabzugLight.SetActive(true);
				lampeAn.SetActive(true);
				lampeAus.SetActive(false);
				mode = 1;
			}
			else
			{
				dunstabzugLight.SetActive(false);
				lampeAn.SetActive(false);
				lampeAus.SetActive(true);
				mode = 1;
			}
		}
		else
		{
			dunstabzugLight.SetActive(false);
			lampeAn.SetActive(false);
			lampeAus.SetActive(true);
			mode = 0;
		}
	}

	void Update()
	{
		if(mode == 0) //Dunstabzug off
		{
			if(highlightSchalter.currentState)
			{
				if(ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
				{
					// Switching on without power still enters mode 1; only the sound and the lamp
					// objects differ.
					if(GameGlobals.electricalLightEnabled)
					{
						dunstabzugLight.SetActive(true);
						lampeAn.SetActive(true);
						lampeAus.SetActive(false);
						MasterAudio.soundPlayAtPosition("lightswitchOn", gameObject.transform.position, 1f, 0.01f);
					}
					else
					{
						dunstabzugLight.SetActive(false);
						lampeAn.SetActive(false);
						lampeAus.SetActive(true);
						MasterAudio.soundPlayAtPosition("lightswitchDeadOn", gameObject.transform.position, 1f, 0.01f);
					}
					schalter.transform.localEulerAngles = new Vector3(0f, -5f, 0f);
					mode = 1;
				}
			}
		}
		else if(mode == 1) //Dunstabzug on
		{
			// Runs every frame before input, so the lamp follows power changes while the switch is
			// on.
			if(!GameGlobals.electricalLightEnabled && mode == 1 && dunstabzugLight.activeInHierarchy) //Switch light off if electrical light is disabled!
			{
				dunstabzugLight.SetActive(false);
				lampeAn.SetActive(false);
				lampeAus.SetActive(true);
			}
			else if(GameGlobals.electricalLightEnabled && !dunstabzugLight.activeInHierarchy) //Switch light on again when electrical light is back
			{
				dunstabzugLight.SetActive(true);
				lampeAn.SetActive(true);
				lampeAus.SetActive(false);
			}

			if(highlightSchalter.currentState)
			{
				if(ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
				{
					// Both branches leave the lamp dark; only the switch sound depends on power.
					if(GameGlobals.electricalLightEnabled)
					{
						dunstabzugLight.SetActive(false);
						lampeAn.SetActive(false);
						lampeAus.SetActive(true);
						MasterAudio.soundPlayAtPosition("lightswitchOff", gameObject.transform.position, 1f, 0.01f);
					}
					else
					{
						dunstabzugLight.SetActive(false);
						lampeAn.SetActive(false);
						lampeAus.SetActive(true);
						MasterAudio.soundPlayAtPosition("lightswitchDeadOff", gameObject.transform.position, 1f, 0.01f);
					}
					schalter.transform.localEulerAngles = new Vector3(0f, 5f, 0f);
					mode = 0;
				}
			}
		}
		// Written every frame so the global always matches the current switch position.
		GameGlobals.statusDunstabzug = (mode == 1);
	}
}
