// The main scene: the house's furniture, appliances, lights, doors and windows, each in its room.
using UnityEngine;

public static partial class Scenes
{
	static void BuildHouse()
	{
	}
}
