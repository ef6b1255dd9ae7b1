/*
 * With a 1 in 8 chance per Start, shows a figure behind a door for a moment; otherwise the object
 * destroys itself. After 120–400 s the scare arms. It triggers once the player is in roomID and
 * the door's doorMode is 0. It fires when the door starts opening: the figure shows, a flash and
 * sound follow 0.4 s later, and it hides and destroys itself 0.1 s after that.
 */
using UnityEngine;

public class ShockGirlInDoor : MonoBehaviour 
{
	public int roomID = -1;
	
	public int mode; //debug display
	public ObjectDoor door;
	public float delay;
	
	//girl:
	Renderer girlRenderer;
	
	
	
	void Start() 
	{
		// The integer Random.Range returns 0 to 7, so only the value 0 keeps the object.
		if (Random.Range(0,8)==0)	//12,5 % Chance ob Mädchen erscheint
		{
			// Start in z.B. 2-6 minuten
			delay = Random.Range(120f, 400f);
			
			girlRenderer = GetComponent<Renderer>();
			girlRenderer.enabled = false; //deaktivieren
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	void Update() 
	{
		if (mode==0)
		{
			delay -= Time.deltaTime;
			if (delay<0)
			{
				mode = 1;
			}
		}
		else if (mode==1)
		{
			// roomID defaults to -1, so it must be set for this check to pass.
			if (GameGlobals.roomInfo.roomID==roomID && door.doorMode==0)
			{
				mode = 2;
			}
		}
		else if (mode==2) 	//Tür öffnet sich
		{
			// The room is not checked again here, so the figure appears whenever the door opens
			// after arming.
			if (door.doorIsOpening)
			{
				delay = 0.4f; 
				girlRenderer.enabled = true;
				mode = 3;
			}
		}
		else if (mode==3)
		{
			delay -= Time.deltaTime;
			if (delay<0)
			{
				//Flash
				GameGlobals.hudDisplay.showScreenFlash = true;
				GameGlobals.hudDisplay.screenFlashValue = 0.6f;
	
				//Scare
				switch (Random.Range(0, 4))
				{
					case 0: MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_01", 1f, 0.01f); break;
					case 1: MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_03", 1f, 0.01f); break;
					case 2: MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_05", 1f, 0.01f); break;
					case 3: MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_06", 1f, 0.01f); break;
				}

				GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.HIGH, 0.5f);
				
				// The figure stays visible for 0.1 s after the flash before it is hidden.
				delay = 0.1f;
				mode = 4;
			}
		}
		else if (mode==4)
		{
			delay -= Time.deltaTime;
			if (delay<0)
			{
				girlRenderer.enabled = false;
				mode = -1;
				
				Destroy(this.gameObject);
			}
		}
	}
}
