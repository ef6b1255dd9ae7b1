/*
 * Runs a three-step chapter. After the init handshake it waits until atariGame's tresorSchluessel
 * reference is null, then activates the notizToFind objects. Once the player is in a room other
 * than 1 or 2, it sets externalCardridgeKill on the Atari2600 component and parks in mode -1,
 * which no branch handles.
 */
using UnityEngine;

public class Chapter10: ChapterDefines
{
    public Atari2600Game01Nightfall atariGame;

	public Chapter10()
	{

	}	

	public override void Start()
	{
		base.Start();

        // Start hides the object if present; a missing reference is left alone, and mode 1 then
        // sees null and activates the notes at once.
        if (atariGame.tresorSchluessel != null)
        {
            if (atariGame.tresorSchluessel.activeInHierarchy == true)
            {
                atariGame.tresorSchluessel.SetActive(false);
            }
        }
	}
	
	public override void Update()
    {
        base.Update();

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
            // wait for key collecting
            if (atariGame.tresorSchluessel == null)
            {
                for (int i = 0; i < notizToFind.Length; i++)
                {
                    notizToFind[i].SetActive(true);
                }
                chapterMode = 2;
            }
        }
        else if (chapterMode == 2)
        {
            if (GameGlobals.roomInfo.roomID != 1 && GameGlobals.roomInfo.roomID != 2)
            {
                GameGlobals.atari2600.GetComponent<Atari2600>().externalCardridgeKill = true;
                chapterMode = -1;
            }
        }
	}
}
