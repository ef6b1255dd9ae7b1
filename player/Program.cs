// The start: does the Unity player's part. Registers the scenes, loads the settings and the main menu, then runs
// frames and reads typed commands from standard input, one a line (see README.md). Its arguments: --editor, NAME.FIELD=VALUE.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		EngineHost.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "house");
		Directory.CreateDirectory(EngineHost.persistentDataPath);
		Scenes.Arguments(args);
		Scenes.CheckArguments();
		Scenes.Register();
		OpenMainMenu();
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Run(line))
		{
		}
	}

	// what the built game's start does before the menu: loads settings.dat, or restores and saves the defaults
	public static void OpenMainMenu()
	{
		if (!Settings.Load())
		{
			Settings.Restore();
			Settings.Save();
		}
		Settings.SetLanguage(Settings.language);
		EngineHost.LoadScene(GameGlobals.LevelMainMenu);
		Commands.Wait(Commands.FrameStep);
	}
}
