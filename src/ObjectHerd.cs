/*
 * Models a stove with an oven and four hot plates. Start restores the switch and pizza state from
 * GameGlobals, and the player toggles the switches and opens or closes the oven door with the
 * Interact button. All visual changes go through setStatus, which derives the lamps, knob angles,
 * oven sound and oven light from the five on/off flags plus the global power flag. Update runs a
 * door state machine held in mode and advances the baking timer. It also writes the switch states,
 * pizza status and timer back to GameGlobals every frame, which is what Start reads the next time.
 */
using UnityEngine;

public class ObjectHerd : MonoBehaviour
{

	/// <summary>
	/// Child models for the three pizza stages; the stage changes in Update hide the old model and
	/// show the next.
	/// </summary>
	private GameObject pizzaUnfertig;
	private GameObject pizzaFertig;
	private GameObject pizzaVerbrannt;

	/// <summary>
	/// Oven contents. None to Pizza_verbrannt map to GameGlobals.pizzaBackofenStatus 0 to 3 at the
	/// end of Update; Hamster has no code there, so while it is inside the global keeps its
	/// previous value.
	/// </summary>
	public enum ObjectInOfen
	{
		None,
		Pizza_unfertig,
		Pizza_fertig,
		Pizza_verbrannt,
		Hamster
	}

	/// <summary>
	/// Door state: 0 closed and idle, 1 opening, 2 open, 3 closing, 99 the first Update after
	/// Start, which refreshes the visuals once and drops to 0.
	/// </summary>
	public int mode;

	public ObjectHerd.ObjectInOfen objectInOfen;

	private Transform schalterBackofen;
	private Transform schalterHerdplatte1;
	private Transform schalterHerdplatte2;
	private Transform schalterHerdplatte3;
	private Transform schalterHerdplatte4;

	private Transform backofenTuere;

	private HighlightableObject highlightBackofenGriff;

	private HighlightableObject highlightSchalterBackofen;
	private HighlightableObject highlightSchalterHerdplatte1;
	private HighlightableObject highlightSchalterHerdplatte2;
	private HighlightableObject highlightSchalterHerdplatte3;
	private HighlightableObject highlightSchalterHerdplatte4;

	/// <summary>
	/// Handle collider, switched off while the door moves so the handle cannot be clicked
	/// mid-swing.
	/// </summary>
	private BoxCollider colliderBackofenGriff;

	private GameObject lampeBackofenAn;
	private GameObject lampeBackofenAus;
	private GameObject lampeHerdplatte1An;
	private GameObject lampeHerdplatte1Aus;
	private GameObject lampeHerdplatte2An;
	private GameObject lampeHerdplatte2Aus;
	private GameObject lampeHerdplatte3An;
	private GameObject lampeHerdplatte3Aus;
	private GameObject lampeHerdplatte4An;
	private GameObject lampeHerdplatte4Aus;

	private bool backOfenAn;
	private bool herdplatte1An;
	private bool herdplatte2An;
	private bool herdplatte3An;
	private bool herdplatte4An;

	/// <summary>
	/// Door angle in degrees about the local x axis, kept between 0 (shut) and 50 (open).
	/// </summary>
	private float angleBackofen;
	/// <summary>
	/// Local rotation given to a knob that is on; knobs that are off go back to zero.
	/// </summary>
	private Vector3 schalterAnAngle;

	/// <summary>
	/// Power state seen last frame; schalter compares it with the global so that setStatus runs
	/// only when power changes.
	/// </summary>
	private bool lastFrameElectricLightEnabled;

	private MIVEZOAudioSource soundBackofen;

	private GameObject backofenLicht;

	private HighlightableObject highlightBackblech;
	/// <summary>
	/// Tray collider, disabled whenever something is placed and re-enabled by
	/// setBackofenInhalt(None).
	/// </summary>
	private BoxCollider colliderBackblech;

	/// <summary>
	/// Seconds of baking, copied from GameGlobals in Start and written back every frame; a raw
	/// pizza becomes done at 600 and burnt at 900.
	/// </summary>
	public float pizzaBakingTime;

