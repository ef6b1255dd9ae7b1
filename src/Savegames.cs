/*
 * Keeps up to 20 numbered binary save files in a Savegames folder under Unity's persistent data
 * path and copies game state between them and GameGlobals. Initialize must run first: it sets the
 * directory and builds a cached list of which slot files exist, which Exists reads and Save and
 * Load keep up to date. Save writes the fields in a fixed order and then asks FileValidation to
 * add a checksum. Load checks that checksum and reads the same fields back in the same order, so
 * the two field lists must always be changed together. Both return 0 on success and a negative
 * code on failure.
 */
using System;
using System.IO;
using UnityEngine;

public static class Savegames
{
	/// <summary>
	/// Slot indices run 0 to 19, and the file names run 01 to 20.
	/// </summary>
	public const int NUM_SAVEGAMES = 20;

	/// <summary>
	/// Holds the folder path with a trailing slash and is set once by Initialize; while it is null,
	/// concatenation treats it as empty, so file names have no folder part.
	/// </summary>
	private static string m_directory = null;

	/// <summary>
	/// Holds one entry per slot: the full path if the file was found or saved, otherwise an empty
	/// string. It stays null until Initialize runs, and Exists treats that as no savegame.
	/// </summary>
	private static string[] m_fileList;


	/// <summary>
	/// Answers from the cached list rather than the disk, so a file added or deleted by other means
	/// is not seen until Initialize rescans. An out-of-range index returns false instead of
	/// throwing.
	/// </summary>
	public static bool Exists(int savegameIndex)
	{
		if ((savegameIndex < 0) || 
			(savegameIndex > (NUM_SAVEGAMES - 1)))
		{
			return false;
		}

		if (m_fileList == null)
			return false;

		return !String.IsNullOrEmpty(m_fileList[savegameIndex]);
	}


	public static void Initialize()
	{
		if (String.IsNullOrEmpty(m_directory))
		{
			// The trailing slash matters because GetSavegameFilenameForDay appends the file name
			// directly.
			m_directory = Application.persistentDataPath + "/Savegames/";
            if (!Directory.Exists(m_directory))
			{
				Directory.CreateDirectory(m_directory);
				Debug.Log("Savegame directory created.");
			}
		}

		// The list is rebuilt on every call, so calling Initialize again refreshes it from disk.
		m_fileList = new string[NUM_SAVEGAMES];

		for (int i = 0; i < NUM_SAVEGAMES; i++)
		{
			string filename = GetSavegameFilenameForDay(i);

			if (File.Exists(filename))
			{
				m_fileList[i] = filename;
			}
			else
			{
				m_fileList[i] = String.Empty;
			}
		}
	}
	

