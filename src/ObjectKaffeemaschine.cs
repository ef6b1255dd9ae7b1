/*
 * Coffee machine. While power is on, an Interact press on the highlighted machine plays the brew
 * sound and counts the use. It then locks the machine until the sound object is gone; a power cut
 * removes the sound and disables the collider.
 */
using UnityEngine;

public class ObjectKaffeemaschine : MonoBehaviour
{

	public int mode;

	private HighlightableObject hightlightKaffeemaschine;
	private BoxCollider colliderKaffeemaschine;

	private GameObject sound;

	void  Start ()
	{
		hightlightKaffeemaschine = GetComponent<HighlightableObject>();
		colliderKaffeemaschine = GetComponent<BoxCollider>(); 
		mode = 0;
	}

 
	void  Update ()
	{
		// Without power, mode is left as it is. Because the sound is destroyed, mode 1 unlocks
		// once power returns.
		if (!GameGlobals.electricalLightEnabled) 
		{
			if(sound != null)
			{
				Destroy(sound);
			}
			colliderKaffeemaschine.enabled = false;
			return;
		}
 
		if (mode == 0) 
		{
			colliderKaffeemaschine.enabled = true;
			if (hightlightKaffeemaschine.currentState == true && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) 
			{

				sound = MasterAudio.soundInRoomPlayAtPosition("kaffeemaschine", gameObject.transform.position, 1, 0.01f, 3);
				GameGlobals.numCoffeemachineUsage = GameGlobals.numCoffeemachineUsage + 1;
				// Equality, not >=, so the achievement call happens only on the tenth use.
				if(GameGlobals.numCoffeemachineUsage == 10)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0015_COFFEEJUNKIE");
				}
				
				colliderKaffeemaschine.enabled = false; 
				mode = 1; 

			}
		} 
		else if (mode == 1) 
		{

			if(sound == null) 
			{
						colliderKaffeemaschine.enabled = true;
						mode = 0;
			}

		}

		

	}
}