	void  Start()
	{
		GameGlobals.objectHerd = GetComponent<ObjectHerd>();

		highlightBackblech = this.transform.Find("backblech").GetComponent<HighlightableObject>();
		colliderBackblech = this.transform.Find("backblech").GetComponent<BoxCollider>();

		pizzaUnfertig = this.transform.Find("pizza_unfertig").gameObject;
				pizzaFertig = this.transform.Find("pizza_fertig").gameObject;
				pizzaVerbrannt = this.transform.Find("pizza_verbrannt").gameObject;

				// All three stages start hidden; the status check below shows at most one of them.
				pizzaFertig.SetActive(false);
				pizzaUnfertig.SetActive(false);
				pizzaVerbrannt.SetActive(false);

				pizzaBakingTime = GameGlobals.pizzaBakingTime;

		objectInOfen = ObjectInOfen.None;
		// Restores the saved contents: status 1, 2 or 3 shows the raw, done or burnt pizza and
		// locks the tray; 0 or any other value leaves the oven empty with the tray collider
		// untouched.
		if (GameGlobals.pizzaBackofenStatus == 1) 
		{
			pizzaUnfertig.SetActive(true);
			objectInOfen = ObjectInOfen.Pizza_unfertig;
			colliderBackblech.enabled = false;
		} 
		else if (GameGlobals.pizzaBackofenStatus == 2) 
		{
			pizzaFertig.SetActive(true);
			objectInOfen = ObjectInOfen.Pizza_fertig;
			colliderBackblech.enabled = false;
		} 
		else if (GameGlobals.pizzaBackofenStatus == 3) 
		{
			pizzaVerbrannt.SetActive(true);
			objectInOfen = ObjectInOfen.Pizza_verbrannt;
			colliderBackblech.enabled = false;
		}

		backOfenAn = GameGlobals.statusBackofen;
				herdplatte1An = GameGlobals.statusHerdplatte1;
				herdplatte2An = GameGlobals.statusHerdplatte2;
				herdplatte3An = GameGlobals.statusHerdplatte3;
				herdplatte4An = GameGlobals.statusHerdplatte4;

		schalterBackofen = this.transform.Find("schalter_backofen");
				schalterHerdplatte1 = this.transform.Find("schalter_herdplatte1");
				schalterHerdplatte2 = this.transform.Find("schalter_herdplatte2");
				schalterHerdplatte3 = this.transform.Find("schalter_herdplatte3");
				schalterHerdplatte4 = this.transform.Find("schalter_herdplatte4");

				highlightSchalterBackofen = schalterBackofen.GetComponent<HighlightableObject>();
				highlightSchalterHerdplatte1 = schalterHerdplatte1.GetComponent<HighlightableObject>();
				highlightSchalterHerdplatte2 = schalterHerdplatte2.GetComponent<HighlightableObject>();
				highlightSchalterHerdplatte3 = schalterHerdplatte3.GetComponent<HighlightableObject>();
				highlightSchalterHerdplatte4 = schalterHerdplatte4.GetComponent<HighlightableObject>();

		backofenTuere = this.transform.Find("backofen_tuere");
		// The handle is a child of the door, so it turns with backofenTuere.
		highlightBackofenGriff = backofenTuere.transform.Find("griff_backofen").GetComponent<HighlightableObject>();
				colliderBackofenGriff = backofenTuere.transform.Find("griff_backofen").GetComponent<BoxCollider>();

				angleBackofen = 0; 

		lampeBackofenAn = this.transform.Find("backofen_lampe_an").gameObject;
				lampeBackofenAus = this.transform.Find("backofen_lampe_aus").gameObject;
				lampeHerdplatte1An = this.transform.Find("herdplatte1_lampe_an").gameObject;
				lampeHerdplatte1Aus = this.transform.Find("herdplatte1_lampe_aus").gameObject;
				lampeHerdplatte2An = this.transform.Find("herdplatte2_lampe_an").gameObject;
				lampeHerdplatte2Aus = this.transform.Find("herdplatte2_lampe_aus").gameObject;
				lampeHerdplatte3An = this.transform.Find("herdplatte3_lampe_an").gameObject;
				lampeHerdplatte3Aus = this.transform.Find("herdplatte3_lampe_aus").gameObject;
				lampeHerdplatte4An = this.transform.Find("herdplatte4_lampe_an").gameObject;
				lampeHerdplatte4Aus = this.transform.Find("herdplatte4_lampe_aus").gameObject;

		schalterAnAngle = new Vector3(0, 0, 55);

		lastFrameElectricLightEnabled = GameGlobals.electricalLightEnabled;

		soundBackofen = GetComponent<MIVEZOAudioSource>();

		backofenLicht = this.transform.Find("backofenLicht").gameObject;

		// Applies the restored flags straight away; mode 99 makes Update apply them once more on
		// the first frame.
		setStatus();

		mode = 99; 

	}

