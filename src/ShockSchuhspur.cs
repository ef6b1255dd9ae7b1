/*
 * Reveals a hidden "schuhe" child once, after a random delay, and only when the player is in one
 * of a fixed set of rooms. Start hides it; mode 0 counts down the delay; mode 1 checks the room
 * each frame. It then shows the child, turns off each object in objectsToDeactivate, requests the
 * level end note and stays in mode -1.
 */
using UnityEngine;

public class ShockSchuhspur : MonoBehaviour
{
    public bool shockSchuhspurDone;

    public int mode;
    public float delay;
    public GameObject[] objectsToDeactivate;

    GameObject schuhe;

    public float minDelay = 30.0f;
    public float maxDelay = 180.0f;

    void Start()
    {
        this.mode = 0;
        this.delay = Random.Range(minDelay, maxDelay);

        this.schuhe = this.transform.Find("schuhe").gameObject;
        this.schuhe.SetActive(false);
    }


    void Update()
    {

        if (this.mode == 0)
        {
            this.delay -= Time.deltaTime;
            if (this.delay < 0.0f)
            {
                this.mode = 1;
            }
        }
        else if (this.mode == 1)
        {
            // Room IDs 6, 9, 2, 13 and 14 are accepted; until the player is in one of them, the
            // check repeats each frame.
            if (GameGlobals.roomInfo.roomID == 6 || GameGlobals.roomInfo.roomID == 9 || GameGlobals.roomInfo.roomID == 2 || GameGlobals.roomInfo.roomID == 13 || GameGlobals.roomInfo.roomID == 14)
            {
                this.schuhe.SetActive(true);

                for (int i = 0; i < this.objectsToDeactivate.Length; i++)
                {
                    this.objectsToDeactivate[i].SetActive(false);
                }

                GameGlobals.chapterDefines.createLevelEndNotizNow = true;
                this.mode = -1;
            }
        }

    }
}
