/*
 * Makes a flock of ravens take off and fly away when the player comes near or triggerNow is set.
 * Each child is a raven with a "destPos" child; Awake stores that child's world position along
 * with the flight direction and facing toward it. After the trigger, RavenControll moves each
 * raven from a tiny delay through take-off into flight and destroys it near its target. The
 * component moves to mode -1 when no raven remains.
 */
using UnityEngine;

public class ShockRavenStart : MonoBehaviour
{

    public int mode;
    public bool playScareSound = true;

    public float triggerRadius = 3.0f;
    /// <summary>
    /// Public switch that fires the trigger regardless of distance.
    /// </summary>
    public bool triggerNow;

    public float speed = 5.0f;

    //private
    int[] ravenMode;
    GameObject[] raven;
    Animation[] ravenAnimation;
    /// <summary>
    /// Flight targets stored as world positions at Awake, so they stay put even though the destPos
    /// marker is a child of the moving raven.
    /// </summary>
    Vector3[] destPositions;
    Vector3[] direction;
    float[] ravenDelay;
    Quaternion[] destRotation;




    void Awake()
    {

        int numRaven = this.transform.childCount;                      
        this.raven = new GameObject[numRaven];
        this.ravenAnimation = new Animation[numRaven];
        this.destPositions = new Vector3[numRaven];
        this.direction = new Vector3[numRaven];
        this.ravenDelay = new float[numRaven];
        this.ravenMode = new int[numRaven];
        this.destRotation = new Quaternion[numRaven];

        int cnt = 0;
        foreach (Transform child in this.transform)
        {
            this.raven[cnt] = child.gameObject;
            this.ravenAnimation[cnt] = this.raven[cnt].GetComponent<Animation>();

            // Every child must have a destPos child.
            this.destPositions[cnt] = this.raven[cnt].transform.Find("destPos").position;

            // Direction and facing are computed once from the start positions, so each raven flies
            // a straight line and never re-aims.
            this.direction[cnt] = (this.destPositions[cnt] - this.raven[cnt].transform.position).normalized;
            this.destRotation[cnt] = Quaternion.LookRotation(this.direction[cnt]);

            this.ravenMode[cnt] = 0;
            // A stagger of up to 0.1 seconds. Unlike the rats, this countdown only starts after
            // the trigger, because RavenControll is not called before then.
            this.ravenDelay[cnt] = Random.Range(0.0f,0.1f);

            cnt++;
        }

        this.mode = 0;
    }


    /// <summary>
    /// Steps every raven by one frame and returns how many are not yet destroyed; ravens in mode -1
    /// are skipped.
    /// </summary>
    int RavenControll()
    {
        int numActive = 0;

        for (int i = 0; i < this.raven.Length; i++)
        {
            if (this.ravenMode[i] == 0)
            {
                numActive++;
                this.ravenDelay[i] -= Time.deltaTime;
                if (this.ravenDelay[i] <= 0.0f)
                {
                    this.ravenAnimation[i].Stop();
                    this.ravenAnimation[i].Play("take off");

                    MasterAudio.soundPlayAtPositionAndFollowTransform("crowsTakeoff", this.raven[i].transform, Vector3.zero, 1.0f, 0.01f);

                    this.ravenMode[i] = 1;
                }

            }
            else if (this.ravenMode[i] == 1)
            {
                //takeoff fly
                numActive++;
                // The raven already moves while the take-off animation plays. Its rotation eases
                // at 2 per second, slower than the rats turn.
                this.raven[i].transform.position += Time.deltaTime * this.direction[i] * this.speed;
                this.raven[i].transform.rotation = Quaternion.Slerp(this.raven[i].transform.rotation, this.destRotation[i], 2.0f*Time.deltaTime);

                // The looping fly animation starts only once the take-off clip has finished.
                if (this.ravenAnimation[i].isPlaying == false)
                {
                    //change to fly
                    this.ravenAnimation[i].Play("fly");
                    this.ravenMode[i] = 2;
                }

            }
            else if (this.ravenMode[i] == 2)
            {
                numActive++;
                this.raven[i].transform.position += Time.deltaTime * this.direction[i] * this.speed;
                this.raven[i].transform.rotation = Quaternion.Slerp(this.raven[i].transform.rotation, this.destRotation[i], 2.0f * Time.deltaTime);

                // Arrival means a squared distance below 10, within about 3.16 units.
                if ((this.raven[i].transform.position - this.destPositions[i]).sqrMagnitude < 10.0f)
                {
                    //BYE
                    Destroy(this.raven[i]);
                    this.ravenMode[i] = -1;
                }

            }
        }

        return numActive;
    }

    void Update()
    {
        if (this.mode == 0)
        {
            if (GameGlobals.disableShockEffects == true)
            {
                return;
            }


            // Either condition is enough; with the default radius 3, the squared limit is 9.
            if ((GameGlobals.player.transform.position - this.transform.position).sqrMagnitude < this.triggerRadius * this.triggerRadius || this.triggerNow == true)
            {
                if (this.playScareSound == true)
                {
                    if (Random.Range(0, 2) == 0)
                    {
                        MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_01", 1.0f, 0.01f);
                    }
                    else
                    {
                        MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_03", 1.0f, 0.01f);
                    }


                    GameGlobals.hudDisplay.showScreenFlash = true;
                    GameGlobals.hudDisplay.screenFlashValue = 0.1f;
                }

                // The scare is reported even when playScareSound is off.
                GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.HIGH, 2.0f);

                this.mode = 1;
            }
        }
        else if (this.mode == 1)
        {
            int ravenActive = RavenControll();
            
            // Once every raven is destroyed, the effect ends.
            if (ravenActive == 0)
            {
                this.mode = -1;
            }
        }
          


    }
}
