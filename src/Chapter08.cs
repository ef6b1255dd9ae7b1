/*
 * Chapter script whose only extra work is activating all notizToFind objects when
 * createLevelEndNotizNow is raised and leaving mode 0 after the controller's init signal.
 */
using UnityEngine;

public class Chapter08:ChapterDefines
{
    public Chapter08()
    {

    }
	
	public override void Start()
	{
		base.Start();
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
            // The flag is cleared after the loop, so the activation runs for a single frame per
            // raise.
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
    }
}
