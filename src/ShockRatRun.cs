/*
 * Makes a group of rats wait, then scurry along four waypoints and vanish once the player triggers
 * them. Each child is a rat carrying waypoint markers pos_01 to pos_04; Awake stores their world
 * positions and then destroys the markers. ratControll steps every rat through its own modes: a
 * short delay before going idle, waiting for the trigger, a second short delay, then running from
 * waypoint to waypoint until the rat is destroyed. Update calls it in mode 0 so the rats settle
 * into idle, switches to mode 1 on a proximity or door trigger, and moves to mode -1 once
 * ratControll reports no rat left.
 */
using UnityEngine;

public class ShockRatRun : MonoBehaviour
{
    /// <summary>
    /// 0 waits for the trigger, 1 runs the rats, and -1 is finished and does nothing.
    /// </summary>
    public int mode;

    public float speed = 3.0f;
    public bool playScareSound = true;

    /// <summary>
    /// Awake reconciles these two flags so that exactly one of them is true, and useDoorTrigger is
    /// only kept when a door is assigned.
    /// </summary>
    public bool useTriggerZone = true;
    public float triggerRadius = 3.0f;

    public bool useDoorTrigger;
    public ObjectDoor door;

    //private
    GameObject[] rat;
    Animation[] ratAnimation;

    /// <summary>
    /// Per-rat state: 0 initial delay, 1 idle until triggered, 2 start delay, 3 running, -1
    /// destroyed.
    /// </summary>
    int[] ratMode;
    float[] ratDelay;
    Vector3[] direction;
    Quaternion[] destRotation;
    /// <summary>
    /// Four world-space waypoints per rat, visited in order through ratPointIndex.
    /// </summary>
    Vector3[,] destPosition;
    int[] ratPointIndex;

    /// <summary>
    /// The running footstep sound object for each rat, started only while its entry is still null.
    /// </summary>
    GameObject[] footstepSound;
    public bool useFootstepSound = true;
    public float volumeFootsteps = 1.0f;

    public bool useTerrain;
    public float groundOffset;
    public Terrain terrain;

    void Awake()
    {

        // Every per-rat array is sized by the child count, and each child needs all four pos_
        // markers for the lookups below.
        int numRats = this.transform.childCount;
        this.rat = new GameObject[numRats];
        this.ratAnimation = new Animation[numRats];
        this.destPosition = new Vector3[numRats, 4];
        this.direction = new Vector3[numRats];
        this.ratDelay = new float[numRats];
        this.ratMode = new int[numRats];
        this.destRotation = new Quaternion[numRats];
        this.ratPointIndex = new int[numRats];
        this.footstepSound = new GameObject[numRats];

        int cnt = 0;
        foreach (Transform child in this.transform)
        {
            this.rat[cnt] = child.gameObject;
            this.ratAnimation[cnt] = this.rat[cnt].GetComponent<Animation>();

            this.destPosition[cnt, 0] = this.rat[cnt].transform.Find("pos_01").position;
            this.destPosition[cnt, 1] = this.rat[cnt].transform.Find("pos_02").position;
            this.destPosition[cnt, 2] = this.rat[cnt].transform.Find("pos_03").position;
            this.destPosition[cnt, 3] = this.rat[cnt].transform.Find("pos_04").position;

            // The markers are children of the rat and would move with it, so their positions are
            // copied first and the objects removed.
            Destroy(this.rat[cnt].transform.Find("pos_01").gameObject);
            Destroy(this.rat[cnt].transform.Find("pos_02").gameObject);
            Destroy(this.rat[cnt].transform.Find("pos_03").gameObject);
            Destroy(this.rat[cnt].transform.Find("pos_04").gameObject);

            this.ratPointIndex[cnt] = 0;
            this.ratMode[cnt] = 0;
            // Staggers the moment each rat switches to idle by up to 0.8 seconds.
            this.ratDelay[cnt] = Random.Range(0.0f, 0.8f);

            cnt++;
        }

        if (this.useTerrain == true)
        {
            if (this.terrain == null)
            {
                this.useTerrain = false;
                Debug.LogError("RatRun: Use terrain is enabled but no terrain is assigned.");
            }
        }

        // With both triggers enabled, an assigned door wins; otherwise the zone is used.
        if (useDoorTrigger == true && useTriggerZone == true)
        {
            if (door != null)
            {
                useTriggerZone = false;
                Debug.LogError("RatRun uses triggerZone and doorTrigger. Door will be uses at it is assgined.");
            }
            else
            {
                useDoorTrigger = false;
                Debug.LogError("RatRun uses triggerZone and doorTrigger. TriggerZone will be used as door is not assigned.");
            }
        }

        // A door trigger without a door is switched off here, and the next check then falls back
        // to the zone.
        if (useDoorTrigger == true && door == null)
        {
            useDoorTrigger = false;
            Debug.LogError("RatRun uses doorTrigger. TriggerZone will be used as door is not assigned.");
        }

        // If no trigger is left enabled, the zone is used.
        if (useDoorTrigger == false && useTriggerZone == false)
        {
            useTriggerZone = true;
            Debug.LogError("RatRun has no defined trigger! TriggerZone will be used.");
        }
    }


