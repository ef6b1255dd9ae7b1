/*
 * Rings a phone at random intervals and scares the player if they stand close to it. Mode 0 counts
 * down a random delay and then switches to mode 1. Mode 1 lasts exactly one frame: it plays the
 * ring, checks the player's distance and returns to mode 0.
 */
using UnityEngine;

public class ShockPhoneRing : MonoBehaviour
{

    public int mode;
    public float delay;

    public GameObject phone;
    public int roomID = -1;

    public float minDelay = 30.0f;
    public float maxDelay = 180.0f;
    // Use this for initialization
    void Start()
    {
        // A roomID of -1 means none was set, so the room is looked up from the phone's position.
        if (this.roomID == -1)
        {
            this.roomID = GameGlobals.roomInfo.getRoomIDForPosition(this.phone.transform.position);
        }

        this.delay = Random.Range(this.minDelay, this.maxDelay);
        this.mode = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (this.mode == 0)
        {
            this.delay -= Time.deltaTime;
            if (this.delay < 0)
            {
                //ring
                this.delay = Random.Range(this.minDelay, this.maxDelay);
                // The next delay is already drawn above, so the following countdown starts right
                // after the ring.
                this.mode = 1;
                
            }
        }
        else if (this.mode == 1)
        {
            MasterAudio.soundInRoomPlayAtPosition("phoneRing", this.phone.transform.position, 1.0f, 0.01f, this.roomID);

            if (GameGlobals.roomInfo.roomID == this.roomID)
            {
                // Comparing the squared distance against 25 means within 5 units, without a square
                // root. The scare fires only when the player is also in the phone's room.
                if ((GameGlobals.player.transform.position - this.phone.transform.position).sqrMagnitude < 5.0f * 5.0f)
                {
                    //scare
                    GameGlobals.hudDisplay.showScreenFlash = true;
                    GameGlobals.hudDisplay.screenFlashValue = 0.1f;
                    GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 0.5f);
                }
                
            }

            this.mode = 0;

        }

    }
}
