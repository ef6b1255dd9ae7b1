/*
 * Piano: an Interact press on the highlighted piano plays a sound and disables the collider until
 * the returned sound object is gone, then allows the next press.
 */
using UnityEngine;

public class ObjectKlavier : MonoBehaviour
{

	/// <summary>
	/// 0 waits for input and 1 waits for the sound to end; Start does not set it, so it begins at
	/// its serialized value.
	/// </summary>
	public int mode;

	private HighlightableObject highlight;

	private BoxCollider klavierCollider;

	private GameObject sound;
 
	 
	void  Start ()
	{
		highlight = GetComponent<HighlightableObject>();

		klavierCollider = GetComponent<BoxCollider>(); 
	}

	 
	void  Update ()
	{
		if (mode == 0) 
		{
			if (highlight.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
			{
				sound = MasterAudio.soundPlayAtPosition("playPiano", gameObject.transform.position, 1, 0.01f);

				klavierCollider.enabled = false;
				mode = 1;
			}
		} 
		else if (mode == 1) 
		{
			if(sound == null) 
			{
				klavierCollider.enabled = true;
				mode = 0;
			}

		}

	}

}
