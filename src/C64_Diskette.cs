/*
 * Handles a diskette prop that the player can pick up, and on load puts back the disk saved as
 * sitting in the computer. Start compares GameGlobals.c64Diskette with this disk and, on a match,
 * parents the object to the computer's diskPos, where the computer's Update treats it as the
 * inserted disk. An Interact press on the highlighted disk marks it collected, adds the matching
 * inventory icon and destroys the object, which empties the drive when the disk was in it.
 */
using UnityEngine;
using Rewired;

public class C64_Diskette : MonoBehaviour
{
	/// <summary>
	/// Unlike C64.Diskette this enum has no NONE, so each value here is one lower:
	/// C64Disk01SecondReal is 0 here and 1 in the saved c64Diskette.
	/// </summary>
	public enum Diskette { C64Disk01SecondReal, C64Disk02Triage1, C64Disk03Triage2, C64Disk04Triage3, C64Disk05Triage4, C64Disk06Triage5, C64Disk07OurDarkness, C64Disk08Fallout, C64Disk09Electric, C64Disk10Typeonegativ, C64Disk11Driss, C64Disk12ExexcuteOverdrive, C64Disk13IndustrialRevolution, C64Disk14Outbreak};
	public Diskette diskette;
	
	private HighlightableObject highlight;
	
	// Use this for initialization
	void Start()
	{
		highlight = gameObject.GetComponent<HighlightableObject>();
		
		// This is equivalent to c64Diskette == (int)diskette + 1; a saved 8 selects
		// C64Disk08Fallout, whose value here is 7.
		if ((GameGlobals.c64Diskette == 1 && diskette == Diskette.C64Disk01SecondReal) || 
			(GameGlobals.c64Diskette == 2 && diskette == Diskette.C64Disk02Triage1) || 
			(GameGlobals.c64Diskette == 3 && diskette == Diskette.C64Disk03Triage2) ||
			(GameGlobals.c64Diskette == 4 && diskette == Diskette.C64Disk04Triage3) ||
			(GameGlobals.c64Diskette == 5 && diskette == Diskette.C64Disk05Triage4) ||
			(GameGlobals.c64Diskette == 6 && diskette == Diskette.C64Disk06Triage5) ||
			(GameGlobals.c64Diskette == 7 && diskette == Diskette.C64Disk07OurDarkness) ||
			(GameGlobals.c64Diskette == 8 && diskette == Diskette.C64Disk08Fallout) ||
			(GameGlobals.c64Diskette == 9 && diskette == Diskette.C64Disk09Electric) ||
			(GameGlobals.c64Diskette == 10 && diskette == Diskette.C64Disk10Typeonegativ) ||
			(GameGlobals.c64Diskette == 11 && diskette == Diskette.C64Disk11Driss) ||
			(GameGlobals.c64Diskette == 12 && diskette == Diskette.C64Disk12ExexcuteOverdrive) ||
			(GameGlobals.c64Diskette == 13 && diskette == Diskette.C64Disk13IndustrialRevolution) ||
			(GameGlobals.c64Diskette == 14 && diskette == Diskette.C64Disk14Outbreak))
		{
			// GameGlobals.c64 is set in C64.Awake, which runs before this Start for objects loaded
			// with the scene.
			Transform diskPos = GameGlobals.c64.GetComponent<C64>().diskPos;
			gameObject.transform.parent = diskPos;
			gameObject.transform.localEulerAngles = Vector3.zero;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
		}
	}
	void Update()
	{
		if (highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
		{
			MasterAudio.sound2DPlay("takeDisk", 1.0f, 0.01f);

			// Item as Collected
			GameGlobals.itemCollected[gameObject.GetComponent<ItemID>().itemID] = true;
			
			// Each disk adds the inventory icon of the same name, which C64.Update matches when
			// the disk is put into the drive.
			if (diskette == Diskette.C64Disk01SecondReal)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk01SecondReal);
			}
			else if (diskette == Diskette.C64Disk02Triage1)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk02Triage1);
			}
			else if (diskette == Diskette.C64Disk03Triage2)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk03Triage2);
			}
			else if (diskette == Diskette.C64Disk04Triage3)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk04Triage3);
			}
			else if (diskette == Diskette.C64Disk05Triage4)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk05Triage4);
			}
			else if (diskette == Diskette.C64Disk06Triage5)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk06Triage5);
			}
			else if (diskette == Diskette.C64Disk07OurDarkness)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk07OurDarkness);
			}
			else if (diskette == Diskette.C64Disk08Fallout)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk08Fallout);
			}
			else if (diskette == Diskette.C64Disk09Electric)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk09Electric);
			}
			else if (diskette == Diskette.C64Disk10Typeonegativ)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk10Typeonegativ);
			}
			else if (diskette == Diskette.C64Disk11Driss)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk11Driss);
			}
			else if (diskette == Diskette.C64Disk12ExexcuteOverdrive)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk12ExexcuteOverdrive);
			}
			else if (diskette == Diskette.C64Disk13IndustrialRevolution)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk13IndustrialRevolution);
			}
			else if (diskette == Diskette.C64Disk14Outbreak)
			{
				GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.C64Disk14Outbreak);
			}
			
			// When the disk sat in the drive, the computer sees the empty diskPos the next frame
			// and resets to no disk, stopping any running demo.
			Destroy(gameObject);
		}
	}
}
