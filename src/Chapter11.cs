using UnityEngine;

/// <summary>
/// Waits for the controller's init signal in mode 0 and activates the notizToFind objects once
/// createLevelEndNotizNow is set, but only outside rooms 4, 7, 10 and 11.
/// </summary>
public class Chapter11 : ChapterDefines
{
    public Chapter11() 
    {

    }

	public override void Start()
	{
		base.Start();
	}

    public override void Update()
    {
        base.Update();

        // While the player is in one of those rooms the flag stays true, so the check repeats
        // every frame and the notes appear on the first frame spent in any other room.
        if (createLevelEndNotizNow == true)
        {
            // Note found before Pascal is shocked due to new shown flag
            if (GameGlobals.roomInfo.roomID != 4 && GameGlobals.roomInfo.roomID != 7 &&
                GameGlobals.roomInfo.roomID != 10 && GameGlobals.roomInfo.roomID != 11)
            {
                for (int i = 0; i < notizToFind.Length; i++)
                {
                    notizToFind[i].SetActive(true);
                }
                createLevelEndNotizNow = false;
            }            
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
    }
}
