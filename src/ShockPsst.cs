/*
 * Plays a single whispered "psst" 2D sound after a random delay, 120 to 600 seconds by default,
 * and then stays in mode -1.
 */
using UnityEngine;

public class ShockPsst : MonoBehaviour
{
    public float delay;
    public int mode;

    public float minDelay = 120.0f;
    public float maxDelay = 600.0f;

    void Start()
    {
        this.delay = Random.Range(this.minDelay, this.maxDelay);
        this.mode = 0;
    }

    void Update()
    {

        // The countdown only advances while the game is in its MAIN state, so time spent in other
        // states does not count.
        if (GameGlobals.mainGameState != GameGlobals.MainGameState.MAIN)
        {
            return;
        }

        if (this.mode == 0)
        {
            this.delay -= Time.deltaTime;
            if (this.delay < 0.0f)
            {
                MasterAudio.sound2DPlay("psst", 1.0f, 0.01f);

                this.mode = -1;
            }
        }

    }
}
