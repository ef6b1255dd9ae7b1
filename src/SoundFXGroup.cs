using UnityEngine;
using System;

/// <summary>
/// Class that holds a group of Sound FX, that can be played in the sound for a sound group identified by the group name.
/// I.e. mjau, a group that contains sounds for cats
/// Prerequisite: UnityEngine.Component
/// </summary>
public class SoundFXGroup : MonoBehaviour 
{
	public string groupname;				// The name of the group that identifies this set of Sound FX
	public MasterAudio.BUSNAME bus = MasterAudio.BUSNAME.NONE; // the bus this groupe belongs to

	public float volume = 1.0f;				// Volume scaling multiplier 

	public float distNear = 5;				// Distance in which the sound will play in full volume
	public float distFar = 500;				// Distance at which the sound will fade to zero
	public AudioClip[] sounds;				// The sound clips of this group

	public PlaybackMode playbackMode;		// Randomized, go forward, go backward
	[HideInInspector]
	public int[] shuffleList;
	[HideInInspector]
	public int shuffleIndex;
	[HideInInspector]
	public int lastPlayedSample;

	public enum PlaybackMode 
	{
		Randomized=0,				
		Forward, 
		Reward
	};
		
	/// <summary>
	/// Checks the bus setting and creates the initial shuffle list
	/// </summary>
	void Awake()
	{
		if (bus == MasterAudio.BUSNAME.NONE)
			Debug.LogError("Bus not set in group: " + groupname + " in soundgroup: " + gameObject.name);
	
		shuffleList = new int[sounds.Length];
		shuffleIndex = 0;
		createShuffleList();
	}	

	public void createShuffleList()
	{		
		// Keep track of the last value from last time around
		int lastValue = shuffleList.Length > 0 ? shuffleList[shuffleList.Length -1] : 0;

		for( int i = 0; i < shuffleList.Length; i ++)
			shuffleList[i] = i;

		if (shuffleList.Length < 3)
			return;

		// Array Shuffle
		for( int i = 0; i < shuffleList.Length; i ++)
		{
			int rnd1 = UnityEngine.Random.Range(0, shuffleList.Length);
			int rnd2 = UnityEngine.Random.Range(0, shuffleList.Length);
			int temp = shuffleList[rnd1];
			shuffleList[rnd1] = shuffleList[rnd2];
			shuffleList[rnd2] = temp;
		}

		// If the array resulted in the same value, swap the first value
		if( shuffleList[0] == lastValue)
		{
			int tmp = shuffleList[0];
			shuffleList[0] = shuffleList[shuffleList.Length-1];						
			shuffleList[shuffleList.Length-1] = tmp;
		}
	}
}
