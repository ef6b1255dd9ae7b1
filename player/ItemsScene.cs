// The main scene: the things lying in the house to take or use, each in its room.
using UnityEngine;

public static partial class Scenes
{
	static void BuildItems()
	{
	}
}
