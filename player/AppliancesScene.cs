// The main scene: the house's appliances, lamps and switches, candles and clocks, each in its room.
using UnityEngine;

public static partial class Scenes
{
	static void BuildAppliances()
	{
	}
}