	void setStatus()
	{
		// Each on-lamp needs both its switch and mains power. The off-lamp reads back the
		// on-lamp's activeInHierarchy, so while the stove is active exactly one lamp of each pair
		// shows. Example: an oven switched on during a power cut shows its off-lamp.
		lampeBackofenAn.SetActive(backOfenAn & GameGlobals.electricalLightEnabled);
				lampeBackofenAus.SetActive(!lampeBackofenAn.activeInHierarchy);

				lampeHerdplatte1An.SetActive(herdplatte1An & GameGlobals.electricalLightEnabled);
				lampeHerdplatte1Aus.SetActive(!lampeHerdplatte1An.activeInHierarchy);

				lampeHerdplatte2An.SetActive(herdplatte2An & GameGlobals.electricalLightEnabled);
				lampeHerdplatte2Aus.SetActive(!lampeHerdplatte2An.activeInHierarchy);

				lampeHerdplatte3An.SetActive(herdplatte3An & GameGlobals.electricalLightEnabled);
				lampeHerdplatte3Aus.SetActive(!lampeHerdplatte3An.activeInHierarchy);

				lampeHerdplatte4An.SetActive(herdplatte4An & GameGlobals.electricalLightEnabled);
				lampeHerdplatte4Aus.SetActive(!lampeHerdplatte4An.activeInHierarchy);

				// The knob angle follows only the switch flag and not power, so a knob stays
				// turned while the power is out.
				if (backOfenAn) 
				{
						schalterBackofen.transform.localEulerAngles = schalterAnAngle;
				} 
				else 
				{
						schalterBackofen.transform.localEulerAngles = Vector3.zero;
				}

				if (herdplatte1An) 
				{
						schalterHerdplatte1.transform.localEulerAngles = schalterAnAngle;
				} 
				else 
				{
						schalterHerdplatte1.transform.localEulerAngles = Vector3.zero;
				}
		
				if (herdplatte2An) 
				{
						schalterHerdplatte2.transform.localEulerAngles = schalterAnAngle;
				} 
				else 
				{
						schalterHerdplatte2.transform.localEulerAngles = Vector3.zero;
				}

				if (herdplatte3An) 
				{
						schalterHerdplatte3.transform.localEulerAngles = schalterAnAngle;
				} 
				else 
				{
						schalterHerdplatte3.transform.localEulerAngles = Vector3.zero;
				}

				if (herdplatte4An) 
				{
						schalterHerdplatte4.transform.localEulerAngles = schalterAnAngle;
				} 
				else 
				{
						schalterHerdplatte4.transform.localEulerAngles = Vector3.zero;
				}

				// The hum and inner light need power as well as the oven switch; otherwise the
				// source gets its stop flag and the light is hidden.
				if (backOfenAn && GameGlobals.electricalLightEnabled) 
				{
						soundBackofen.playNow = true;
						backofenLicht.SetActive(true);
				} 
				else 
				{
						soundBackofen.stopNow = true;
						backofenLicht.SetActive(false);
				}
	}

	/// <summary>
	/// Pizza_unfertig shows the raw model and locks the tray. Hamster locks the tray, snaps the
	/// door shut without animation if it is not closed and idle, and turns the oven on. None clears
	/// the contents and unlocks the tray. Pizza_fertig and Pizza_verbrannt match no branch and
	/// change nothing.
	/// </summary>
	public void setBackofenInhalt(ObjectHerd.ObjectInOfen objectToPlace)
	{
		if (objectToPlace == ObjectInOfen.Pizza_unfertig) 
		{
			objectInOfen = ObjectInOfen.Pizza_unfertig;
			pizzaUnfertig.SetActive(true);
			colliderBackblech.enabled = false;
		} 
		else if (objectToPlace == ObjectInOfen.Hamster) 
		{
			objectInOfen = ObjectInOfen.Hamster;
			colliderBackblech.enabled = false;

			// Any door state other than 0, including mid-swing, is cut short: angle 0, handle
			// enabled, mode 0.
			if(mode != 0)
			{
				angleBackofen = 0;
				colliderBackofenGriff.enabled = true;
				backofenTuere.localEulerAngles = new Vector3(angleBackofen,0,0);
				mode = 0;
			}
			backOfenAn = true;
			setStatus();
		} 
		else if (objectToPlace == ObjectInOfen.None) 
		{
			objectInOfen = ObjectInOfen.None;
			colliderBackblech.enabled = true;
		}
	}

