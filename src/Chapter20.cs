/*
 * Fireplace ending on a burn timer. After init a 10 second burnDelay is armed; it counts down only
 * while objectKamin reports spieluhrImKamin and fireIsOn, after which chapterEndEnabled is set and
 * the mode parks at -1.
 */
using UnityEngine;

public class Chapter20 : ChapterDefines
{
    public ObjectKamin objectKamin;
    public float burnDelay;

	public Chapter20()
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
            createLevelEndNotizNow = false;
        }

        if (chapterMode == 0)
        {
            // check if init is done
            if (GameGlobals.chapterController.chapterInitDone == true)
            {
                GameGlobals.chapterController.chapterInitDone = false;
                chapterMusicControllerEnabled = true;
                burnDelay = 10.0F;
                chapterMode = 1;
            }
        } 
        else if (chapterMode == 1)
        {
            // Time spent without both conditions is not counted, and the remaining delay is kept
            // rather than reset.
            if (objectKamin.spieluhrImKamin == true && objectKamin.fireIsOn == true)
            {
                burnDelay -= Time.deltaTime;
                if (burnDelay < 0)
                {
                    GameGlobals.chapterDefines.chapterEndEnabled = true;
                    chapterMode = -1;
                }
            }
        }
    }
}
