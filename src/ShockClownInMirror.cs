/*
 * Shows a clown in one of several mirrors for a quarter of a second by setting the shader float
 * _useSpecifiedCubemap on one of its materials. roomID, mirror and materialID are parallel arrays
 * indexed by currentActiveRoom, and mirrorRenderer is sized from roomID, so mirror and materialID
 * need at least as many entries. mode is a float but only takes the whole values 0, 1, 2 and -1,
 * and the effect runs once.
 */
using System;
using UnityEngine;

public class ShockClownInMirror : MonoBehaviour
{
	private void Start()
	{
		this.mode = 0f;
		this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
		this.mirrorRenderer = new Renderer[this.roomID.Length];
		for (int i = 0; i < this.roomID.Length; i++)
		{
			this.mirrorRenderer[i] = this.mirror[i].GetComponent<Renderer>();
		}
	}

	private void Update()
	{
		if (this.mode == 0f)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.currentActiveRoom = UnityEngine.Random.Range(0, this.roomID.Length);
				this.delay = UnityEngine.Random.Range(3.5f, 5f);
				this.mode = 1f;
			}
		}
		else if (this.mode == 1f)
		{
			if (GameGlobals.roomInfo.roomID == this.roomID[this.currentActiveRoom])
			{
				this.delay -= Time.deltaTime;
				// The 3.5 to 5 second delay only runs down in the chosen room; after that the
				// flash fires on the first frame the mirror is on screen and within 2.5 units.
				if (this.delay < 0f && this.mirrorRenderer[this.currentActiveRoom].isVisible && Vector3.Distance(this.mirror[this.currentActiveRoom].transform.position, GameGlobals.player.transform.position) < 2.5f)
				{
					this.mirrorRenderer[this.currentActiveRoom].materials[this.materialID[this.currentActiveRoom]].SetFloat("_useSpecifiedCubemap", 1f);
					this.delay = 0.25f;
					GameGlobals.hudDisplay.showScreenFlash = true;
					GameGlobals.hudDisplay.screenFlashValue = 0.25f;
					switch (UnityEngine.Random.Range(0, 3))
					{
					case 0:
						MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_01", 1f, 0.01f);
						break;
					case 1:
						MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_03", 1f, 0.01f);
						break;
					case 2:
						MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_04", 1f, 0.01f);
						break;
					}
					this.mode = 2f;
				}
			}
		}
		else if (this.mode == 2f)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.mirrorRenderer[this.currentActiveRoom].materials[this.materialID[this.currentActiveRoom]].SetFloat("_useSpecifiedCubemap", 0f);
				this.mode = -1f;
			}
		}
	}

	public float minDelay;

	public float maxDelay;

	public float delay;

	public float mode;

	public int[] roomID;

	public GameObject[] mirror;

	public int[] materialID;

	private Renderer[] mirrorRenderer;

	public float[] distance;

	public int currentActiveRoom;
}