	/// <summary>
	/// Runs first in each Update. It refreshes the visuals when mains power changed since the last
	/// frame, then toggles each highlighted switch on an Interact press.
	/// </summary>
	void  schalter ()
	{
		if(lastFrameElectricLightEnabled != GameGlobals.electricalLightEnabled)
		{
			setStatus();
			lastFrameElectricLightEnabled = GameGlobals.electricalLightEnabled;
		}

		// The five checks are independent, so one press toggles every switch whose highlight is
		// active in that frame.
		if (highlightSchalterBackofen.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
		{
					backOfenAn = !backOfenAn;
					MasterAudio.soundInRoomPlayAtPosition ("herdSchalter", this.transform.position, 1, 0.01f, 3);
					setStatus();
		}

		if (highlightSchalterHerdplatte1.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
		{
					herdplatte1An = !herdplatte1An;
					MasterAudio.soundInRoomPlayAtPosition ("herdSchalter", this.transform.position, 1, 0.01f, 3);
					setStatus();
		}

		if (highlightSchalterHerdplatte2.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
		{
					herdplatte2An = !herdplatte2An;
					MasterAudio.soundInRoomPlayAtPosition ("herdSchalter", this.transform.position, 1, 0.01f, 3);
					setStatus();
		}

		if (highlightSchalterHerdplatte3.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
		{
					herdplatte3An = !herdplatte3An;
					MasterAudio.soundInRoomPlayAtPosition ("herdSchalter", this.transform.position, 1, 0.01f, 3);
					setStatus();
		}

		if (highlightSchalterHerdplatte4.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
		{
					herdplatte4An = !herdplatte4An;
					MasterAudio.soundInRoomPlayAtPosition ("herdSchalter", this.transform.position, 1, 0.01f, 3);
					setStatus();
		}

	}
	 
	void  Update ()
	{

		schalter ();

		// States 0 and 2 wait for Interact on the highlighted handle; states 1 and 3 animate the
		// door and end by re-enabling the handle collider.
		if (mode == 0) 
		{
					if (highlightBackofenGriff.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
					{
						MasterAudio.soundPlayAtPosition ("backofenAuf", this.transform.position, 1, 0.01f);
						colliderBackofenGriff.enabled = false;
						mode = 1;
					}
		} 
		else if (mode == 1) 
		{
					// Opens at 70 degrees per second and clamps at 50, so a full swing takes about
					// 0.71 s; the clamping frame still writes the rotation below.
					angleBackofen = angleBackofen + (Time.deltaTime * 70);
					if (angleBackofen >= 50) 
					{
						angleBackofen = 50;
						colliderBackofenGriff.enabled = true;
						mode = 2;
					}
					backofenTuere.localEulerAngles = new Vector3(angleBackofen,0,0);
		} 
		else if (mode == 2) 
		{ 
					if (highlightBackofenGriff.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
					{
						MasterAudio.soundPlayAtPosition ("backofenZu", this.transform.position, 1, 0.01f);
						colliderBackofenGriff.enabled = false;
						mode = 3;
					} 
					else if (highlightBackblech.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
					{
								if(GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Pizza)
								{
									// Takes the pizza out of the inventory, then shows the raw
									// model in the oven.
									GameGlobals.inventoryController.releaseInventoryItem(InventoryController.InventoryIcon.Pizza,-1);
									setBackofenInhalt(ObjectHerd.ObjectInOfen.Pizza_unfertig);
									MasterAudio.soundPlayAtPosition("placePizzaOven", gameObject.transform.position, 1, 0.01f);
								}
								else if(GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.Hamster)
								{
									if(!GameGlobals.hudDisplay.showQuestText)
									{
										GameGlobals.hudDisplay.showQuestText = true;
										GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_18");
										GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_18); 
										GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
									}
								}
								else if(!GameGlobals.hudDisplay.showQuestText)
								{
									GameGlobals.hudDisplay.showQuestText = true;
									GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_20");
									GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_20); 
									GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
								}
					}
		} 
		else if (mode == 3) 
		{
					// Closes at 80 degrees per second, so from fully open it takes 50 / 80 = 0.625
					// s.
					angleBackofen = angleBackofen - (Time.deltaTime * 80);
					if (angleBackofen <= 0) 
					{
						angleBackofen = 0;
						colliderBackofenGriff.enabled = true;
						mode = 0;
					}
					backofenTuere.localEulerAngles = new Vector3(angleBackofen,0,0);
		} 
		else if (mode == 99) 
		{
				// Mode 99 lasts exactly one frame.
				setStatus();
				mode = 0;
		}

		// Baking needs only the oven switch; power is not checked here. Time counts at full rate
		// with the door closed and idle, and at half rate otherwise. Example from 0: with the door
		// shut the pizza is done at 600 s and burnt 300 s later; with the door open the whole
		// time, at 1200 s and 1800 s.
		if (objectInOfen == ObjectInOfen.Pizza_unfertig && backOfenAn)
		{
			if(mode == 0) 
			{
				pizzaBakingTime = pizzaBakingTime + (Time.deltaTime*1f);
			}
			else
			{
				pizzaBakingTime = pizzaBakingTime + (Time.deltaTime*0.5f);
			}

			// The stage change is held back while roomInfo.roomID is BADEZIMMER, KUECHE,
			// SCHLAFZIMMER or ENDING. The timer keeps running meanwhile, so the change happens on
			// the first frame in another room.
			if(pizzaBakingTime >= 600 && GameGlobals.roomInfo.roomID != RoomInfo.Room.BADEZIMMER && GameGlobals.roomInfo.roomID != RoomInfo.Room.KUECHE && GameGlobals.roomInfo.roomID != RoomInfo.Room.SCHLAFZIMMER && GameGlobals.roomInfo.roomID != RoomInfo.Room.ENDING)
			{
				objectInOfen = ObjectInOfen.Pizza_fertig;
				pizzaUnfertig.SetActive(false);
				pizzaFertig.SetActive(true);
			}
		}
		// Also runs in the same frame as a raw-to-done change, so that frame adds the time
		// increment twice.
		if (objectInOfen == ObjectInOfen.Pizza_fertig && backOfenAn)
		{
			if(mode == 0) 
			{
				pizzaBakingTime = pizzaBakingTime + (Time.deltaTime*1f);
			}
			else
			{
				pizzaBakingTime = pizzaBakingTime + (Time.deltaTime*0.5f);
			}
			
			if(pizzaBakingTime >= 900 && GameGlobals.roomInfo.roomID != RoomInfo.Room.BADEZIMMER && GameGlobals.roomInfo.roomID != RoomInfo.Room.KUECHE && GameGlobals.roomInfo.roomID != RoomInfo.Room.SCHLAFZIMMER && GameGlobals.roomInfo.roomID != RoomInfo.Room.ENDING)
			{
				objectInOfen = ObjectInOfen.Pizza_verbrannt;
				pizzaFertig.SetActive(false);
				pizzaVerbrannt.SetActive(true);
			}
		}

		// Mirrors the contents into the status code that Start reads back.
		if(objectInOfen == ObjectInOfen.None)
		{
			GameGlobals.pizzaBackofenStatus = 0;
		}
		else if(objectInOfen == ObjectInOfen.Pizza_unfertig)
		{
			GameGlobals.pizzaBackofenStatus = 1;
		}
		else if(objectInOfen == ObjectInOfen.Pizza_fertig)
		{
			GameGlobals.pizzaBackofenStatus = 2;
		}
		else if(objectInOfen == ObjectInOfen.Pizza_verbrannt)
		{
			GameGlobals.pizzaBackofenStatus = 3;
		}

		GameGlobals.pizzaBakingTime = pizzaBakingTime;

		// Writing the flags every frame keeps GameGlobals current for the next Start.
		GameGlobals.statusBackofen = backOfenAn;
		GameGlobals.statusHerdplatte1 = herdplatte1An;
		GameGlobals.statusHerdplatte2 = herdplatte2An;
		GameGlobals.statusHerdplatte3 = herdplatte3An;
		GameGlobals.statusHerdplatte4 = herdplatte4An;

	}

}