	/// <summary>
	/// Returns -99 for an index outside 0..19, -1 if the file is missing (and clears that slot in
	/// the cache), -2 if the checksum check fails, -3 for any exception while reading, and 0 on
	/// success.
	/// </summary>
	public static int Load(int dayIndex)
	{	
		if ((dayIndex < 0) || 
			(dayIndex > (NUM_SAVEGAMES - 1)))
			return -99;

		string filename = GetSavegameFilenameForDay(dayIndex);

		if (!File.Exists(filename))
		{
			Debug.LogError("Unable to load savegame '" + filename + "': FILE NOT FOUND!");
			m_fileList[dayIndex] = String.Empty;
			return -1;
		}

		// Runs before anything is read, so a file that fails the check leaves every global
		// unchanged.
		if (!FileValidation.VerifyChecksum(filename))
		{
			Debug.LogError("Unable to load savegame '" + filename + "': BAD CHECKSUM!");
			return -2;
		}

		try
		{
			// BinaryReader has no field markers, so the order and types here must match Save
			// exactly; one mismatch shifts every later value. An exception partway through leaves
			// the globals read so far already assigned.
			using (BinaryReader br = new BinaryReader(File.Open(filename, FileMode.Open)))
			{
				GameGlobals.health = br.ReadSingle();
				GameGlobals.electricalLightEnabled = br.ReadBoolean();
				GameGlobals.flashlightCollected = br.ReadBoolean();
				GameGlobals.batteries = br.ReadInt32();
				GameGlobals.batteryPower = br.ReadSingle();
				GameGlobals.matches = br.ReadInt32();
				GameGlobals.keysCollected = br.ReadInt32();
				GameGlobals.candles = br.ReadInt32();
				// Save writes the inventory controller's selectedInventoryIcon; here the value
				// goes into currentSelectedInventoryItem, not back into the controller.
				GameGlobals.currentSelectedInventoryItem = br.ReadInt32();
				// Save takes these from the live player transform. Here they are only stored in
				// the saved fields and are not applied to the player.
				GameGlobals.savedPlayerPosition = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                GameGlobals.savedPlayerRotation = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
				// The array loops use the MAX_* counts, so changing a count changes the file
				// layout and shifts everything after it for files written earlier.
				for (int i = 0; i < GameGlobals.MAX_ROOM_LIGHT_STATUS_TO_SAVE; i++)
				{
					GameGlobals.roomsLightStatus[i] = br.ReadBoolean();
				}
				for (int i = 0; i < GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE; i++)
				{
					GameGlobals.electricLightStatus[i] = br.ReadInt32();
				}
				for (int i = 0; i < GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE; i++)
				{
					GameGlobals.electricalLightWindIntensity[i] = br.ReadSingle();
				}
				for (int i = 0; i < GameGlobals.MAX_CANDLES_TO_SAVE; i++)
				{
					GameGlobals.candleStatus[i] = br.ReadBoolean();
				}
				for (int i = 0; i < GameGlobals.MAX_CANDLES_TO_SAVE; i++)
				{
					GameGlobals.kerzenBrenndauer[i] = br.ReadSingle();
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					GameGlobals.windowLeft1Status[i] = br.ReadInt32();
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					GameGlobals.windowRight1Status[i] = br.ReadInt32();
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					GameGlobals.windowLeft2Status[i] = br.ReadInt32();
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					GameGlobals.windowRight2Status[i] = br.ReadInt32();
				}
				for (int i = 0; i < GameGlobals.MAX_ITEMS_TO_SAVE; i++)
				{
					GameGlobals.itemCollected[i] = br.ReadBoolean();
				}
				for (int i = 0; i < GameGlobals.MAX_ITEMS_TO_SAVE; i++)
				{
					GameGlobals.itemInInventory[i] = br.ReadBoolean();
				}
				for (int i = 0; i < GameGlobals.MAX_KEYS_TO_SAVE; i++)
				{
					GameGlobals.collectedKeyList[i] = br.ReadBoolean();
				}
				for (int i = 0; i < GameGlobals.MAX_DOORS_TO_SAVE; i++)
				{
					GameGlobals.doorIsLockedStatus[i] = br.ReadBoolean();
				}
				GameGlobals.atari2600Cardridge = br.ReadInt32();
				GameGlobals.atari2600Active = br.ReadBoolean();
				GameGlobals.c64Diskette = br.ReadInt32();
				GameGlobals.c64Active = br.ReadBoolean();
				GameGlobals.tape = br.ReadInt32();
				GameGlobals.tapedeckActive = br.ReadBoolean();
				GameGlobals.kaminfeuerActive = br.ReadBoolean();
				GameGlobals.toiletteObenOffen = br.ReadBoolean();
				GameGlobals.toiletteUntenOffen = br.ReadBoolean();
				GameGlobals.radioActive = br.ReadBoolean();
				GameGlobals.eroticScareDone = br.ReadBoolean();
				GameGlobals.currentActiveToyCubeGroup = br.ReadInt32();
				GameGlobals.statusMikrowelle = br.ReadInt32();
				GameGlobals.statusDunstabzug = br.ReadBoolean();
				GameGlobals.statusBackofen = br.ReadBoolean();
				GameGlobals.statusHerdplatte1 = br.ReadBoolean();
				GameGlobals.statusHerdplatte2 = br.ReadBoolean();
				GameGlobals.statusHerdplatte3 = br.ReadBoolean();
				GameGlobals.statusHerdplatte4 = br.ReadBoolean();
				GameGlobals.eggInMicrowave = br.ReadInt32();
				GameGlobals.durst = br.ReadSingle();
				for (int i = 0; i < GameGlobals.MAX_FURNITURE_XCHANGE_GROUPS; i++)
				{
					GameGlobals.furnitureGroup1Active[i] = br.ReadBoolean();
				} 
				GameGlobals.sensoPosition = br.ReadInt32();
                GameGlobals.pizzaBackofenStatus = br.ReadInt32();
				GameGlobals.pizzaBakingTime = br.ReadSingle();
				GameGlobals.firedRockets = br.ReadInt32();
				GameGlobals.anrufbeantworterStatus = br.ReadInt32();
				GameGlobals.currentActiveKleiderpuppe = br.ReadInt32();
				GameGlobals.mirrorSpruchDone = br.ReadBoolean();
				GameGlobals.explodedEggs = br.ReadInt32();
				GameGlobals.cansDrunken = br.ReadInt32();
				GameGlobals.disk1Played = br.ReadBoolean();
				GameGlobals.disk2Played = br.ReadBoolean();
				GameGlobals.disk3Played = br.ReadBoolean();
				GameGlobals.disk4Played = br.ReadBoolean();
				GameGlobals.disk5Played = br.ReadBoolean();
				GameGlobals.disk6Played = br.ReadBoolean();
				GameGlobals.disk7Played = br.ReadBoolean();
				GameGlobals.disk8Played = br.ReadBoolean();
				GameGlobals.disk9Played = br.ReadBoolean();
				GameGlobals.disk10Played = br.ReadBoolean();
				GameGlobals.disk11Played = br.ReadBoolean();
				GameGlobals.disk12Played = br.ReadBoolean();
				GameGlobals.disk13Played = br.ReadBoolean();
				GameGlobals.disk14Played = br.ReadBoolean();

				GameGlobals.numCoffeemachineUsage = br.ReadInt32();
				GameGlobals.numVibratorUsage = br.ReadInt32();
				GameGlobals.numCradleUsage = br.ReadInt32();

				Debug.Log("Savegame Loaded");
			}
		}
		catch
		{
			Debug.LogError("Unable to load savegame '" + filename + "': UNKNOWN ERROR!");
			return -3;
		}

		return 0;
	}


