// Test helper: a clean engine with the start's scenes, savegames and settings in a temp folder emptied of files, printed lines kept.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static readonly List<string> lines = new List<string>();

	// loads a scene afresh: chapter -1 lets MainGame start the chapter its scene names; args are the start's
	// (NAME.FIELD=VALUE, as the inspector sets a chapter's values before Awake; --editor)
	public static void Start(string scene, int chapterIndex = -1, params string[] args)
	{
		EngineHost.Reset();
		EngineHost.output = lines.Add;
		lines.Clear();
		EngineHost.persistentDataPath = Path.Combine(Path.GetTempPath(), "house-tests-" + System.Environment.ProcessId);
		Directory.CreateDirectory(EngineHost.persistentDataPath);
		foreach (string file in Directory.GetFiles(EngineHost.persistentDataPath, "*", SearchOption.AllDirectories))
			File.Delete(file);
		EngineHost.Seed(1);
		Scenes.Arguments(args);
		Scenes.Register();
		foreach (FieldInfo f in typeof(GameGlobals).GetFields(BindingFlags.Public | BindingFlags.Static))
			if (!f.IsLiteral)
				f.SetValue(null, f.FieldType.IsValueType ? System.Activator.CreateInstance(f.FieldType) : null);
		typeof(GameGlobals).TypeInitializer.Invoke(null, null);	// the globals of a fresh process
		GameGlobals.savedPlayerPosition = Scenes.houseOffset;	// where a later chapter without its savegame puts the player
		Settings.Restore();
		GameGlobals.chapterIndex = chapterIndex;
		EngineHost.LoadScene(scene);
		Commands.Wait(Commands.FrameStep);
	}

	// runs frames until the condition holds or the time is up; true if it held
	public static bool WaitFor(System.Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds; t += Commands.FrameStep)
		{
			if (condition())
				return true;
			EngineHost.Frame(Commands.FrameStep);
		}
		return condition();
	}

	public static bool Printed(string text)
	{
		return lines.Exists(l => l.Contains(text));
	}

	// the main scene at a chapter (its values as the start's arguments give them), faded in and playable
	public static void Play(int chapterIndex, params string[] args)
	{
		Start(GameGlobals.LevelMainScene, chapterIndex, args);
		Xunit.Assert.True(WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
	}

	// the player's room as RoomInfo reports it
	public static void Room(int roomID)
	{
		GameGlobals.roomInfo.useStaticValues = true;
		GameGlobals.roomInfo.staticRoomID = roomID;
		Commands.Wait(Commands.FrameStep);
	}

	// the room the player is in once he has walked to the named object
	public static int RoomOf(string name)
	{
		Commands.Run("go " + name);
		return GameGlobals.roomInfo.roomID;
	}

	// what the player does to use an object: looks at it and presses Interact
	public static void Use(string name)
	{
		Commands.Run("look " + name);
		Commands.Run("press E");
	}
}
