/*
 * Plays playGuitar at the object on Interact. The collider then stays off and input is ignored
 * until the returned sound object reads as null, which re-arms it.
 */
using Rewired;
using UnityEngine;

public class ObjectGitarre : MonoBehaviour
{
	public int mode;

	private HighlightableObject highlight;

	private BoxCollider gitarreCollider;

	private GameObject sound;

	private void Start()
	{
		this.highlight = base.GetComponent<HighlightableObject>();
		this.gitarreCollider = base.GetComponent<BoxCollider>();
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.highlight.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				this.sound = MasterAudio.soundPlayAtPosition("playGuitar", base.transform.position, 1f, 0.01f);
				this.gitarreCollider.enabled = false;
				this.mode = 1;
			}
		}
		else if (this.mode == 1 && this.sound == null)
		{
			this.gitarreCollider.enabled = true;
			this.mode = 0;
		}
	}
}
