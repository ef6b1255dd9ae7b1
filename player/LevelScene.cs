// The main scene: the level and rendering helpers.
using UnityEngine;

public static partial class Scenes
{
	static void BuildLevelHelpers()
	{
	}
}
