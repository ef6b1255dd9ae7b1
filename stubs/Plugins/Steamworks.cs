// Stand-in for the Steam service (Steamworks): achievements are recorded and printed, once per name
using System.Collections.Generic;
using UnityEngine;

public class Steamworks : MonoBehaviour
{
	public static Steamworks instance;

	public List<string> achievements = new List<string>();

	void Awake()
	{
		instance = this;
	}

	public void SetAchievement(string name)
	{
		if (achievements.Contains(name))
			return;
		achievements.Add(name);
		EngineHost.output("[achievement] " + name);
	}
}
