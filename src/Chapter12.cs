/*
 * Scripts a power failure. After the init handshake a random countdown runs, then every registered
 * electric light is set DESTROYED and electricalLightEnabled is cleared on the next frame.
 * generalGIBrighness then fades down to 0.6 and a voiced quest line plays. Once the player leaves
 * rooms 1 and 2, createLevelEndNotizNow is raised and the top block activates the notes on the
 * following frame.
 */
using UnityEngine;

public class Chapter12: ChapterDefines
{
    public float delay;
    public float minDelayToPowerfail;
    public float maxDelayToPowerfail;

	public Chapter12()
	{

	}
	
	public override void Start()
	{
		base.Start();
        // The float overload of Random.Range picks a value between the two bounds; it counts in
        // seconds because mode 1 subtracts Time.deltaTime from it.
        delay = Random.Range(minDelayToPowerfail, maxDelayToPowerfail);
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
                // Only the first numElectricLightsInScene entries of electricLightsInScene are
                // touched.
                for(int i=0;i<GameGlobals.numElectricLightsInScene;i++)
                {
                    GameGlobals.electricLightsInScene[i].lightStatus = ObjectElectricalLight.LightStatus.DESTROYED;
                }
                chapterMode = 2;
            }
        }
        else if (chapterMode == 2)
        {
            GameGlobals.electricalLightEnabled = false;
            chapterMode = 3;
        }
        else if (chapterMode == 3)
        {
            // Fades at 0.33 per second; starting from 1.0, reaching 0.6 takes about 0.4 / 0.33 ≈
            // 1.2 seconds.
            GameGlobals.chapterDefines.generalGIBrighness = GameGlobals.chapterDefines.generalGIBrighness - (Time.deltaTime * 0.33F);
            if (GameGlobals.chapterDefines.generalGIBrighness <= 0.6F)
            {
                GameGlobals.chapterDefines.generalGIBrighness = 0.6F;
                GameGlobals.hudDisplay.showQuestText = true;
                GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_48");
                GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_48);
                GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
                chapterMode = 4;
            }
        }
        else if (chapterMode == 4)
        {
            if (GameGlobals.roomInfo.roomID != 1 && GameGlobals.roomInfo.roomID != 2)
            {
                createLevelEndNotizNow = true;
                chapterMode = -1;
            }
        }
	}
}