	/// <summary>
	/// Uses the same 0..19 slot numbering as Load. Returns -99 when out of range, -1 for any
	/// exception while opening or writing, -2 if the checksum could not be added, and 0 on success.
	/// </summary>
	public static int Save(int chapterIndex)
	{	
		if ((chapterIndex < 0) ||
			(chapterIndex > (NUM_SAVEGAMES - 1)))
			return -99;

		string filename = GetSavegameFilenameForDay(chapterIndex);

		try
		{
			// FileMode.Create truncates an existing file, so a failure midway leaves a partial
			// file in place of the old save.
			using (BinaryWriter bw = new BinaryWriter(File.Open(filename, FileMode.Create)))
			{
				bw.Write(GameGlobals.health);
				bw.Write(GameGlobals.electricalLightEnabled);
				bw.Write(GameGlobals.flashlightCollected);
				bw.Write(GameGlobals.batteries);
				bw.Write(GameGlobals.batteryPower);
				bw.Write(GameGlobals.matches);
				bw.Write(GameGlobals.keysCollected);
				bw.Write(GameGlobals.candles);
				// The int cast keeps this at 4 bytes so that it lines up with ReadInt32 in Load.
				bw.Write((int)GameGlobals.inventoryController.selectedInventoryIcon);
				bw.Write(GameGlobals.player.transform.position.x);
				bw.Write(GameGlobals.player.transform.position.y);
				bw.Write(GameGlobals.player.transform.position.z);
				bw.Write(GameGlobals.player.transform.eulerAngles.x);
				bw.Write(GameGlobals.player.transform.eulerAngles.y);
				bw.Write(GameGlobals.player.transform.eulerAngles.z);
				for (int i = 0; i < GameGlobals.MAX_ROOM_LIGHT_STATUS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.roomsLightStatus[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.electricLightStatus[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_ELECTRICAL_LIGHTS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.electricalLightWindIntensity[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_CANDLES_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.candleStatus[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_CANDLES_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.kerzenBrenndauer[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.windowLeft1Status[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.windowRight1Status[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.windowLeft2Status[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_WINDOWS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.windowRight2Status[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_ITEMS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.itemCollected[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_ITEMS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.itemInInventory[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_KEYS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.collectedKeyList[i]);
				}
				for (int i = 0; i < GameGlobals.MAX_DOORS_TO_SAVE; i++)
				{
					bw.Write(GameGlobals.doorIsLockedStatus[i]);
				}
				bw.Write(GameGlobals.atari2600Cardridge);
				bw.Write(GameGlobals.atari2600Active);
				bw.Write(GameGlobals.c64Diskette);
				bw.Write(GameGlobals.c64Active);
				bw.Write(GameGlobals.tape);
				bw.Write(GameGlobals.tapedeckActive);
				bw.Write(GameGlobals.kaminfeuerActive);
				bw.Write(GameGlobals.toiletteObenOffen);
				bw.Write(GameGlobals.toiletteUntenOffen);
				bw.Write(GameGlobals.radioActive);
				bw.Write(GameGlobals.eroticScareDone);
				bw.Write(GameGlobals.currentActiveToyCubeGroup);
				bw.Write(GameGlobals.statusMikrowelle);
				bw.Write(GameGlobals.statusDunstabzug);
				bw.Write(GameGlobals.statusBackofen);
				bw.Write(GameGlobals.statusHerdplatte1);
				bw.Write(GameGlobals.statusHerdplatte2);
				bw.Write(GameGlobals.statusHerdplatte3);
				bw.Write(GameGlobals.statusHerdplatte4);
				bw.Write(GameGlobals.eggInMicrowave);
				bw.Write(GameGlobals.durst);
				for (int i = 0; i < GameGlobals.MAX_FURNITURE_XCHANGE_GROUPS; i++)
				{
					bw.Write(GameGlobals.furnitureGroup1Active[i]);
				}
				bw.Write(GameGlobals.sensoPosition);
                bw.Write(GameGlobals.pizzaBackofenStatus);
				bw.Write(GameGlobals.pizzaBakingTime);
				bw.Write(GameGlobals.firedRockets);
				bw.Write(GameGlobals.anrufbeantworterStatus);
				bw.Write(GameGlobals.currentActiveKleiderpuppe);
				bw.Write(GameGlobals.mirrorSpruchDone);
				bw.Write(GameGlobals.explodedEggs);
				bw.Write(GameGlobals.cansDrunken);
				bw.Write(GameGlobals.disk1Played);
				bw.Write(GameGlobals.disk2Played);
				bw.Write(GameGlobals.disk3Played);
				bw.Write(GameGlobals.disk4Played);
				bw.Write(GameGlobals.disk5Played);
				bw.Write(GameGlobals.disk6Played);
				bw.Write(GameGlobals.disk7Played);
				bw.Write(GameGlobals.disk8Played);
				bw.Write(GameGlobals.disk9Played);
				bw.Write(GameGlobals.disk10Played);
				bw.Write(GameGlobals.disk11Played);
				bw.Write(GameGlobals.disk12Played);
				bw.Write(GameGlobals.disk13Played);
				bw.Write(GameGlobals.disk14Played);

				bw.Write(GameGlobals.numCoffeemachineUsage);
				bw.Write(GameGlobals.numVibratorUsage);
				bw.Write(GameGlobals.numCradleUsage);
			}
		}
		catch
		{
			Debug.LogError("Unable to write savegame '" + filename + "': ACCESS DENIED!");
			return -1;
		}

		// Runs only after the using block has closed the file.
		if (!FileValidation.CalcAndAppendChecksum(filename))
		{
			Debug.LogError("Unable to write savegame '" + filename + "': COULD NOT WRITE CHECKSUM!");
			return -2;
		}

		Debug.Log("chapter index: " + chapterIndex);
		Debug.Log("name: " + filename);

		// The cache is updated last, so only a save that also got its checksum marks the slot as
		// present.
		m_fileList[chapterIndex] = filename;

		return 0;
	}


	/// <summary>
	/// Turns the zero-based index into a one-based, two-digit name: index 0 gives savegame01.sav
	/// and index 19 gives savegame20.sav.
	/// </summary>
	private static string GetSavegameFilenameForDay(int savegameIndex)
	{
		return (m_directory + "savegame" + (savegameIndex + 1).ToString("00") + ".sav");
	}
}
