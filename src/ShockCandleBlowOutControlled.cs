/*
 * Blows out the assigned candles one by one, half a second apart, once the player enters
 * triggerRadius. delay starts at 0, so the first candle goes out on the next frame; with three
 * candles they go at about 0, 0.5 and 1 second. An empty array ends it in Start.
 */
using UnityEngine;

public class ShockCandleBlowOutControlled : MonoBehaviour
{
	private void Start()
	{
		this.mode = 0;
		this.index = 0;
		this.delay = 0f;
		if (this.candles.Length <= 0)
		{
			Debug.Log("Candle Blow Out Controlled: No candles assgined!");
			this.mode = -1;
		}
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			if ((base.gameObject.transform.position - GameGlobals.player.transform.position).sqrMagnitude < this.triggerRadius * this.triggerRadius)
			{
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				MasterAudio.sound2DPlay("shockAnounceChange", 1f, 0.01f);
				GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.HIGH, 1f);
				this.candles[this.index].blowOutCandle();
				this.delay = 0.5f;
				this.index++;
				if (this.index >= this.candles.Length)
				{
					this.mode = -1;
				}
			}
		}
	}

	public int mode;

	public float triggerRadius = 1.5f;

	public ObjectCandleHolder[] candles;

	private int index;

	private float delay;
}
