/*
 * Raising createLevelEndNotizNow activates the notes and enables shockChicken. After init, mode 1
 * watches the ObjectLetter on notizToFind[0]; once its mode leaves 0, it disables the chicken,
 * destroys the shockCritters object and stops in mode -1.
 */
using UnityEngine;

public class Chapter17 : ChapterDefines
{
	public Chapter17()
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

            shockChicken.enableChicken = true;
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
        else
        {
            if (chapterMode == 1)
            {
                // Requires notizToFind to have at least one element carrying an ObjectLetter
                // component; GetComponent runs every frame while in mode 1.
                if (notizToFind[0].GetComponent<ObjectLetter>().mode != 0)
                {
                    shockChicken.enableChicken = false;
                    Destroy(shockCritters.gameObject);
                    chapterMode = -1;
                }
            }
        }
	}
}
