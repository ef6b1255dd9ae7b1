/*
 * Freezes the player once they come within distance of this object, optionally only while the
 * current room matches roomID, then releases them after a pressure value climbs to 0.7. It drives
 * shared GameGlobals flags that other code reads: playerCantMove, playerUnderPressure and
 * playerPressureValue. mode runs 0 (armed), 1 (pressure building), 2 (done); mode 2 has no branch,
 * so the effect fires once.
 */
using UnityEngine;

public class ShockBlockPlayer : MonoBehaviour
{
	private void Start()
	{
		this.mode = 0;
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.useRoomID)
			{
				// Comparing squared lengths avoids a square root: with distance 5 the player must
				// be less than 25 squared units away.
				if (GameGlobals.roomInfo.roomID == this.roomID && (GameGlobals.player.transform.position - base.gameObject.transform.position).sqrMagnitude < this.distance * this.distance)
				{
					GameGlobals.playerCantMove = true;
					GameGlobals.playerUnderPressure = true;
					GameGlobals.playerPressureValue = 0f;
					MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_06", 1f, 0.01f);
					this.mode = 1;
				}
			}
			else if ((GameGlobals.player.transform.position - base.gameObject.transform.position).sqrMagnitude < this.distance * this.distance)
			{
				GameGlobals.playerCantMove = true;
				GameGlobals.playerUnderPressure = true;
				GameGlobals.playerPressureValue = 0f;
				MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_06", 1f, 0.01f);
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			// Pressure grows at 0.1 per second while any movement key is held and at 0.3
			// otherwise, so release takes 7 seconds when pushing against it and about 2.3 seconds
			// standing still.
			if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow))
			{
				GameGlobals.playerPressureValue += Time.deltaTime * 0.1f;
				if (GameGlobals.playerPressureValue >= 0.7f)
				{
					this.mode = 2;
					GameGlobals.playerCantMove = false;
					GameGlobals.playerUnderPressure = false;
					GameGlobals.playerPressureValue = 0f;
					GameGlobals.hudDisplay.screenFlashValue = 0.5f;
					GameGlobals.hudDisplay.showScreenFlash = true;
					MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_12", 1f, 0.01f);
				}
			}
			else
			{
				GameGlobals.playerPressureValue += Time.deltaTime * 0.3f;
				if (GameGlobals.playerPressureValue >= 0.7f)
				{
					this.mode = 2;
					GameGlobals.playerCantMove = false;
					GameGlobals.playerUnderPressure = false;
					GameGlobals.playerPressureValue = 0f;
					GameGlobals.hudDisplay.screenFlashValue = 0.5f;
					GameGlobals.hudDisplay.showScreenFlash = true;
					MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_12", 1f, 0.01f);
				}
			}
		}
	}

	public int mode;

	public bool useRoomID;

	public float distance = 5f;

	public int roomID = -1;
}
