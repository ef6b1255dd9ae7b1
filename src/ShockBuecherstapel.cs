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
					float num = 0f;
					float num2 = 0f;
					float num3 = 0f;
					float num4 = 500f;
					foreach (object obj in this.stapelExplode.transform)
					{
						Transform transform = (Transform)obj;
						if (transform.position.y < num4)
						{
							num4 = transform.position.y;
						}
						num += transform.position.x;
						num2 += transform.position.y;
						num3 += transform.position.z;
					}
					num /= (float)this.stapelExplode.transform.childCount;
					num2 /= (float)this.stapelExplode.transform.childCount;
					num3 /= (float)this.stapelExplode.transform.childCount;
					this.stapelPos = new Vector3(num, num2, num3);
				}
			}
		}
		else if (this.mode == 1)
		{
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
					foreach (object obj2 in this.stapelExplode.transform)
					{
						Transform transform2 = (Transform)obj2;
						transform2.GetComponent<Rigidbody>().isKinematic = false;
						transform2.gameObject.SetActive(true);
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
			foreach (object obj3 in this.stapelExplode.transform)
			{
				((Transform)obj3).GetComponent<Rigidbody>().AddForce(new Vector3(UnityEngine.Random.Range(-6f, 6f), UnityEngine.Random.Range(0f, 9f), UnityEngine.Random.Range(-6f, 6f)), ForceMode.Impulse);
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
