/*
 * Fireplace that the player lights with matches, that may blow out when wind comes through open
 * windows, and into which the Kreisel and Spieluhr inventory items can be dropped. Mode 99
 * restores the fire from GameGlobals.kaminfeuerActive on the first frame. Mode 0 is unlit, 1 waits
 * for the no-matches message to end, and 2 is burning. Update writes back whether the fire burns
 * every frame.
 */
using UnityEngine;

public class ObjectKamin : MonoBehaviour
{

	/// <summary>
	/// Entries 0 to 2 are read for the blow-out chance, so at least three windows must be assigned.
	/// </summary>
	public ObjectWindow[] windows;

	public bool spieluhrImKamin;
	public bool kreiselImKamin;
	public bool fireIsOn;

	public int mode;

	private HighlightableObject highlightFeuerholz;
	private BoxCollider colliderFeuerholz;
	private GameObject lightObj;

	private Light feuerLight;
	private GameObject feuerParticles;

	private MIVEZOAudioSource feuerSound;

	/// <summary>
	/// Seconds until the next wind check, drawn from 30 to 60 and drawn again after each check.
	/// </summary>
	public float fireOutDelay;

	private GameObject spieluhr;
	private GameObject kreisel;
	 
	void  Start ()
	{
		highlightFeuerholz = this.transform.Find("feuerholz").GetComponent<HighlightableObject>();
		colliderFeuerholz = this.transform.Find("feuerholz").GetComponent<BoxCollider>();

		lightObj = this.transform.Find("light").gameObject;
		feuerLight = lightObj.GetComponent<Light>();

		feuerParticles = this.transform.Find("fireParticles").gameObject;

		feuerSound = this.transform.Find("sound").GetComponent<MIVEZOAudioSource>();

		kreisel = this.transform.Find("kreisel").gameObject;
		spieluhr = this.transform.Find("spieluhr").gameObject;
		kreisel.SetActive(false);
		spieluhr.SetActive(false);

		fireIsOn = false;
		kreiselImKamin = false;
		spieluhrImKamin = false;

		mode = 99;

		fireOutDelay = Random.Range(30.0f, 60.0f);
	}

	 
	void  Update ()
	{

		// Restores the fire without a match or sound cue; the saved flag alone decides between
		// burning and unlit.
		if (mode == 99) 
		{
			if(GameGlobals.kaminfeuerActive)
			{
				fireIsOn = true;
				lightObj.SetActive(true);
				feuerParticles.SetActive(true);
				feuerSound.playNow = true;
				mode = 2;
			}
			else
			{
				fireIsOn = false;
				lightObj.SetActive(false);
				feuerParticles.SetActive(false);
				feuerSound.stopNow = true;
				mode = 0;
			}
		}
		else if (mode == 0) 
		{
			// A selected Kreisel or Spieluhr goes into the fireplace before matches are
			// considered, so that press does not light the fire.
			if (highlightFeuerholz.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
			{
				if(GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Kreisel)
				{
					GameGlobals.inventoryController.releaseInventoryItem(InventoryController.InventoryIcon.Kreisel,-1);
					MasterAudio.sound2DPlay("takeObject", 1, 0.01f);

					kreisel.SetActive(true);
					kreiselImKamin = true;

					GameGlobals.hudDisplay.stopQuestTextNow = true;
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_51");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_51);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
				else if(GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Spieluhr)
				{
					GameGlobals.inventoryController.releaseInventoryItem(InventoryController.InventoryIcon.Spieluhr,-1);
					MasterAudio.sound2DPlay("takeObject", 1, 0.01f);

					spieluhr.SetActive(true);
					spieluhrImKamin = true;

					GameGlobals.hudDisplay.stopQuestTextNow = true;
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_52"); 	
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_52);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
				else if(GameGlobals.matches > 0)
				{
					GameGlobals.matches = GameGlobals.matches - 1;

					MasterAudio.soundPlayAtPosition("matchIgnite", lightObj.transform.position, 1, 0.01f);
					lightObj.SetActive(true);
					feuerParticles.SetActive(true);
					feuerSound.playNow = true;
					fireIsOn = true;
					mode = 2;
				}
				else
				{
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_05"); 
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_05);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
					colliderFeuerholz.enabled = false;
					mode = 1;
				}
			}
		} 
		else if (mode == 1) 
		{
			if(!GameGlobals.hudDisplay.showQuestText)
			{
				colliderFeuerholz.enabled = true;
				mode = 0;
			}
		} 
		else if (mode == 2) 
		{
			// While the fire burns, the items are dropped in the same way; any other press puts
			// the fire out.
			if (highlightFeuerholz.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
			{
				if(GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Kreisel)
				{
					GameGlobals.inventoryController.releaseInventoryItem(InventoryController.InventoryIcon.Kreisel,-1);
					MasterAudio.sound2DPlay("takeObject", 1, 0.01f);

					kreisel.SetActive(true);
					kreiselImKamin = true;

					GameGlobals.hudDisplay.stopQuestTextNow = true;
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_51");
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_51);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
				else if(GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Spieluhr)
				{
					GameGlobals.inventoryController.releaseInventoryItem(InventoryController.InventoryIcon.Spieluhr,-1);
					 MasterAudio.sound2DPlay("takeObject", 1, 0.01f);

					spieluhr.SetActive(true);
					spieluhrImKamin = true;

					GameGlobals.hudDisplay.stopQuestTextNow = true;
					GameGlobals.hudDisplay.showQuestText = true;
					GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_52"); 	
					GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_52);
					GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
				}
				else
				{
					MasterAudio.sound2DPlay("candleBlowout", 1, 0.01f);
					lightObj.SetActive(false);
					feuerParticles.SetActive(false);
					feuerSound.stopNow = true;
					fireIsOn = false;
					mode = 0;
				}
			}
			else
			{
				// The countdown runs only on frames without an Interact on the wood.
				fireOutDelay = fireOutDelay - Time.deltaTime;
				if(fireOutDelay < 0.0f)
				{
					fireOutDelay = Random.Range(30.0f, 60.0f);

					// if window open a bit then chance to blow out
					int percentToBlow = 0;


					// Wind at or below 0.25 gives 0, and then no blow-out can happen, whatever the
					// windows.
					if(GameGlobals.weatherController.globalWindIntensity > 0.90f)
					{
						percentToBlow = 8;
					}
					else if(GameGlobals.weatherController.globalWindIntensity > 0.75f)
					{
						percentToBlow = 7;
					}
					else if(GameGlobals.weatherController.globalWindIntensity > 0.50f)
					{
						percentToBlow = 5;
					}
					else if(GameGlobals.weatherController.globalWindIntensity > 0.25f)
					{
						percentToBlow = 2;
					}

					if(percentToBlow != 0)
					{
						// If every window is shut the sum is 0, which also rules out a blow-out.
						float openValues = windows[0].windowOpenValue + windows[1].windowOpenValue + windows[2].windowOpenValue;

						if(openValues > 0.0f)
						{
							if(openValues >= 1.0f)
							{
								percentToBlow = percentToBlow + 2;
							}
							else if(openValues >= 0.50f)
							{
								percentToBlow = percentToBlow + 1;
							}

							// Random.Range with ints returns 0 to 9, so the fire goes out with
							// chance (percentToBlow + 1) / 10, which is certain from 9 up.
							// Example: wind 0.3 gives 2 and windows summing to 0.6 add 1, so rolls
							// 0 to 3 blow it out, a 40% chance. Wind 0.8 gives 7 and a sum of 1.2
							// adds 2, making 9, so it always goes out.
							if(percentToBlow >= Random.Range(0,10))
							{
								MasterAudio.soundInRoomPlayAtPosition("windGust", lightObj.transform.position, 1, 0.01f, 1);
								lightObj.SetActive(false);
								feuerParticles.SetActive(false);
								feuerSound.stopNow = true;
								fireIsOn = false;
								mode = 0;
							}
						}
					}
				}
			}
		
		}

		// Written every frame after mode 99 has already resolved, so the global matches the fire
		// from the first frame on.
		GameGlobals.kaminfeuerActive = (mode == 2);
	}

}
