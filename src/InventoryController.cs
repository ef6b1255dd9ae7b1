using UnityEngine;

/// <summary>
/// Main logic for Inventory.
/// </summary>
public class InventoryController : MonoBehaviour {
	// Inventory Icons (their enum values) should be in the same order as the meshes
	// are in the hierachy (INVENTORY_ICONS_LIST)
	public enum InventoryIcon {
		AtariGame01Nightfall,
		AtariGame02Fragman,
		AtariGame03Pheenyx,
		C64Disk01SecondReal,
		C64Disk02Triage1,
		C64Disk03Triage2, 
		C64Disk04Triage3,
		C64Disk05Triage4,
		C64Disk06Triage5,
		C64Disk07OurDarkness,
		C64Disk08Fallout,
		C64Disk09Electric,
		C64Disk10Typeonegativ,
		C64Disk11Driss,
		C64Disk12ExexcuteOverdrive,
		C64Disk13IndustrialRevolution,
		C64Disk14Outbreak,
		C64Disk15Far,
		Tape01Northpolyptica,
		Tape02Nightwatch,
		Tape03Rock,
		Tape04Markus,
		Tape05SyntheticSounds,
		Egg01Brown,
		Egg02Brown,
		Egg03Brown,
		Egg04White,
		Egg05White,
		Egg06White,
		Lappen,
		Hamster,
		Pizza,
		Zange,
		Kreisel,
		Spieluhr,
		NONE
	}

	public int mode;
	public bool showInventoryDisplay;

	public Texture2D[] inventoryIconTexture;	// Inventory icon textures
	public GameObject[] inventoryObject;		// Inventory icon prefabs

	GameObject inventoryDisplay;
	Transform rotationAxis;
	float rotationAngle;

	public bool[] collectedInventoryItems;	// List of inventory items
	public int numCollectedInventoryItems;

	public int[] collectedItemList;
	public InventoryIcon selectedInventoryIcon = InventoryIcon.NONE;

	public int currentCenteredItem;
	Transform[] itemPos;
	public int[] currentDisplayList;

	bool leftAllowed, rightAllowed;
	

	/// <summary>
	/// Initialized mode,  collected items,  GUI.
	/// </summary>
	private void Start () {
		mode = 0;
		collectedInventoryItems = new bool[GameGlobals.MAX_ITEMS_TO_SAVE];
		numCollectedInventoryItems = 0;
		showInventoryDisplay = false;


		inventoryDisplay = transform.Find("inventoryCamera").gameObject;
		inventoryDisplay.SetActive (false);
		rotationAxis = inventoryDisplay.transform.Find("center/axis");
		rotationAngle = 0;

		if (selectedInventoryIcon != InventoryIcon.NONE) {
			GameGlobals.hudDisplay.showInventoryIcon = true;
		} else {
			GameGlobals.hudDisplay.showInventoryIcon = false;
		}

		if(GameGlobals.currentSelectedInventoryItem == (int)(InventoryIcon.NONE)) {
			GameGlobals.currentSelectedInventoryItem = -1;
		}

		collectedItemList = new int[GameGlobals.MAX_ITEMS_TO_SAVE];
		currentDisplayList = new int[11];

		itemPos = new Transform[11];
		itemPos[0] = rotationAxis.transform.Find("obj_pos_00");
		itemPos[1] = rotationAxis.transform.Find("obj_pos_01");
		itemPos[2] = rotationAxis.transform.Find("obj_pos_02");
		itemPos[3] = rotationAxis.transform.Find("obj_pos_03");
		itemPos[4] = rotationAxis.transform.Find("obj_pos_04");
		itemPos[5] = rotationAxis.transform.Find("obj_pos_05");
		itemPos[6] = rotationAxis.transform.Find("obj_pos_06");
		itemPos[7] = rotationAxis.transform.Find("obj_pos_07");
		itemPos[8] = rotationAxis.transform.Find("obj_pos_08");
		itemPos[9] = rotationAxis.transform.Find("obj_pos_09");
		itemPos[10] = rotationAxis.transform.Find("obj_pos_10");
	}


	// *** Item Add / Remove ***

	
	/// <summary>
	/// Collecting an inventory item.
	/// Sets different variables to use in hudDisplay and other places in the code.
	/// </summary>
	/// <param name="collectedItem">Collected item.</param>
	public void collectInventoryItem(InventoryIcon collectedItem) {
		GameGlobals.itemInInventory[(int)collectedItem] = true;

		// from inventory controller
		selectedInventoryIcon = collectedItem;
		GameGlobals.currentSelectedInventoryItem = (int)collectedItem;

		if (!GameGlobals.firstTimeInventoryHintDone) {
			GameGlobals.hudDisplay.stopQuestTextNow = true;
			GameGlobals.hudDisplay.showQuestText = true;
			GameGlobals.hudDisplay.questTextTime = 5.0f;
			GameGlobals.hudDisplay.questText = Localization.Get("ID_INTRODUCTION_20");
			GameGlobals.firstTimeInventoryHintDone = true;
		}
		
	}


