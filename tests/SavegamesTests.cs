// Tests of the savegames: the saved state comes back on load, and a changed savegame is refused.
using System.IO;
using UnityEngine;
using Xunit;

public class SavegamesTests
{
	[Fact]
	public void SaveThenLoadBringsTheStateBack()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameGlobals.batteries = 3;
		GameGlobals.health = 0.4f;
		GameGlobals.itemCollected[5] = true;
		GameGlobals.player.transform.position = new Vector3(5f, 0f, -2f);
		Assert.Equal(0, Savegames.Save(4));
		GameGlobals.batteries = 0;
		GameGlobals.health = 1f;
		GameGlobals.itemCollected[5] = false;
		Assert.Equal(0, Savegames.Load(4));
		Assert.Equal(3, GameGlobals.batteries);
		Assert.Equal(0.4f, GameGlobals.health);
		Assert.True(GameGlobals.itemCollected[5]);
		Assert.Equal(new Vector3(5f, 0f, -2f), GameGlobals.savedPlayerPosition);
	}

	[Fact]
	public void SavegameChangedByOneByteIsRefused()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameGlobals.batteries = 3;
		Assert.Equal(0, Savegames.Save(4));
		string file = Application.persistentDataPath + "/Savegames/savegame05.sav";
		byte[] data = File.ReadAllBytes(file);
		data[6] ^= 1; // the batteries' lowest byte
		File.WriteAllBytes(file, data);
		GameGlobals.batteries = 0;
		Assert.Equal(-2, Savegames.Load(4));
		Assert.Equal(0, GameGlobals.batteries);
	}
}
