/*
 * Rocks a chair on its local x axis from time to time. After a random delay, mode 1 tilts it
 * forward at 7 degrees per second up to 9, and mode 2 tilts it back at 12 degrees per second down
 * to -7. The two alternate, and each return to -7 counts as one swing. After maxSwings swings,
 * mode 3 brings the chair up to 0 and mode 0 draws a new delay, so the effect repeats.
 */
using UnityEngine;

public class ShockSchaukelstuhl : MonoBehaviour
{

    public int mode;
    public float delay;

    public Transform schaukelstuhl;

    public float minDelay = 30.0f;
    public float maxDelay = 180.0f;

    public int maxSwings = 3;

    float angle;

    int numSwings;

    void Start()
    {
        this.delay = Random.Range(this.minDelay, this.maxDelay);
        this.mode = 0;

        this.angle = 0.0f;
    }

    void Update()
    {
        if (this.mode == 0)
        {
            this.delay -= Time.deltaTime;
            if (this.delay < 0.0f)
            {
                //swing ok
                this.angle = 0.0f;
                MasterAudio.soundInRoomPlayAtPosition("swingForth", this.schaukelstuhl.position, 1.0f, 0.01f, 0);
                this.numSwings = 0;
                this.mode = 1;
            }
        }
        else if (this.mode == 1)
        {
            //swing forward
            this.angle += Time.deltaTime * 7.0f;
            // The first forward swing from 0 takes about 1.3 seconds; later ones start from -7 and
            // take 16 / 7, about 2.3 seconds.
            if (this.angle >= 9.0f)
            {
                this.angle = 9.0f;
                //change->swing back
                MasterAudio.soundInRoomPlayAtPosition("swingBack", this.schaukelstuhl.position, 1.0f, 0.01f, 0);

                this.mode = 2;
            }

            // Sets the whole local rotation, so y and z are reset to 0.
            this.schaukelstuhl.transform.localEulerAngles = new Vector3(this.angle, 0.0f, 0.0f);
        }
        else if (this.mode == 2)
        {
            //swing backward
            this.angle -= Time.deltaTime * 12.0f;
            if (this.angle <= -7.0f)
            {
                this.mode = 1;
                this.angle = -7.0f;
                MasterAudio.soundInRoomPlayAtPosition("swingForth", this.schaukelstuhl.position, 1.0f, 0.01f, 0);

                // With maxSwings 3, the chair reaches -7 three times, and the third time switches
                // to mode 3. The swingForth sound still plays, and the mode 1 set above is
                // replaced by mode 3 in the same frame.
                this.numSwings++;
                if (this.numSwings >= this.maxSwings)
                {
                    this.mode = 3;
                }
            }
          


            this.schaukelstuhl.transform.localEulerAngles = new Vector3(this.angle, 0.0f, 0.0f);
        }
        else if (this.mode == 3)
        {
            //swing back to 0 degree
            this.angle += Time.deltaTime * 12.0f;
            // Rising from -7 at 12 degrees per second, the chair comes back to rest in about 0.6
            // seconds.
            if (this.angle >= 0.0f)
            {
                //done
                this.angle = 0.0f;
                this.delay = Random.Range(this.minDelay, this.maxDelay);
                this.mode = 0;
            }

            this.schaukelstuhl.transform.localEulerAngles = new Vector3(this.angle, 0.0f, 0.0f);
        }
    }
}
