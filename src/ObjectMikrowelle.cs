// The kitchen microwave (GameGlobals.microwave): door opens and closes on Interact; an egg from the inventory goes in at eggPos,
// closing the door runs it and the egg bursts; runs and bursts the hamster for ShockHamster
using UnityEngine;
using Rewired;

public class ObjectMikrowelle : MonoBehaviour
{
	// modes
	// 0 = door closed
	// 1 = door opens
	// 2 = door open
	// 3 = door closes
	// 4 = running, until the egg or the hamster inside bursts
	public int mode;

	public Transform eggPos;

	// Egg prefabs in the order of GameGlobals.eggInMicrowave 1..6 (InventoryIcon Egg01Brown..Egg06White)
	public GameObject[] itemEgg;

	public bool doHamsterExplosion;
	public bool hamsterExplosionDone;
	public bool removeExplodedHamster;

	public float runTime = 8.0f;

	private Transform tuere;
	private HighlightableObject highlightTuere;
	private BoxCollider colliderTuere;

	private GameObject hamsterExploded;

	private GameObject sound;

	private float angle;
	private float delay;


	// Eggs look up the microwave in their Start
	void Awake()
	{
		GameGlobals.microwave = gameObject;
		eggPos = transform.Find("eggPos");
	}


	void Start()
	{
		tuere = transform.Find("tuere");
		highlightTuere = tuere.GetComponent<HighlightableObject>();
		colliderTuere = tuere.GetComponent<BoxCollider>();
		colliderTuere.enabled = true;

		hamsterExploded = transform.Find("hamsterExploded").gameObject;
		hamsterExploded.SetActive(false);

		doHamsterExplosion = false;
		hamsterExplosionDone = false;
		removeExplodedHamster = false;
		sound = null;

		if (GameGlobals.statusMikrowelle == 1)
		{
			angle = 90.0f;
			mode = 2;
		}
		else
		{
			angle = 0.0f;
			mode = 0;
		}
		tuere.localEulerAngles = new Vector3(0.0f, angle, 0.0f);
	}


	void Update()
	{
		if (removeExplodedHamster)
		{
			hamsterExploded.SetActive(false);
			hamsterExplosionDone = false;
			removeExplodedHamster = false;
		}

		if (mode == 0)
		{
			if (doHamsterExplosion)
			{
				sound = MasterAudio.soundPlayAtPosition("mikrowelleRun", transform.position, 1.0f, 0.01f);
				colliderTuere.enabled = false;
				delay = runTime;
				mode = 4;
			}
			else if (highlightTuere.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("mikrowelleAuf", transform.position, 1.0f, 0.01f);
				colliderTuere.enabled = false;
				mode = 1;
			}
		}
		else if (mode == 1)
		{
			angle += Time.deltaTime * 120.0f;
			if (angle >= 90.0f)
			{
				angle = 90.0f;
				colliderTuere.enabled = true;
				mode = 2;
			}
			tuere.localEulerAngles = new Vector3(0.0f, angle, 0.0f);
		}
		else if (mode == 2)
		{
			InventoryController.InventoryIcon icon = GameGlobals.inventoryController.selectedInventoryIcon;
			bool eggSelected = icon >= InventoryController.InventoryIcon.Egg01Brown && icon <= InventoryController.InventoryIcon.Egg06White;

			if (eggSelected && eggPos.childCount == 0 && highlightTuere.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				GameGlobals.eggInMicrowave = 1 + (icon - InventoryController.InventoryIcon.Egg01Brown);
				GameObject egg = itemEgg[GameGlobals.eggInMicrowave - 1];
				GameGlobals.inventoryController.releaseInventoryItem(icon, egg.GetComponent<ItemID>().itemID);

				GameObject eggObj = Instantiate<GameObject>(egg);
				eggObj.transform.parent = eggPos;
				eggObj.transform.localEulerAngles = Vector3.zero;
				eggObj.transform.localPosition = Vector3.zero;
				eggObj.transform.localScale = Vector3.one;

				MasterAudio.sound2DPlay("takeObject", 1.0f, 0.01f);
			}
			// An open door shuts by itself when the hamster's turn comes
			else if (doHamsterExplosion || (highlightTuere.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact")))
			{
				MasterAudio.soundPlayAtPosition("mikrowelleZu", transform.position, 1.0f, 0.01f);
				colliderTuere.enabled = false;
				mode = 3;
			}
		}
		else if (mode == 3)
		{
			angle -= Time.deltaTime * 140.0f;
			if (angle <= 0.0f)
			{
				angle = 0.0f;
				colliderTuere.enabled = true;
				mode = 0;

				// Door shut on an egg: it runs (only with power)
				if (eggPos.childCount != 0 && GameGlobals.electricalLightEnabled)
				{
					sound = MasterAudio.soundPlayAtPosition("mikrowelleRun", transform.position, 1.0f, 0.01f);
					colliderTuere.enabled = false;
					delay = runTime;
					mode = 4;
				}
			}
			tuere.localEulerAngles = new Vector3(0.0f, angle, 0.0f);
		}
		else if (mode == 4)
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				if (sound != null)
				{
					Destroy(sound);
				}
				if (doHamsterExplosion)
				{
					MasterAudio.soundPlayAtPosition("hamsterExplosion", transform.position, 1.0f, 0.01f);

					hamsterExploded.SetActive(true);

					doHamsterExplosion = false;
					hamsterExplosionDone = true;
				}

				// The egg is gone for good
				if (eggPos.childCount != 0)
				{
					GameObject egg = eggPos.GetChild(0).gameObject;
					GameGlobals.itemCollected[egg.GetComponent<ItemID>().itemID] = true;
					Destroy(egg);
					MasterAudio.soundPlayAtPosition("eggExplosion", transform.position, 1.0f, 0.01f);
					GameGlobals.explodedEggs = GameGlobals.explodedEggs + 1;
					GameGlobals.eggInMicrowave = 0;
				}

				colliderTuere.enabled = true;
				mode = 0;
			}
		}

		// Egg taken out again
		if (eggPos.childCount == 0)
		{
			GameGlobals.eggInMicrowave = 0;
		}

		GameGlobals.statusMikrowelle = (mode == 1 || mode == 2) ? 1 : 0;
	}
}