	/// <summary>
	/// Releases an inventory item. 
	/// Can be used to release an item so that it vanishes from the inventory GUI and from appearing ingame.
	/// </summary>
	/// <param name="itemToRelease">Inventory Icon.</param>
	/// <param name="itemID">Inventory item Identifier.</param>
	public void releaseInventoryItem(InventoryIcon itemToRelease, int itemID) {
		GameGlobals.itemInInventory[(int)itemToRelease] = false;

		// from inventory controller
		selectedInventoryIcon = InventoryIcon.NONE;
		GameGlobals.currentSelectedInventoryItem = -1;

		if (itemID != -1) {
			GameGlobals.itemCollected[itemID] = false;
		}

	}


	/// <summary>
	/// Destroying the instance (clone) used to preview an inventory item. Iterates over item positions available.
	/// </summary>
	void deleteItems() {
		for(int i = 0; i < 11; i++) {
			if(itemPos[i].childCount != 0) {
				NGUITools.DestroyChildren(itemPos[i]);
			}
		}
	}


	/// <summary>
	/// Collects the all items and saves them to a collectedItemList.
	/// </summary>
	/// <returns><c>true</c> when there are items to collect.</returns>
	bool collectAllItems() {
		leftAllowed = rightAllowed = false;

		numCollectedInventoryItems = 0;

		for(int i = 0; i < GameGlobals.MAX_ITEMS_TO_SAVE; i++) {
			collectedInventoryItems[i] = GameGlobals.itemInInventory[i];

			if(GameGlobals.itemInInventory[i]) {
				collectedItemList[numCollectedInventoryItems] = i;
				numCollectedInventoryItems++;
			}
		}

		if(numCollectedInventoryItems == 0) {
			return false;
		}

		currentCenteredItem = -1;

		for(int i = 0; i < numCollectedInventoryItems; i++) {
			if(collectedItemList[i] == GameGlobals.currentSelectedInventoryItem) {
				currentCenteredItem = i;
			}
		}

		if(currentCenteredItem == -1) {
			currentCenteredItem = 0;
		}

		if(GameGlobals.currentSelectedInventoryItem == -1) {
			GameGlobals.currentSelectedInventoryItem = collectedItemList[0];
		}

		selectedInventoryIcon = (InventoryIcon)GameGlobals.currentSelectedInventoryItem;

		for(int i = 0; i < 11; i++) {
			currentDisplayList[i] = -1;
		}

		for(int i = 0; i < 5; i++)
		{
			if(currentCenteredItem-5+i >= 0)
			{
				currentDisplayList[i] = collectedItemList[currentCenteredItem-5+i];
			} else {
				currentDisplayList[i] = -1;
			}
		}

		for(int i = 0; i < 6; i++) {
			if(currentCenteredItem+i <= numCollectedInventoryItems-1) 
			{
				currentDisplayList[5+i] = collectedItemList[currentCenteredItem+i];
			} else {
				currentDisplayList[5+i] = -1;
			}
		}

		if(currentDisplayList[4] != -1) {
			leftAllowed = true;
		}

		if(currentDisplayList[6] != -1) {
			rightAllowed = true;
		}

		// *** Instantiate items in SelectionImagePanel ***
		for(int i = 0; i < 11; i++) {
			if(currentDisplayList[i] != -1) 
			{
				GameObject go = GameObject.Instantiate(inventoryObject[currentDisplayList[i]]);
				go.transform.parent = itemPos[i];
				go.transform.localPosition = Vector3.zero;
				go.transform.localEulerAngles = inventoryObject[currentDisplayList[i]].transform.eulerAngles;
				go.transform.localScale = inventoryObject[currentDisplayList[i]].transform.localScale;
			}
		}

		return true;
	}