    /// <summary>
    /// Advances every rat by one frame and returns how many are not yet destroyed; rats in mode -1
    /// are skipped and not counted. A rat in mode 1 only moves on to mode 2 while the component's
    /// mode is 1.
    /// </summary>
    int ratControll()
    {
        int numActive = 0;

        for (int i = 0; i < this.rat.Length; i++)
        {
            if (this.ratMode[i] == 0)
            {
                numActive++;
                this.ratDelay[i] -= Time.deltaTime;
                if (this.ratDelay[i] <= 0.0f)
                {
                    // Sets a fresh delay of 0 to 0.4 seconds. It is counted down in mode 2 after
                    // the trigger, so the rats start running at scattered moments.
                    this.ratDelay[i] = Random.Range(0.0f, 0.4f);
                    this.ratAnimation[i].Play("idle");
                    this.ratMode[i] = 1;
                }

            }
            else if (this.ratMode[i] == 1)
            {
                numActive++;
                if (this.mode == 1)
                {
                    this.ratMode[i] = 2;
                }

            }
            else if (this.ratMode[i] == 2)
            {
                numActive++;
                this.ratDelay[i] -= Time.deltaTime;
                if (this.ratDelay[i] <= 0.0f)
                {
                    this.ratMode[i] = 3;
                    this.ratAnimation[i].Stop();
                    this.ratAnimation[i].Play("run");

                    // Heads straight for the current waypoint. The direction stays fixed until
                    // that waypoint is reached and is only recomputed then.
                    this.direction[i] = (this.destPosition[i, this.ratPointIndex[i]] - this.rat[i].transform.position).normalized;
                    this.destRotation[i] = Quaternion.LookRotation(this.direction[i]);

                    MasterAudio.soundPlayAtPositionAndFollowTransform("ratSqueak", this.rat[i].transform, Vector3.zero, 1.0f, 0.01f);
                }

            }
            else if (this.ratMode[i] == 3)
            {
                if (this.useFootstepSound == true)
                {
                    if (this.footstepSound[i] == null)
                    {
                        this.footstepSound[i] = MasterAudio.soundPlayAtPositionAndFollowTransform("footstepsRodentFast", this.rat[i].transform, Vector3.zero, this.volumeFootsteps, 0.01f);
                    }

                }

                numActive++;
                // Moves speed units per second along the fixed direction; at the default 3, a
                // waypoint 6 units away is reached in about 2 seconds.
                this.rat[i].transform.position += Time.deltaTime * this.direction[i] * this.speed;
                // Turns toward the heading by a fraction of 10 per second of the remaining angle,
                // giving a smooth turn rather than a snap.
                this.rat[i].transform.rotation = Quaternion.Slerp(this.rat[i].transform.rotation, this.destRotation[i], 10.0f * Time.deltaTime);

                // A rat counts as arrived when its squared distance to the waypoint drops below 1,
                // that is within 1 unit.
                if ((this.rat[i].transform.position - this.destPosition[i, this.ratPointIndex[i]]).sqrMagnitude < 1.0f)
                {
                    this.ratPointIndex[i]++;
                    // After the fourth waypoint, at index 4, the rat is destroyed and marked -1 so
                    // later calls skip it.
                    if (this.ratPointIndex[i] >= 4)
                    {
                        //BYE
                        Destroy(this.rat[i]);
                        this.ratMode[i] = -1;
                    }
                    else
                    {
                        //next point
                        this.direction[i] = (this.destPosition[i, this.ratPointIndex[i]] - this.rat[i].transform.position).normalized;
                        this.destRotation[i] = Quaternion.LookRotation(this.direction[i]);

                        MasterAudio.soundPlayAtPositionAndFollowTransform("ratSqueak", this.rat[i].transform, Vector3.zero, 1.0f, 0.01f);
                    }

                }

                // Runs after the move and the turn, so the terrain snap decides the height and
                // tilt for this frame.
                if (this.useTerrain == true)
                {
                    AdjustToTerrain(this.rat[i]);
                }

            }
        }

        return numActive;
    }

