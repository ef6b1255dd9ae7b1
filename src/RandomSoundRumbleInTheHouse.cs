/*
 * Plays a random house noise every few seconds at one of several fixed spots and reports each
 * noise as a low-priority shock. Start turns the seven group flags into an array, reads the world
 * positions of all children and destroys them, so the children serve only as position markers.
 * Update counts down a delay, picks a random spot and an enabled group, plays that group's sound
 * and draws a new delay between minDelay and maxDelay.
 */
using UnityEngine;

public class RandomSoundRumbleInTheHouse : MonoBehaviour {

	public bool randomCreaks;
	public bool randomRattle;
	public bool randomRumble;
	public bool randomSqueak;
	public bool randomTock;
	public bool randomWinch;

	public float minDelay = 5.0f;
	public float maxDelay = 10.0f;
	public bool rumbleInTheHouse = true;

	[Header ("-------- Debug Outputs --------------------------------------------------------")]
	public float delay;

	public Vector3[] position;
	public int numPositions;

	private bool[] groupEnabled;
	
	void Start () {
		this.groupEnabled = new bool[7];
		this.groupEnabled [0] = this.rumbleInTheHouse;
		this.groupEnabled [1] = this.randomCreaks;
		this.groupEnabled [2] = this.randomRattle;
		this.groupEnabled [3] = this.randomRumble;
		this.groupEnabled [4] = this.randomSqueak;
		this.groupEnabled [5] = this.randomTock;
		this.groupEnabled [6] = this.randomWinch;
		int i;
		bool groupTrue = false;
		for (i=0; i<7; i++) {
			if (this.groupEnabled[i]) 
				groupTrue = true;
		}
		// With no group enabled, the rumble group is forced on so the picking loop in Update can
		// still hit something.
		if (! groupTrue) {
			this.rumbleInTheHouse = true;
			this.groupEnabled[0] = true;
			Debug.LogWarning ("Rumble In The House: No sound enabled!");
		}

		this.numPositions = 0;
		foreach (Transform child in this.transform)
			if (child != null)
				this.numPositions++;
		// Needs at least one child; with none the array is empty and position[posId] in Update
		// throws.
		this.position = new Vector3[this.numPositions];

		this.numPositions = 0;
		foreach (Transform child in this.transform) {
			position [this.numPositions] = child.position;
			this.numPositions++;
		}

		foreach (Transform child in this.transform) {
			Destroy (child.gameObject);
		}
		
		this.delay = Random.Range (10.0f, 15.0f);
	}
	
	void Update () {
		// While shock effects are disabled the countdown is frozen, not running.
		if (GameGlobals.disableShockEffects)
			return;
		
		this.delay -= Time.deltaTime;
		if (this.delay <= 0.0f) {
			this.delay = Random.Range (minDelay, maxDelay);
			int posId = Random.Range (0, this.numPositions);
			
			int tries = 0; // falls back to group 0 if no enabled group was hit within 25 tries
			int groupToUse = -1;
			// Draws groups until an enabled one comes up, and after 26 misses uses group 0. For
			// example, with only group 5 enabled each draw hits with odds 1/7.
			while (groupToUse == -1) {
				int group = Random.Range (0, 7);
				if (this.groupEnabled[group])
					groupToUse = group;
				else 
					tries++;
				if (tries > 25)
					groupToUse = 0;
			}
			
			switch (groupToUse) {
			case 0:
				MasterAudio.soundPlayAtPosition ("rumble", this.position [posId], 1.0f, 0.01f);
				break;
			case 1:
				MasterAudio.soundPlayAtPosition ("randomNoiseCreak", this.position [posId], 1.0f, 0.01f);
				break;
			case 2:
				MasterAudio.soundPlayAtPosition ("randomNoiseRattle", this.position [posId], 1.0f, 0.01f);
				break;
			case 3:
				MasterAudio.soundPlayAtPosition ("randomNoiseRumble", this.position [posId], 1.0f, 0.01f);
				break;
			case 4:
				MasterAudio.soundPlayAtPosition ("randomNoiseSqueak", this.position [posId], 1.0f, 0.01f);
				break;
			case 5:
				MasterAudio.soundPlayAtPosition ("randomNoiseTock", this.position [posId], 1.0f, 0.01f);
				break;
			case 6:
				MasterAudio.soundPlayAtPosition ("randomNoiseWinch", this.position [posId], 1.0f, 0.01f);
				break;
			}
			GameGlobals.scareDetection.shockEffectCreated (ScareDetection.ShockPriority.LOW, 1.0f);
		}
		
	}
}
