/*
 * After the init handshake, waits a random three to five minutes. As soon as the player is outside
 * rooms 6 and 9, it sets shockPrisonedInHouse.blockWindowsNow and stops in mode 3; notes activate
 * whenever createLevelEndNotizNow is raised.
 */
using UnityEngine;

public class Chapter15: ChapterDefines
{
    public float delay;
    /// <summary>
    /// Both bounds are seconds, 3 * 60 = 180 and 5 * 60 = 300, since mode 1 subtracts
    /// Time.deltaTime from delay.
    /// </summary>
    public float windowLockMinDelay = 3 * 60;
    public float windowLockMaxDelay = 5 * 60;

	public Chapter15()
	{

	}
	
	public override void Start()
	{
		base.Start();

        delay = Random.Range(windowLockMinDelay, windowLockMaxDelay);
	}
	
	public override void Update()
    {
        base.Update();

        if (createLevelEndNotizNow == true)
        {
            for (int i = 0; i < notizToFind.Length; i++)
            {
                notizToFind[i].SetActive(true);
            }
            createLevelEndNotizNow = false;
        }

        if (chapterMode == 0)
        {
            // check if init is done
            if (GameGlobals.chapterController.chapterInitDone == true)
            {
                GameGlobals.chapterController.chapterInitDone = false;
                chapterMusicControllerEnabled = true;
                chapterMode = 1;
            }
        }
        else if (chapterMode == 1)
        {
            delay -= Time.deltaTime;

            if (delay < 0)
            {
                chapterMode = 2;
            }
        }
        else if (chapterMode == 2)
        {
            // Mode 2 keeps polling, so the trigger is deferred while the player stays in room 6 or
            // 9.
            if (GameGlobals.roomInfo.roomID != 6 && GameGlobals.roomInfo.roomID != 9)
            {
                shockPrisonedInHouse.blockWindowsNow = true;
                chapterMode = 3;
            }
        }
	}
}