    /// <summary>
    /// Places the rat on the terrain surface and tilts it to the slope while keeping its heading.
    /// The rat's position is converted to terrain-local space and divided by the terrain size,
    /// giving 0 to 1 coordinates for the normal lookup; these are clamped at the edges. The height
    /// comes from SampleHeight plus the terrain's own y.
    /// </summary>
    void AdjustToTerrain(GameObject rat)
    {
        Vector3 start = rat.transform.position;
        float w = terrain.terrainData.size.x;
        float l = terrain.terrainData.size.z;
        Vector3 local = this.terrain.transform.InverseTransformPoint(start);
        float mX = Mathf.Clamp01(local.x / w);
        float mZ = Mathf.Clamp01(local.z / l);
        float newY = this.terrain.SampleHeight(start) + terrain.GetPosition().y;

        Vector3 normal = this.terrain.terrainData.GetInterpolatedNormal(mX, mZ);
        //set position
        Vector3 position = rat.transform.position;
        // groundOffset is added on top of the sampled surface height.
        position.y = newY + this.groundOffset;
        rat.transform.position = position;
        //aligning with normal
        Vector3 newForward = rat.transform.forward;
        newForward.Normalize();
        // Two cross products rebuild an orthonormal frame: right is perpendicular to the normal
        // and the old forward, and the new forward lies in the slope plane. On flat ground the
        // normal points straight up, and the forward keeps only its horizontal direction.
        Vector3 newRight = Vector3.Cross(normal, newForward);
        newRight.Normalize();
        newForward = Vector3.Cross(newRight, normal);

        rat.transform.right = newRight;
        rat.transform.up = normal;
        // This final rotation sets the whole orientation from the new forward and the normal,
        // replacing the right and up assignments above.
        rat.transform.rotation = Quaternion.LookRotation(newForward, normal);
    }

    void Update()
    {
        if (this.mode == 0)
        {
            // While shock effects are disabled, everything in mode 0 is frozen, including the
            // rats' idle setup.
            if (GameGlobals.disableShockEffects == true)
            {
                return;
            }

            // Runs the rats through their pre-trigger modes so they are already idle when the
            // trigger fires.
            ratControll();

            if (this.useTriggerZone == true)
            {
                // Distance from this object's position, compared squared: the default radius 3
                // gives a limit of 9.
                if ((GameGlobals.player.transform.position - this.transform.position).sqrMagnitude < this.triggerRadius * this.triggerRadius)
                {
                    if (this.playScareSound == true)
                    {
                        // The integer Random.Range excludes its upper bound, so this is an even
                        // pick between two clips.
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
            else if (this.useDoorTrigger == true)
            {
                // The door trigger fires on the first frame the door reports it is opening.
                if (this.door.doorIsOpening == true)
                {
                    if (this.playScareSound == true)
                    {
                        MasterAudio.sound2DPlayClip("shockRiser", "shock_riser_05", 1.0f, 0.01f);
                        GameGlobals.hudDisplay.showScreenFlash = true;
                        GameGlobals.hudDisplay.screenFlashValue = 0.2f;
                    }

                    GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.HIGH, 2.0f);

                    this.mode = 1;
                }
            }
        }
        else if (this.mode == 1)
        {
            int ratActive = ratControll();

            // Once ratControll finds every rat destroyed, the effect ends.
            if (ratActive == 0)
            {
                this.mode = -1;
            }
        }




    }
}
