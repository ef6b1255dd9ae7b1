/*
 * Swaps a hidden book stack into place when the player cannot see room 8, and optionally blows it
 * apart when they walk up to it. Start looks up the child objects stapel and stapelExplode and
 * hides both; allowExplosion chooses which one appears. mode goes 0 (random wait), 1 (wait until
 * room 8 is out of view), 2 (wait for the player near the stack), 3 (one frame of impulses), then
 * -1, which no branch handles.
 */
using System;
using UnityEngine;

public class ShockBuecherstapel : MonoBehaviour
{
	private void Start()
	{
		this.mode = 0;
		this.stapel = base.transform.Find("stapel").gameObject;
		this.stapelExplode = base.transform.Find("stapelExplode").gameObject;
		this.stapelExplode.SetActive(false);
		this.stapel.SetActive(false);
		this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.mode = 1;
				if (this.allowExplosion)
				{
					// Averages the world positions of the explosion stack's children into
					// stapelPos, the point the mode 2 proximity test of 1.7 units measures from.
					float sumX = 0f;
					float sumY = 0f;
					float sumZ = 0f;
					float lowestY = 500f;
					foreach (Transform buch in this.stapelExplode.transform)
					{
						if (buch.position.y < lowestY)
						{
							lowestY = buch.position.y;
						}
						sumX += buch.position.x;
						sumY += buch.position.y;
						sumZ += buch.position.z;
					}
					sumX /= this.stapelExplode.transform.childCount;
					sumY /= this.stapelExplode.transform.childCount;
					sumZ /= this.stapelExplode.transform.childCount;
					this.stapelPos = new Vector3(sumX, sumY, sumZ);
				}
			}
		}
		else if (this.mode == 1)
		{
			// Showing the stack and hiding booksToDisable only while room 8 is out of view keeps
			// the swap unseen.
			if (!GameGlobals.roomInfo.isRoomVisibleFromPlayer(8))
			{
				if (this.allowExplosion)
				{
					this.stapelExplode.SetActive(true);
				}
				else
				{
					this.stapel.SetActive(true);
				}
				for (int i = 0; i < this.booksToDisable.Length; i++)
				{
					this.booksToDisable[i].SetActive(false);
				}
				this.delay = UnityEngine.Random.Range(3f, 5f);
				this.mode = 2;
			}
		}
		else if (this.mode == 2)
		{
			if (GameGlobals.roomInfo.roomID == 8 && Vector3.Distance(this.stapelPos, GameGlobals.player.transform.position) < 1.7f)
			{
				if (this.allowExplosion)
				{
					foreach (Transform buch in this.stapelExplode.transform)
					{
						buch.GetComponent<Rigidbody>().isKinematic = false;
						buch.gameObject.SetActive(true);
					}
					this.mode = 3;
				}
				else
				{
					this.mode = -1;
				}
			}
		}
		else if (this.mode == 3)
		{
			// Each book gets one random impulse, sideways within -6 to 6 and upward within 0 to 9,
			// applied in a single frame before the effect ends.
			foreach (Transform buch in this.stapelExplode.transform)
			{
				buch.GetComponent<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-6f, 6f), UnityEngine.Random.Range(0f, 9f), UnityEngine.Random.Range(-6f, 6f)), ForceMode.Impulse);
			}
			GameGlobals.hudDisplay.screenFlashValue = 0.3f;
			GameGlobals.hudDisplay.showScreenFlash = true;
			MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_09", 1f, 0.01f);
			this.mode = -1;
		}
	}

	public bool allowExplosion;

	public int mode;

	public float minDelay = 30f;

	public float maxDelay = 180f;

	public float delay;

	public GameObject[] booksToDisable;

	private GameObject stapel;

	private GameObject stapelExplode;

	private Vector3 stapelPos;
}
