// The main scene: the scares placed in the level (not ShockEffects' children), each in its room, and what ShockEffects' effects take from the house.
using UnityEngine;

public static partial class Scenes
{
	static void BuildLevelScares()
	{
	}
}
