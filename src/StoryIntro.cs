// The story intro scene after New Game: fades in on Sarah, holds for a while, fades out and starts the first chapter
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoryIntro : MonoBehaviour
{
	public float introTime = 10.0f;

	// modes
	// 0 = fade in from the main menu's loading screen
	// 1 = intro
	// 2 = fade out, then the main scene
	public int mode;

	private float delay;

	private UITexture uiTextureLoadingScreen;


	void Awake()
	{
		uiTextureLoadingScreen = GameObject.Find("UIRoot").transform.Find("LoadingScreen/plane").GetComponent<UITexture>();
		uiTextureLoadingScreen.gameObject.SetActive(true);
		uiTextureLoadingScreen.alpha = 1.0f;

		delay = 1.0f;
		mode = 0;
	}


	void Update()
	{
		if (mode == 0)
		{
			delay -= Time.deltaTime * 0.5f;
			if (delay <= 0.0f)
			{
				uiTextureLoadingScreen.gameObject.SetActive(false);
				delay = introTime;
				mode = 1;
				return;
			}
			uiTextureLoadingScreen.alpha = delay;
		}
		else if (mode == 1)
		{
			delay -= Time.deltaTime;
			if (delay <= 0.0f)
			{
				uiTextureLoadingScreen.alpha = 0.0f;
				uiTextureLoadingScreen.gameObject.SetActive(true);
				delay = 0.0f;
				mode = 2;
			}
		}
		else if (mode == 2)
		{
			delay += Time.deltaTime * 0.5f;
			if (delay >= 1.0f)
			{
				delay = 1.0f;
				mode = 3;
				SceneManager.LoadScene(GameGlobals.LevelMainScene);
			}
			uiTextureLoadingScreen.alpha = delay;
		}
	}
}
