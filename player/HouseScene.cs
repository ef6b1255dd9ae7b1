// The main scene: the house's doors, windows and furniture (cupboards, drawers, toilets, taps, curtains), each in its room.
using UnityEngine;

public static partial class Scenes
{
	static void BuildHouse()
	{
	}
}