	/// <summary>
	/// Update ingame inventory and item animation.
	/// </summary>
	private void Update () 
	{  

		// inventory update, prevents error: inventory use before collection
		currentCenteredItem = GameGlobals.currentSelectedInventoryItem;


		// update inventory centering displaylist of collected items
		
		// Disable Inventory
		if (GameGlobals.inventoryDisabled) {
			
			// delete old instanced prefabs
			if (inventoryDisplay.activeInHierarchy) {
				inventoryDisplay.SetActive (false);
			}
			
			// rotate inventory to be reset to new state
			rotationAngle = 0;
			
			return;
		}
		
		if (mode == 0) {
			// Inventory
			if (Rewired.ReInput.players.GetPlayer (0).GetButton ("Inventory")) {
				// Collect items from inventory
				if(!collectAllItems()) {
					return;
				}
				// Activate objects for 3D rendering in inventory
				if (!inventoryDisplay.activeInHierarchy) {
					inventoryDisplay.SetActive (true);
				}
				
				// No items to show, return
				if (numCollectedInventoryItems == 0) {
					mode = 0;
					return;
				}
				
				// Deactivate all game interactions while in inventory
				GameGlobals.playerDisabled = true;
				GameGlobals.playerMouseLookDisabled = true;
				
				// go into rotating mode
				rotationAngle = 0;
				mode = 1;
				
			} else {
				// Not in inventory
			
				// delete old instanced prefabs
				if (inventoryDisplay.activeInHierarchy) {
					inventoryDisplay.SetActive (false);
				}
			
				deleteItems();
			}
		
		// Waiting for button release or rotation
		} else if (mode == 1) {
			// released inventory-button, back to idle mode
			if (!Rewired.ReInput.players.GetPlayer (0).GetButton ("Inventory")) {
				inventoryDisplay.SetActive (false);
				GameGlobals.playerDisabled = false;
				GameGlobals.playerMouseLookDisabled = false;

				deleteItems();
				mode = 0;
				return;
			}
			
			// check for move left / right
			if (Rewired.ReInput.players.GetPlayer (0).GetAxis ("MoveHorizontal") > 0.05f || Rewired.ReInput.players.GetPlayer (0).GetAxis ("ViewHorizontal") > 0.05f) {
				// move left
				if (leftAllowed) {
					mode = 2;
				}
			} else if (Rewired.ReInput.players.GetPlayer (0).GetAxis ("MoveHorizontal") < -0.05f || Rewired.ReInput.players.GetPlayer (0).GetAxis ("ViewHorizontal") < -0.05f) {
				// move right
				if (rightAllowed) {
					mode = 3;
				}
			} 
			
			// rotation complete
		} else if (mode == 2) {
			// released inventory-button, back to idle mode
			if (!Rewired.ReInput.players.GetPlayer (0).GetButton ("Inventory")) {
				inventoryDisplay.SetActive (false);
				GameGlobals.playerDisabled = false;
				GameGlobals.playerMouseLookDisabled = false;

				deleteItems();
				mode = 0;
				return;
			}
			
			
			rotationAngle -= Time.deltaTime * 45;
			if (rotationAngle <= -10.0f) {
				// Update item list and rotate back to normal
				rotationAngle = 0;
				
				for(int i = 0; i < collectedItemList.Length; i++) {
					if(collectedItemList[i] == GameGlobals.currentSelectedInventoryItem) {
						GameGlobals.currentSelectedInventoryItem = collectedItemList[i-1];
						break;
					}
				}
				
				deleteItems();
				collectAllItems();
				
				// Check if we still want to rotate
				if (Rewired.ReInput.players.GetPlayer (0).GetAxis ("MoveHorizontal") <= 0.0f &&  Rewired.ReInput.players.GetPlayer (0).GetAxis ("ViewHorizontal") <= 0.0f) {
					mode = 1;
				} else {
					if (leftAllowed) {
						mode = 2;
					} else {
						mode = 1; 
					}
				}
			}
			
		} else if (mode == 3) {
			// released inventory-button, back to idle mode
			if (!Rewired.ReInput.players.GetPlayer (0).GetButton ("Inventory")) {
				inventoryDisplay.SetActive (false);
				GameGlobals.playerDisabled = false;
				GameGlobals.playerMouseLookDisabled = false;

				deleteItems();
				mode = 0;
				return;
			}
			
			rotationAngle += Time.deltaTime * 45;
			if (rotationAngle >= 10.0f) {
				
				rotationAngle = 0;
				
				for(int i = 0; i < collectedItemList.Length; i++) {
					
					if(collectedItemList[i] == GameGlobals.currentSelectedInventoryItem) {
						GameGlobals.currentSelectedInventoryItem = collectedItemList[i+1];
						break;
					}
				}
				
				deleteItems();
				collectAllItems();
				
				// Check if we still want to rotate
				if (Rewired.ReInput.players.GetPlayer (0).GetAxis ("MoveHorizontal") >= 0.0f &&  Rewired.ReInput.players.GetPlayer (0).GetAxis ("ViewHorizontal") >= 0.0f) {
					mode = 1;
					
				} else {
					if (rightAllowed) {
						mode = 3;
					} else {
						mode = 1; 
					}
				}
				
			}
		}
		
		// Rotate axis
		rotationAxis.transform.localEulerAngles = new Vector3 (0, rotationAngle, 0); 
	}

}
