/*
 * Runs a small shooter mini-game on an in-world console, with a title screen, a playing phase and
 * a game-over screen chosen by the mode field inside Update. During play, each unpaused frame
 * calls playerControl, updateEnemies, drawSprites and drawScoreboard in that order. The first two
 * change positions, modes and score; the last two push that state onto scene objects. Shots,
 * enemies and bird parts share a fixed pool of slots held in parallel arrays, where a null entry
 * in sprites marks a free slot and spriteType picks the behaviour. Clearing every enemy calls
 * initLevel for the next of four layouts, and losing the last life makes drawScoreboard switch to
 * the game-over mode.
 */
using UnityEngine;
using Rewired;

public class Atari2600Game03Pheenyx : MonoBehaviour {

	/// <summary>
	/// Capacity of the slot pool shared by shots, enemies and bird parts. A normal enemy or shot
	/// whose create call finds no free slot is not added.
	/// </summary>
	private int numSprites                       = 32;
	
	/// <summary>
	/// Lives left besides the current one. It starts at 2, which matches the three icons, and
	/// reaching -1 ends the game.
	/// </summary>
	public int lifes;
	/// <summary>
	/// Screen state read by Update: 0 is the title, 1 is game over and 2 is playing.
	/// </summary>
	public int mode;
	
	public  int score;
	/// <summary>
	/// Score as last drawn. The value -1 forces a redraw on the next drawScoreboard call, because
	/// score only grows from 0.
	/// </summary>
	private int lastScore;
	/// <summary>
	/// Life count the icons were last synced to. The 3 set in OnEnable differs from the starting
	/// count of 2, so the first drawScoreboard call records 2.
	/// </summary>
	private int lastLifes;
	
	/// <summary>
	/// Index of the current layout in initLevel, from 0 to 3. Update wraps it back to 0 after 3.
	/// </summary>
	private int level;
	
	private GameObject     titleScreen;
	private GameObject     gameOver;
	private GameObject[]   lifeObjects;
	private GameObject     bgImage;
	
	private GameObject     font;
	/// <summary>
	/// One clone of each font digit 0 to 9 per decimal place: stelle1 holds the ones and stelle5
	/// the ten-thousands. drawScoreboard shows a place by activating at most one of its ten clones.
	/// </summary>
	private GameObject[]   scoreStelle1;
	private GameObject[]   scoreStelle2;
	private GameObject[]   scoreStelle3;
	private GameObject[]   scoreStelle4;
	private GameObject[]   scoreStelle5;
	private GameObject     scoreObj;
	
	private MIVEZOAudioSource gameMusic;
	private float          initDelay;
	
	public GameObject      atari2600;
	
	/// <summary>
	/// Inactive templates that createEnemy clones; each bird template carries its two wings as
	/// children.
	/// </summary>
	private GameObject     sourceEnemy;
	private GameObject     sourceBirdRed;
	private GameObject     sourceBirdBlue;
	
	private GameObject     player;
	private Renderer       playerRenderer;
	
	/// <summary>
	/// Inactive shot templates. createShot clones only shotPlayer and shotEnemy.
	/// </summary>
	private GameObject     shotPlayer;
	private GameObject     shotEnemy;
	private GameObject     shotBlue;
	private GameObject     shotRed;
	
	/// <summary>
	/// Slot pool kept in parallel arrays: index s in each array below describes the same object.
	/// </summary>
	private GameObject[]   sprites;
	private Renderer[]     spriteRenderer;
	/// <summary>
	/// Per-slot state whose meaning depends on the type. Normal enemies use 0 for left, 2 for right
	/// and 1 for exploding. Bird bodies use 0 for left, 1 for right and 2 for exploding. Wings use
	/// 0 for intact, 1 for exploding and -1 for spent.
	/// </summary>
	private int[]          spriteMode;
	
	private float[]        spriteXPos;
	private float[]        spriteYPos;
	private int[]          spriteAnimframe;
	private float[]        spriteDelay;
	/// <summary>
	/// Type codes per slot: 0 is a player shot, 1 an enemy shot, 2 a normal enemy, 3 and 6 a blue
	/// or red bird body, 4 and 7 its left wing, 5 and 8 its right wing.
	/// </summary>
	private int[]          spriteType;
	/// <summary>
	/// Leg timer. Normal enemies count up to 2 seconds; birds count down a random leg length.
	/// </summary>
	private float[]        spriteXCount;
	private float[]        spriteYCount;
	
	/// <summary>
	/// Fire cooldown in seconds. It runs down every frame, and a shot needs it below 0.
	/// </summary>
	private float          playerShotDelay;
	
	private float          playerXPos;
	/// <summary>
	/// Shared timer for the player: walk-frame timing in mode 0, death-frame timing in mode 1 and
	/// the respawn wait in mode 2.
	/// </summary>
	private float          playerDelay;
	/// <summary>
	/// Player state: 0 is under control, 1 is dying, 2 is waiting to respawn and -1 is out of
	/// lives. No branch of playerControl handles -1.
	/// </summary>
	private int            playerMode;
	private int            playerAnimframe;
	
	private bool           levelDone;
	/// <summary>
	/// Enemies still alive in the level, with each bird counted once and wings not counted. Update
	/// starts the next level when it reaches 0.
	/// </summary>
	private int            enemiesInLevel;
	
	// Use this for initialization
	void Awake ()
	{
		// Each lookup reads .gameObject from the Transform that Find returns, so a missing child
		// throws a NullReferenceException here.
		titleScreen          = transform.Find("titleScreen").gameObject;
		gameOver             = transform.Find("gameOver").gameObject;
		
		lifeObjects          = new GameObject[3];
		lifeObjects[0]       = transform.Find("life1").gameObject;
		lifeObjects[1]       = transform.Find("life2").gameObject;
		lifeObjects[2]       = transform.Find("life3").gameObject;
		bgImage              = transform.Find("bgImage").gameObject;
		
		scoreStelle1         = new GameObject[10];
		scoreStelle2         = new GameObject[10];
		scoreStelle3         = new GameObject[10];
		scoreStelle4         = new GameObject[10];
		scoreStelle5         = new GameObject[10];
		
		// The digit font is a sibling under the parent object, not a child of this one.
		font                 = gameObject.transform.parent.transform.Find("font").gameObject;
		scoreObj             = transform.Find("score").gameObject;
		gameMusic            = transform.Find("gameMusic").GetComponent<MIVEZOAudioSource>();
		
		player               = transform.Find("pheenyxPlayer").gameObject;
		playerRenderer       = player.GetComponent<Renderer>();
		
		shotPlayer           = transform.Find("shot_player").gameObject;
		shotEnemy            = transform.Find("shot_enemy").gameObject;
		shotBlue             = transform.Find("shot_blue").gameObject;
		shotRed              = transform.Find("shot_red").gameObject;
		
		sourceEnemy          = transform.Find("enemy").gameObject;
		sourceBirdBlue       = transform.Find("bird_blue").gameObject;
		sourceBirdRed        = transform.Find("bird_red").gameObject;
		// Templates stay inactive so only clones appear. An inactive object instantiates inactive,
		// which is why each create call activates its clone.
		shotPlayer.SetActive(false);
		shotEnemy.SetActive(false);
		shotBlue.SetActive(false);
		shotRed.SetActive(false);
		sourceEnemy.SetActive(false);
		sourceBirdBlue.SetActive(false);
		sourceBirdRed.SetActive(false);
		
		// The pool arrays are allocated once and reused across games and levels.
		sprites              = new GameObject[numSprites];
		spriteRenderer       = new Renderer[numSprites];
		spriteMode           = new int[numSprites];
		spriteXPos           = new float[numSprites];
		spriteYPos           = new float[numSprites];
		spriteAnimframe      = new int[numSprites];
		spriteDelay          = new float[numSprites];
		spriteType           = new int[numSprites];
		spriteXCount         = new float[numSprites];
		spriteYCount         = new float[numSprites];
	}
	
	void OnEnable()
	{
		// Each enable returns to the title with fresh score and lives, and rebuilds the digit
		// clones that OnDisable destroyed.
		mode                 = 0;
		score                = 0;
		lastScore            = -1;
		lifes                = 2;
		lastLifes            = 3;
		initDelay            = 0;
		
		titleScreen.SetActive(true);
		gameOver.SetActive(false);
		lifeObjects[0].SetActive(false);
		lifeObjects[1].SetActive(false);
		lifeObjects[2].SetActive(false);
		bgImage.SetActive(false);
		
		// Builds 5 places × 10 digits, 50 clones in all, under scoreObj. Font children are found
		// by the names "0" to "9", each place sits 0.5 units left of the one before it, and all
		// clones start hidden.
		for(int s = 0; s < 10; s++)
		{
			scoreStelle1[s] = Instantiate(font.transform.Find(s.ToString("0"))).gameObject;
			scoreStelle2[s] = Instantiate(font.transform.Find(s.ToString("0"))).gameObject;
			scoreStelle3[s] = Instantiate(font.transform.Find(s.ToString("0"))).gameObject;
			scoreStelle4[s] = Instantiate(font.transform.Find(s.ToString("0"))).gameObject;
			scoreStelle5[s] = Instantiate(font.transform.Find(s.ToString("0"))).gameObject;
			
			scoreStelle1[s].name = "stelle1_" + s.ToString("0");
			scoreStelle2[s].name = "stelle2_" + s.ToString("0");
			scoreStelle3[s].name = "stelle3_" + s.ToString("0");
			scoreStelle4[s].name = "stelle4_" + s.ToString("0");
			scoreStelle5[s].name = "stelle5_" + s.ToString("0");
			
			scoreStelle1[s].transform.parent = scoreObj.transform;
			scoreStelle2[s].transform.parent = scoreObj.transform;
			scoreStelle3[s].transform.parent = scoreObj.transform;
			scoreStelle4[s].transform.parent = scoreObj.transform;
			scoreStelle5[s].transform.parent = scoreObj.transform;
			
			scoreStelle1[s].transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f);
			scoreStelle2[s].transform.localPosition = new Vector3(-0.5f, 0.0f, 0.0f);
			scoreStelle3[s].transform.localPosition = new Vector3(-1.0f, 0.0f, 0.0f);
			scoreStelle4[s].transform.localPosition = new Vector3(-1.5f, 0.0f, 0.0f);
			scoreStelle5[s].transform.localPosition = new Vector3(-2.0f, 0.0f, 0.0f);
			
			scoreStelle1[s].SetActive(false);
			scoreStelle2[s].SetActive(false);
			scoreStelle3[s].SetActive(false);
			scoreStelle4[s].SetActive(false);
			scoreStelle5[s].SetActive(false);
		}
		
		// Shows one fixed digit per place until the first redraw: reading left to right, the
		// places show 4, 3, 2, 1, 0.
		scoreStelle1[0].SetActive(true);
		scoreStelle2[1].SetActive(true);
		scoreStelle3[2].SetActive(true);
		scoreStelle4[3].SetActive(true);
		scoreStelle5[4].SetActive(true);
		
		gameMusic.playNow    = true;
		
		level                = 0;
	}
	
	void OnDisable()
	{
		// Destroys every digit clone so the next OnEnable can build a fresh set. The arrays keep
		// the destroyed references until then.
		foreach (Transform child in scoreObj.transform)
		{
			Destroy(child.gameObject);
		}
		
		gameMusic.stopNow    = true;
	}
	
	/// <summary>
	/// Syncs the life icons and score digits with lifes and score, changing objects only when a
	/// value differs from the last synced one.
	/// </summary>
	void drawScoreboard()
	{
		// Each lost life hides the icon with the next lower index. The hide branches leave
		// lastLifes unchanged, so later calls hide the same icon again. At -1 it also shows game
		// over, plays a sound and sets mode 1, and Update then stops calling this method until a
		// new game starts.
		if(lastLifes != lifes)
		{
			if(lifes == 1)
			{
				lifeObjects[2].SetActive(false);
			}
			else if(lifes == 0)
			{
				lifeObjects[1].SetActive(false);
			}
			else if(lifes == -1)
			{
				lifeObjects[0].SetActive(false);
				gameOver.SetActive(true);
				MasterAudio.soundPlayAtPosition("atariGameOver01", atari2600.transform.position, 1.0f, 0.01f);
				mode = 1;
			}
			else
			{
				lastLifes = lifes;
			}
		}
		
		// On any score change, all 50 clones are hidden first so exactly the right digits can be
		// turned back on.
		if(score != lastScore)
		{
			for(int s=0; s<10; s++)
			{
				scoreStelle1[s].SetActive(false);
				scoreStelle2[s].SetActive(false);
				scoreStelle3[s].SetActive(false);
				scoreStelle4[s].SetActive(false);
				scoreStelle5[s].SetActive(false);
			}
			
			// draw0 stays true while every higher place so far was zero, which hides leading
			// zeros. Once a nonzero place is drawn, every lower place is drawn even when it is
			// zero. For example, 340 splits into 0,0,3,4,0 and shows as 340.
			bool draw0             = true;
			
			// There are only five places, so the top digit is taken modulo 10: a score of 123456
			// would show as 23456.
			int stelle5            = (score / 10000) % 10;
			int stelle4            = (score / 1000) % 10;
			int stelle3            = (score / 100) % 10;
			int stelle2            = (score / 10) % 10;
			int stelle1            = score % 10;
			
			if(stelle5 != 0)
			{
				scoreStelle5[stelle5].SetActive(true);
				draw0 = false;
			}
			
			if(stelle4 != 0 || draw0 == false)
			{
				scoreStelle4[stelle4].SetActive(true);
				draw0 = false;
			}
			
			if(stelle3 != 0 || draw0 == false)
			{
				scoreStelle3[stelle3].SetActive(true);
				draw0 = false;
			}
			
			if(stelle2 != 0 || draw0 == false)
			{
				scoreStelle2[stelle2].SetActive(true);
				draw0 = false;
			}
			
			// The ones place is always drawn, so a score of 0 shows a single 0.
			scoreStelle1[stelle1].SetActive(true);
			
			lastScore              = score;
		}		
	}
	
	/// <summary>
	/// Clears the pool, recentres the player and spawns the layout for level. Levels 0 and 2 place
	/// 6 and 8 normal enemies at fixed spots. Levels 1 and 3 place six blue or red birds at a
	/// random x in [-3, 3], on rows 0.6 apart.
	/// </summary>
	void initLevel()
	{
		levelDone = false;
		
		playerXPos  = 0.0f;
		playerDelay = 0;
		playerMode  = 0;
		playerAnimframe = 0;
		
		// Resetting playerMode to 0 cuts short a death animation in progress, so no life is lost
		// for it.
		for(int s = 0; s < numSprites; s++)
		{
			spriteMode[s] = 0;
			
			// Unity reports destroyed objects as equal to null, so slots whose objects are already
			// gone are just cleared.
			if(sprites[s] != null)
			{
				Destroy(sprites[s]);
			}
			sprites[s]     = null;
			
			// createEnemy does not set this value for normal enemies, so their first leftward leg
			// lasts 1 second and each later leg lasts 2. An enemy spawned at x 0.48 therefore
			// swings between -0.52 and 1.48.
			spriteXCount[s] = 1.0f;
			spriteYCount[s] = 0.0f;
			spriteDelay[s] = 0;
		}
		
		if(level == 0)
		{
			createEnemy(0, -0.48f,  1.34f, 0);
			createEnemy(0, -1.365f, 0.87f, 0);
			createEnemy(0, -2.212f, 0.23f, 0);
			createEnemy(0,  0.48f,  1.34f, 0);
			createEnemy(0,  1.365f, 0.87f, 0);
			createEnemy(0,  2.212f, 0.23f, 0);
			// Must equal the number of createEnemy calls above, with each bird counted once;
			// otherwise the level never ends or ends early.
			enemiesInLevel = 6;
		}
		else if(level == 1)
		{
			createEnemy(1, Random.Range(-3.0f, 3.0f),  1.8f, 0);
			createEnemy(1, Random.Range(-3.0f, 3.0f),  1.2f, 0);
			createEnemy(1, Random.Range(-3.0f, 3.0f),  0.6f, 0);
			createEnemy(1, Random.Range(-3.0f, 3.0f),  0.0f, 0);
			createEnemy(1, Random.Range(-3.0f, 3.0f), -0.6f, 0);
			createEnemy(1, Random.Range(-3.0f, 3.0f), -1.2f, 0);
			enemiesInLevel = 6;
		}
		else if(level == 2)
		{
			createEnemy(0, -0.48f,  1.34f, 0);
			createEnemy(0, -1.365f, 0.87f, 0);
			createEnemy(0, -1.365f, 0.155f, 0);
			createEnemy(0,  -0.48f,  -0.328f, 0);
			createEnemy(0,  0.48f,  1.34f, 0);
			createEnemy(0,  1.365f, 0.87f, 0);
			createEnemy(0,  1.365f, 0.155f, 0);
			createEnemy(0,  0.48f,  -0.328f, 0);
			enemiesInLevel = 8;
		}
		else if(level == 3)
		{
			createEnemy(2, Random.Range(-3.0f, 3.0f),  1.8f, 0);
			createEnemy(2, Random.Range(-3.0f, 3.0f),  1.2f, 0);
			createEnemy(2, Random.Range(-3.0f, 3.0f),  0.6f, 0);
			createEnemy(2, Random.Range(-3.0f, 3.0f),  0.0f, 0);
			createEnemy(2, Random.Range(-3.0f, 3.0f), -0.6f, 0);
			createEnemy(2, Random.Range(-3.0f, 3.0f), -1.2f, 0);
			enemiesInLevel = 6;
		}
	}
	
	/// <summary>
	/// Places one enemy in the first free slot. Type 0 takes one slot. Types 1 and 2 clone a bird
	/// body into slot s and put its two wing children into s+1 and s+2, which the update code finds
	/// again through the offsets s-1 and s-2.
	/// </summary>
	void createEnemy(int type, float xpos, float ypos, int mode)
	{
		if(type == 0)
		{
			for(int s = 0; s < numSprites; s++)
			{
				if(sprites[s] == null)
				{
					spriteType[s]  = 2;
					sprites[s]     = Instantiate(sourceEnemy);
					sprites[s].SetActive(true);
					sprites[s].transform.parent = gameObject.transform;
					spriteAnimframe[s] = 0;
					spriteXPos[s]  = xpos;
					spriteYPos[s]  = ypos;
					spriteMode[s]  = 0;
					spriteRenderer[s] = sprites[s].GetComponent<Renderer>();
					spriteDelay[s] = 0;
					return;
				}
			}	
		}
		else if(type == 1)
		{
			for(int s = 0; s < numSprites; s++)
			{
				if(sprites[s] == null)
				{
					spriteType[s]  = 3;
					sprites[s]     = Instantiate(sourceBirdBlue);
					sprites[s].SetActive(true);
					sprites[s].transform.parent = gameObject.transform;
					
					spriteType[s+1]    = 4;
					// The wings are children of the cloned body rather than separate clones, so
					// they move with it and only the body's position is ever written.
					sprites[s+1]       = sprites[s].transform.Find("bird_blue_left").gameObject;
					
					spriteType[s+2]    = 5;
					sprites[s+2]       = sprites[s].transform.Find("bird_blue_right").gameObject;
					
					spriteAnimframe[s]   = 0;
					spriteAnimframe[s+1] = 0;
					spriteAnimframe[s+2] = 0;
					
					spriteXPos[s]      = xpos;
					spriteYPos[s]      = ypos;
					
					// The int overload of Random.Range excludes its upper bound, so the start
					// direction is 0 (left) or 1 (right).
					spriteMode[s]      = Random.Range(0, 2);
					spriteMode[s+1]    = 0;
					spriteMode[s+2]    = 0;
					
					spriteRenderer[s]   = sprites[s].GetComponent<Renderer>();
					spriteRenderer[s+1] = sprites[s+1].GetComponent<Renderer>();
					spriteRenderer[s+2] = sprites[s+2].GetComponent<Renderer>();
					
					spriteDelay[s]     = 0;
					spriteDelay[s+1]   = 0;
					spriteDelay[s+2]   = 0;
					
					// Length in seconds of the first leg before the bird turns, from 0.5 to 2.
					spriteXCount[s]    = Random.Range(0.5f, 2.0f);
					return;
				}
			}	
		}
		else if(type == 2)
		{
			for(int s = 0; s < numSprites; s++)
			{
				if(sprites[s] == null)
				{
					spriteType[s]     = 6;
					sprites[s]        = Instantiate(sourceBirdRed);
					sprites[s].SetActive(true);
					sprites[s].transform.parent = gameObject.transform;
					
					spriteType[s+1]    = 7;
					sprites[s+1]       = sprites[s].transform.Find("bird_red_left").gameObject;
					
					spriteType[s+2]    = 8;
					sprites[s+2]       = sprites[s].transform.Find("bird_red_right").gameObject;
					
					spriteAnimframe[s]   = 0;
					spriteAnimframe[s+1] = 0;
					spriteAnimframe[s+2] = 0;
					
					spriteXPos[s]      = xpos;
					spriteYPos[s]      = ypos;
					
					spriteMode[s]      = Random.Range(0, 2);
					spriteMode[s+1]    = 0;
					spriteMode[s+2]    = 0;
					
					spriteRenderer[s]   = sprites[s].GetComponent<Renderer>();
					spriteRenderer[s+1] = sprites[s+1].GetComponent<Renderer>();
					spriteRenderer[s+2] = sprites[s+2].GetComponent<Renderer>();
					
					spriteDelay[s]     = 0;
					spriteDelay[s+1]   = 0;
					spriteDelay[s+2]   = 0;
					
					spriteXCount[s]    = Random.Range(0.5f, 2.0f);
					return;
				}
			}	
		}
	}
	
	/// <summary>
	/// Spawns a player shot (type 0) or an enemy shot (type 1) at the given point in the first free
	/// slot. With every slot taken, the shot is skipped.
	/// </summary>
	void createShot(int type, float xpos, float ypos)
	{
		if(type == 0)
		{
			for(int s = 0; s < numSprites; s++)
			{
				if(sprites[s] == null)
				{
					spriteType[s]  = 0;
					sprites[s]     = Instantiate(shotPlayer);
					sprites[s].SetActive(true);
					sprites[s].transform.parent = gameObject.transform;
					spriteAnimframe[s] = 0;
					spriteXPos[s]  = xpos;
					spriteYPos[s]  = ypos;
					spriteMode[s]  = 0;
					return;
				}
			}	
		}
		else if(type == 1)
		{
			for(int s = 0; s < numSprites; s++)
			{
				if(sprites[s] == null)
				{
					spriteType[s]  = 1;
					sprites[s]     = Instantiate(shotEnemy);
					sprites[s].SetActive(true);
					sprites[s].transform.parent = gameObject.transform;
					spriteAnimframe[s] = 0;
					spriteXPos[s]  = xpos;
					spriteYPos[s]  = ypos;
					spriteMode[s]  = 0;
					return;
				}
			}	
		}
	}
	
	/// <summary>
	/// Writes the positions and texture frames held in the arrays onto the scene objects. It
	/// changes no game state.
	/// </summary>
	void drawSprites()
	{
		// The player's height and depth are fixed; only x comes from state.
		player.transform.localPosition = new Vector3(playerXPos, -1.942001f, 4.3f);
		
		// The sheet holds four columns of width 0.25: frames 0 and 1 are the walk cycle and 2 and
		// 3 the death animation. At frame 4 no branch matches, so the last offset stays while the
		// ship is parked off screen.
		if(playerAnimframe == 0)
		{
			playerRenderer.materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, 0.0f));
		}
		else if(playerAnimframe == 1)
		{
			playerRenderer.materials[0].SetTextureOffset("_MainTex", new Vector3(0.25f, 0.0f));
		}
		else if(playerAnimframe == 2)
		{
			playerRenderer.materials[0].SetTextureOffset("_MainTex", new Vector3(0.5f, 0.0f));
		}
		else if(playerAnimframe == 3)
		{
			playerRenderer.materials[0].SetTextureOffset("_MainTex", new Vector3(0.75f, 0.0f));
		}
		
		for(int s = 0; s < numSprites; s++)
		{
			if(sprites[s] != null)
			{
				// Shots are drawn at depth 4.5 and enemies at 4.6.
				if(spriteType[s] == 0)
				{
					sprites[s].transform.localPosition = new Vector3(spriteXPos[s], spriteYPos[s], 4.5f);
				}
				else if(spriteType[s] == 1)
				{
					sprites[s].transform.localPosition = new Vector3(spriteXPos[s], spriteYPos[s], 4.5f);
				}
				else if(spriteType[s] == 2)
				{
					sprites[s].transform.localPosition = new Vector3(spriteXPos[s], spriteYPos[s], 4.6f);
					
					// Frames 0 and 1 are the flap cycle; frames 2 and 3 are the explosion played
					// in enemy mode 1.
					if(spriteAnimframe[s] == 0)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, 0.0f));
					}
					else if(spriteAnimframe[s] == 1)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.25f, 0.0f));
					}
					else if(spriteAnimframe[s] == 2)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.5f, 0.0f));
					}
					else if(spriteAnimframe[s] == 3)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.75f, 0.0f));
					}
				}
				else if(spriteType[s] == 3 || spriteType[s] == 4 || spriteType[s] == 5)
				{
					
					// Wings get no position of their own because, as children, they follow the
					// body.
					if(spriteType[s] == 3)
					{
						sprites[s].transform.localPosition = new Vector3(spriteXPos[s], spriteYPos[s], 4.6f);
					}
					
					// Frames 0 and 1 alternate between y offsets 0 and -0.0833. Frames 2 to 5 step
					// across four columns on the explode renderer that the hit code puts into
					// spriteRenderer, and frame 2 shares frame 0's offset.
					if(spriteAnimframe[s] == 0)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, 0.0f));
					}
					else if(spriteAnimframe[s] == 1)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, -0.0833333333f));
					}
					else if(spriteAnimframe[s] == 2)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, 0.0f));
					}
					else if(spriteAnimframe[s] == 3)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.25f, 0.0f));
					}
					else if(spriteAnimframe[s] == 4)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.5f, 0.0f));
					}
					else if(spriteAnimframe[s] == 5)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.75f, 0.0f));
					}
				}
				else if(spriteType[s] == 6 || spriteType[s] == 7 || spriteType[s] == 8)
				{
					// Same frame table as the blue bird, applied to the red body and wings.
					if(spriteType[s] == 6)
					{
						sprites[s].transform.localPosition = new Vector3(spriteXPos[s], spriteYPos[s], 4.6f);
					}
					
					if(spriteAnimframe[s] == 0)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, 0.0f));
					}
					else if(spriteAnimframe[s] == 1)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, -0.0833333333f));
					}
					else if(spriteAnimframe[s] == 2)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.0f, 0.0f));
					}
					else if(spriteAnimframe[s] == 3)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.25f, 0.0f));
					}
					else if(spriteAnimframe[s] == 4)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.5f, 0.0f));
					}
					else if(spriteAnimframe[s] == 5)
					{
						spriteRenderer[s].materials[0].SetTextureOffset("_MainTex", new Vector3(0.75f, 0.0f));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Looks for a player shot within 0.3 world units of (x, y) on both axes. The first match is
	/// destroyed, a sound plays and true is returned, so one shot hits at most one target. It
	/// compares world positions taken from the transforms, not the slot arrays.
	/// </summary>
	bool checkCollision(float x, float y)
	{
		for(int s = 0; s < numSprites; s++)
		{
			if(sprites[s] != null)
			{
				if(spriteType[s] == 0)
				{
					if(Mathf.Abs(sprites[s].transform.position.x - x) < 0.3f)
					{
						if(Mathf.Abs(sprites[s].transform.position.y - y) < 0.3f)
						{
							Destroy(sprites[s]);
							sprites[s] = null;
							MasterAudio.soundPlayAtPosition("atariPlayerKill01", atari2600.transform.position, 1.0f, 0.01f);
							return true;
						}
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Advances each occupied slot by one frame according to its type. A shot created during the
	/// loop can land at a higher index and move in this same pass.
	/// </summary>
	void updateEnemies()
	{
		for(int s = 0; s < numSprites; s++)
		{
			if(sprites[s] != null)
			{
				//// PLAYER SHOT
				if(spriteType[s] == 0)
				{
					// Player shots rise 3 units per second and are freed at y 2.0; enemy shots
					// fall 2.5 units per second and are freed at -2.05.
					spriteYPos[s] += Time.deltaTime*3.0f;
					if(spriteYPos[s] >= 2.0f)
					{
						Destroy(sprites[s]);
						sprites[s] = null;
					}
				}
				//// ENEMY SHOT
				else if(spriteType[s] == 1)
				{
					spriteYPos[s] -= Time.deltaTime*2.5f;
					if(spriteYPos[s] <= -2.05f)
					{
						Destroy(sprites[s]);
						sprites[s] = null;
					}
				}
				//// NORMAL ENEMY
				else if(spriteType[s] == 2)
				{
					//// NORMAL MOVEMENT LEFT
					if(spriteMode[s] == 0)
					{
						// A leg ends when spriteXCount reaches 2 seconds; the counter restarts at
						// 0 and the enemy turns to mode 2.
						spriteXPos[s] -= Time.deltaTime*1.0f;
						spriteXCount[s] += Time.deltaTime;
						if(spriteXCount[s] >= 2.0f)
						{
							spriteXCount[s] = 0;
							spriteMode[s]  = 2;
						}
						
						// Gives one chance in 200 per frame to fire, since this overload returns 0
						// to 199. The shot starts at the enemy's slot position.
						if(Random.Range(0, 200) == 1)
						{
							createShot(1, spriteXPos[s], spriteYPos[s]);
						}
						
						// The flap frame flips between 0 and 1 every 0.5 seconds.
						spriteDelay[s] -= Time.deltaTime;
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s] = 0.5f;
							if(spriteAnimframe[s] == 0)
							{
								spriteAnimframe[s] = 1;
							}
							else
							{
								spriteAnimframe[s] = 0;
							}
						}
						
						// On a hit, mode 1 steps through frames 2 and 3 at 0.2 seconds each.
						if(checkCollision(sprites[s].transform.position.x, sprites[s].transform.position.y))
						{
							spriteMode[s] = 1;
							spriteAnimframe[s] = 2;
							spriteDelay[s] = 0.2f;
						}
					}
					else if(spriteMode[s] == 1)
					{
						spriteDelay[s] -= Time.deltaTime;
						
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s]      = 0.2f;
							spriteAnimframe[s] += 1;
							
							// Frame 4 comes two steps after the hit, about 0.4 seconds later. The
							// enemy is then freed, scores 20 and lowers the level count.
							if(spriteAnimframe[s] >= 4)
							{
								Destroy(sprites[s]);
								sprites[s]    = null;
								score        += 20;
								
								enemiesInLevel--;
							}
						}
					}
					//// NORMAL MOVEMENT RIGHT
					else if(spriteMode[s] == 2)
					{
						// Mirrors mode 0: moving right for 2 seconds, then turning back to mode 0.
						spriteXPos[s] += Time.deltaTime*1.0f;
						spriteXCount[s] += Time.deltaTime;
						if(spriteXCount[s] >= 2.0f)
						{
							spriteXCount[s] = 0;
							spriteMode[s]  = 0;
						}
						
						if(Random.Range(0, 200) == 1)
						{
							createShot(1, spriteXPos[s], spriteYPos[s]);
						}
						
						spriteDelay[s] -= Time.deltaTime;
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s] = 0.5f;
							if(spriteAnimframe[s] == 0)
							{
								spriteAnimframe[s] = 1;
							}
							else
							{
								spriteAnimframe[s] = 0;
							}
						}
						
						if(checkCollision(sprites[s].transform.position.x, sprites[s].transform.position.y))
						{
							spriteMode[s] = 1;
							spriteAnimframe[s] = 2;
							spriteDelay[s] = 0.2f;
						}
					}
				}
				//// Big Bird
				///// BIRD BLUE Container
				else if(spriteType[s] == 3)
				{
					//// NORMAL MOVEMENT LEFT
					if(spriteMode[s] == 0)
					{
						// Moves at 1 unit per second. A leg ends when its random length runs out
						// or the bird passes x -4 (or 4 going right), and the next length is drawn
						// from 0.5 to 2 seconds.
						spriteXPos[s] -= Time.deltaTime*1.0f;
						spriteXCount[s] -= Time.deltaTime;
						if(spriteXCount[s] <= 0.0f || spriteXPos[s] < -4.0f)
						{
							spriteXCount[s] = Random.Range(0.5f, 2.0f);
							spriteMode[s]  = 1;
						}
						
						if(Random.Range(0, 200) == 1)
						{
							createShot(1, spriteXPos[s], spriteYPos[s]);
						}
						
						spriteDelay[s] -= Time.deltaTime;
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s] = 0.5f;
							if(spriteAnimframe[s] == 0)
							{
								spriteAnimframe[s] = 1;
							}
							else
							{
								spriteAnimframe[s] = 0;
							}
						}
						
						// A hit on the body explodes the whole bird: the three sprite renderers
						// are hidden, each part's explode child is shown, and spriteRenderer is
						// pointed at those children so drawSprites animates them.
						if(checkCollision(sprites[s].transform.position.x, sprites[s].transform.position.y))
						{
							spriteRenderer[s  ].enabled = false;
							spriteRenderer[s+1].enabled = false;
							spriteRenderer[s+2].enabled = false;
							
							sprites[s  ].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+1].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+2].transform.Find("explode").gameObject.SetActive(true);
							
							spriteRenderer[s]   = sprites[s  ].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+1] = sprites[s+1].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+2] = sprites[s+2].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s] = 2;
							// Frame 2 starts the explosion. Intact wings copy this frame in their
							// own update, so they explode in step with the body.
							spriteAnimframe[s] = 2;
							spriteDelay[s] = 0.1f;
						}
					}
					else if(spriteMode[s] == 1)
					{
						spriteXPos[s] += Time.deltaTime*1.0f;
						spriteXCount[s] -= Time.deltaTime;
						if(spriteXCount[s] <= 0.0f || spriteXPos[s] >= 4.0f)
						{
							spriteXCount[s] = Random.Range(0.5f, 2.0f);
							spriteMode[s]  = 0;
						}
						
						if(Random.Range(0, 200) == 1)
						{
							createShot(1, spriteXPos[s], spriteYPos[s]);
						}
						
						spriteDelay[s] -= Time.deltaTime;
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s] = 0.5f;
							if(spriteAnimframe[s] == 0)
							{
								spriteAnimframe[s] = 1;
							}
							else
							{
								spriteAnimframe[s] = 0;
							}
						}
						
						if(checkCollision(sprites[s].transform.position.x, sprites[s].transform.position.y))
						{
							spriteRenderer[s  ].enabled = false;
							spriteRenderer[s+1].enabled = false;
							spriteRenderer[s+2].enabled = false;
							
							sprites[s  ].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+1].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+2].transform.Find("explode").gameObject.SetActive(true);
							
							spriteRenderer[s]   = sprites[s  ].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+1] = sprites[s+1].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+2] = sprites[s+2].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s] = 2;
							spriteAnimframe[s] = 2;
							spriteDelay[s] = 0.1f;
						}
					}
					else if(spriteMode[s] == 2)
					{
						// Steps through frames 2 to 5 at 0.1 seconds each. At 6 the body is
						// destroyed with its wing children, all three slots are freed, 40 points
						// are added and one enemy is taken off the count.
						spriteDelay[s] -= Time.deltaTime;
						
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s]  = 0.1f;
							spriteAnimframe[s] += 1;
							
							if(spriteAnimframe[s] >= 6)
							{
								Destroy(sprites[s]);
								
								// The wing slots are only cleared here, because their objects go
								// with the destroyed parent.
								sprites[s]    = null;
								sprites[s+1]  = null;
								sprites[s+2]  = null;
								
								score        += 40;
								enemiesInLevel--;
							}
						}
					}
				}
				else if(spriteType[s] == 4)
				{
					// The left wing's body sits one slot back, at s-1. While intact, the wing
					// copies the body's frame, and it can be shot on its own only while the body
					// is not exploding.
					if(spriteMode[s] == 0)
					{
						spriteAnimframe[s] = spriteAnimframe[s-1];
						
						// The wing is tested at its renderer's world position, which offsets it
						// from the body's point.
						if(spriteMode[s-1] != 2 && checkCollision(spriteRenderer[s].transform.position.x, spriteRenderer[s].transform.position.y))
						{
							spriteRenderer[s].enabled = false;
							sprites[s].transform.Find("explode").gameObject.SetActive(true);
							spriteRenderer[s]         = sprites[s].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s]      = 1;
							spriteAnimframe[s] = 2;
							spriteDelay[s]     = 0.1f;
						}
					}
					else if(spriteMode[s] == 1)
					{
						// The wing's own explosion runs frames 2 to 5 at 0.1 seconds, then it is
						// hidden and scores 10. Mode -1 has no branch, so the spent wing stays
						// idle until the body is freed, and it never changes enemiesInLevel.
						spriteDelay[s] -= Time.deltaTime;
						
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s]      = 0.1f;
							spriteAnimframe[s] += 1;
							if(spriteAnimframe[s] >= 6)
							{
								spriteRenderer[s].enabled = false;
								spriteMode[s] = -1;
								score        += 10;
							}
						}
					}
				}
				else if(spriteType[s] == 5)
				{
					// The right wing's body sits two slots back, at s-2; otherwise it matches the
					// left wing.
					if(spriteMode[s] == 0)
					{
						spriteAnimframe[s] = spriteAnimframe[s-2];
						
						if(spriteMode[s-2] != 2 && checkCollision(spriteRenderer[s].transform.position.x, spriteRenderer[s].transform.position.y))
						{
							spriteRenderer[s].enabled = false;
							sprites[s].transform.Find("explode").gameObject.SetActive(true);
							spriteRenderer[s]         = sprites[s].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s]      = 1;
							spriteAnimframe[s] = 2;
							spriteDelay[s]     = 0.1f;
						}
					}
					else if(spriteMode[s] == 1)
					{
						spriteDelay[s] -= Time.deltaTime;
						
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s]      = 0.1f;
							spriteAnimframe[s] += 1;
							if(spriteAnimframe[s] >= 6)
							{
								spriteRenderer[s].enabled = false;
								spriteMode[s] = -1;
								score        += 10;
							}
						}
					}
				}
				///// BIRD RED Container
				else if(spriteType[s] == 6)
				{
					//// NORMAL MOVEMENT LEFT
					if(spriteMode[s] == 0)
					{
						// Moves like the blue bird but at 1.5 units per second, with legs drawn
						// from 0.5 to 2.5 seconds.
						spriteXPos[s] -= Time.deltaTime*1.5f;
						spriteXCount[s] -= Time.deltaTime;
						if(spriteXCount[s] <= 0.0f || spriteXPos[s] < -4.0f)
						{
							spriteXCount[s] = Random.Range(0.5f, 2.5f);
							spriteMode[s]  = 1;
						}
						
						if(Random.Range(0, 200) == 1)
						{
							createShot(1, spriteXPos[s], spriteYPos[s]);
						}
						
						spriteDelay[s] -= Time.deltaTime;
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s] = 0.5f;
							if(spriteAnimframe[s] == 0)
							{
								spriteAnimframe[s] = 1;
							}
							else
							{
								spriteAnimframe[s] = 0;
							}
						}
						
						if(checkCollision(sprites[s].transform.position.x, sprites[s].transform.position.y))
						{
							spriteRenderer[s  ].enabled = false;
							spriteRenderer[s+1].enabled = false;
							spriteRenderer[s+2].enabled = false;
							
							sprites[s  ].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+1].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+2].transform.Find("explode").gameObject.SetActive(true);
							
							spriteRenderer[s]   = sprites[s  ].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+1] = sprites[s+1].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+2] = sprites[s+2].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s] = 2;
							spriteAnimframe[s] = 2;
							spriteDelay[s] = 0.1f;
						}
					}
					else if(spriteMode[s] == 1)
					{
						spriteXPos[s] += Time.deltaTime*1.5f;
						spriteXCount[s] -= Time.deltaTime;
						if(spriteXCount[s] <= 0.0f || spriteXPos[s] >= 4.0f)
						{
							spriteXCount[s] = Random.Range(0.5f, 2.5f);
							spriteMode[s]  = 0;
						}
						
						if(Random.Range(0, 200) == 1)
						{
							createShot(1, spriteXPos[s], spriteYPos[s]);
						}
						
						spriteDelay[s] -= Time.deltaTime;
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s] = 0.5f;
							if(spriteAnimframe[s] == 0)
							{
								spriteAnimframe[s] = 1;
							}
							else
							{
								spriteAnimframe[s] = 0;
							}
						}
						
						if(checkCollision(sprites[s].transform.position.x, sprites[s].transform.position.y))
						{
							spriteRenderer[s  ].enabled = false;
							spriteRenderer[s+1].enabled = false;
							spriteRenderer[s+2].enabled = false;
							
							sprites[s  ].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+1].transform.Find("explode").gameObject.SetActive(true);
							sprites[s+2].transform.Find("explode").gameObject.SetActive(true);
							
							spriteRenderer[s]   = sprites[s  ].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+1] = sprites[s+1].transform.Find("explode").GetComponent<Renderer>();
							spriteRenderer[s+2] = sprites[s+2].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s] = 2;
							spriteAnimframe[s] = 2;
							spriteDelay[s] = 0.1f;
						}
					}
					else if(spriteMode[s] == 2)
					{
						// Same explosion timing and 40-point reward as the blue body.
						spriteDelay[s] -= Time.deltaTime;
						
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s]        = 0.1f;
							spriteAnimframe[s]   += 1;
							
							if(spriteAnimframe[s] >= 6)
							{
								Destroy(sprites[s]);
								
								sprites[s]   = null;
								sprites[s+1] = null;
								sprites[s+2] = null;
								
								score       += 40;
								enemiesInLevel--;
							}
						}
					}
				}
				else if(spriteType[s] == 7)
				{
					// Left wing of a red bird, with its body at s-1; same rules as the blue wing.
					if(spriteMode[s] == 0)
					{
						spriteAnimframe[s] = spriteAnimframe[s-1];
						
						if(spriteMode[s-1] != 2 && checkCollision(spriteRenderer[s].transform.position.x, spriteRenderer[s].transform.position.y))
						{
							spriteRenderer[s].enabled = false;
							sprites[s].transform.Find("explode").gameObject.SetActive(true);
							spriteRenderer[s]         = sprites[s].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s]      = 1;
							spriteAnimframe[s] = 2;
							spriteDelay[s]     = 0.1f;
						}
					}
					else if(spriteMode[s] == 1)
					{
						spriteDelay[s] -= Time.deltaTime;
						
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s]      = 0.1f;
							spriteAnimframe[s] += 1;
							if(spriteAnimframe[s] >= 6)
							{
								spriteRenderer[s].enabled = false;
								spriteMode[s] = -1;
								score        += 10;
							}
						}
					}
				}
				else if(spriteType[s] == 8)
				{
					// Right wing of a red bird, with its body at s-2.
					if(spriteMode[s] == 0)
					{
						spriteAnimframe[s] = spriteAnimframe[s-2];
						
						if(spriteMode[s-2] != 2 && checkCollision(spriteRenderer[s].transform.position.x, spriteRenderer[s].transform.position.y))
						{
							spriteRenderer[s].enabled = false;
							sprites[s].transform.Find("explode").gameObject.SetActive(true);
							spriteRenderer[s] = sprites[s].transform.Find("explode").GetComponent<Renderer>();
							
							spriteMode[s]      = 1;
							spriteAnimframe[s] = 2;
							spriteDelay[s]     = 0.1f;
						}
					}
					else if(spriteMode[s] == 1)
					{
						spriteDelay[s] -= Time.deltaTime;
						
						if(spriteDelay[s] < 0)
						{
							spriteDelay[s]      = 0.1f;
							spriteAnimframe[s] += 1;
							if(spriteAnimframe[s] >= 6)
							{
								spriteRenderer[s].enabled = false;
								spriteMode[s] = -1;
								score        += 10;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Runs the player's states: control with movement, firing and hit tests, then the death
	/// animation, then the respawn wait.
	/// </summary>
	void playerControl()
	{
		if(playerMode == 0)
		{
			// Moves 2.2 units per second, clamped to ±4.3, so holding both directions cancels out.
			// The walk frame flips each time playerDelay, drained at 1.5 per second, runs out:
			// every 1/3 second of movement, but not while pressed against the edge.
			if(ReInput.players.GetPlayer(0).GetButton("CursorLeft"))
			{
				playerXPos -= Time.deltaTime*2.2f;
				if(playerXPos < -4.3)
				{
					playerXPos = -4.3f;
				}
				else
				{
					playerDelay -= Time.deltaTime*1.5f;
					if(playerDelay <= 0.0f)
					{
						playerDelay += 0.5f;
						if(playerAnimframe == 0)
						{
							playerAnimframe = 1;
						}
						else
						{
							playerAnimframe = 0;
						}
					}
				}
			}
			
			if(ReInput.players.GetPlayer(0).GetButton("CursorRight"))
			{
				playerXPos += Time.deltaTime*2.2f;
				if(playerXPos >= 4.3)
				{
					playerXPos = 4.3f;
				}
				else
				{
					playerDelay -= Time.deltaTime*1.5f;
					if(playerDelay <= 0.0f)
					{
						playerDelay += 0.5f;
						if(playerAnimframe == 0)
						{
							playerAnimframe = 1;
						}
						else
						{
							playerAnimframe = 0;
						}
					}
				}
			}
			{
				// A press counts only once the cooldown is below 0, and firing resets it to 0.3
				// seconds. Because the checks use GetButtonDown, holding a key does not auto-fire.
				playerShotDelay -= Time.deltaTime;
				if(playerShotDelay < 0)
				{
					if(ReInput.players.GetPlayer(0).GetButtonDown("CursorUp") || Input.GetKeyDown(KeyCode.Space) || ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
					{
						playerShotDelay = 0.3f;
						// The shot spawns at y -1.581, just above the ship's fixed y of -1.942.
						createShot(0, playerXPos, -1.581f);
					}
				}
			}
			
			// Enemy shots hit within 0.25 units on both axes. Slot coordinates are compared with
			// the player's local position because shots and player share this object as parent.
			for(int s = 0; s < numSprites; s++)
			{
				if(sprites[s] != null)
				{
					if(spriteType[s] == 1)
					{ 
						if(Mathf.Abs(spriteXPos[s] - playerXPos) < 0.25f)
						{
							if(Mathf.Abs(spriteYPos[s] - player.transform.localPosition.y) < 0.25f)
							{
								Destroy(sprites[s]);
								sprites[s] = null;
								
								// Enters the death animation at frame 2 and returns, so no more
								// shots are tested this frame.
								playerMode      = 1;
								playerAnimframe = 2;
								playerDelay     = 0.1f;
								MasterAudio.soundPlayAtPosition("atariPlayerKill01", atari2600.transform.position, 1.0f, 0.01f);
								return;
							}
						}
					}
				}
			}
		}
		////// Kill Player
		else if(playerMode == 1)
		{
			// Shows frames 2 and 3 for 0.25 seconds each. At frame 4 a life is lost; below 0, mode
			// -1 leaves the player parked and drawScoreboard turns lifes -1 into game over.
			// Otherwise mode 2 waits 1 second.
			playerDelay -= Time.deltaTime;
			
			if(playerDelay < 0)
			{
				playerDelay      = 0.25f;
				playerAnimframe += 1;
				if(playerAnimframe >= 4)
				{
					lifes -= 1;
					if(lifes < 0)
					{
						playerMode = -1;
					}
					else
					{
						playerMode       = 2;
					}
					
					playerDelay     = 1.0f;
					
					// Parks the ship far off screen until it respawns.
					playerXPos      = 100.0f;
				}
			}
		}
		////// Restart Player
		else if(playerMode == 2)
		{
			// Respawns at x 0 with the walk frame once the wait runs out.
			playerDelay -= Time.deltaTime;
			
			if(playerDelay < 0)
			{
				playerDelay     = 0.1f;
				playerAnimframe = 0;
				playerMode      = 0;
				playerXPos      = 0.0f;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While the main game is paused, the mini-game freezes in every mode.
		if(GameGlobals.mainGameState == GameGlobals.MainGameState.PAUSE)
		{
			return;
		}
		
		if(mode == 0) ///// Title
		{
			// initDelay only counts up from OnEnable. Later returns to the title keep the clamped
			// 0.5, so they accept input at once.
			initDelay  += Time.deltaTime;
			
			if(initDelay >= 0.5f)
			{
				initDelay   = 0.5f;
				
				if(ReInput.players.GetPlayer(0).GetButtonDown("CursorDown") || ReInput.players.GetPlayer(0).GetButtonDown("CursorUp") || ReInput.players.GetPlayer(0).GetButtonDown("CursorLeft") || ReInput.players.GetPlayer(0).GetButtonDown("CursorRight") || Input.GetMouseButtonDown(0))
				{
					// Starts only when the player is within 1.5 units of the console, since 2.25
					// is 1.5 squared.
					if((GameGlobals.player.transform.position - atari2600.transform.position).sqrMagnitude < 2.25f)
					{
						GameGlobals.atariGameIsPlaying     = true;
						
						mode                 = 2;
						score                = 0;
						lastScore            = -1;
						lifes                = 2;
						// Since score is 0 and lastScore is -1 at this point, this call redraws a
						// single 0, and lifes 2 is recorded as lastLifes.
						drawScoreboard();
						gameMusic.stopNow    = true;
						
						titleScreen.SetActive(false);
						bgImage.SetActive(true);
						
						lifeObjects[0].SetActive(true);
						lifeObjects[1].SetActive(true);
						lifeObjects[2].SetActive(true);
						
						// Blocks the main game's movement, pause and inventory while the mini-game
						// is played.
						GameGlobals.playerDisabled  = true;
						GameGlobals.disablePause    = true;
						GameGlobals.inventoryDisabled = true;
						
						level = 0;
						
						// level must be set before initLevel, which reads it to choose the layout.
						initLevel();
					}
				}
			}
		}
		else if(mode == 1)///// Gameover
		{
			if(ReInput.players.GetPlayer(0).GetButtonDown("CursorDown") || ReInput.players.GetPlayer(0).GetButtonDown("CursorUp") || ReInput.players.GetPlayer(0).GetButtonDown("CursorLeft") || ReInput.players.GetPlayer(0).GetButtonDown("CursorRight") || Input.GetMouseButtonDown(0))
			{
				// Only the highest tier reached is set on each game over; a score of 30000 sets
				// only the middle achievement.
				if(score >= 50000)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0003_PHEENYX3");
				}
				else if(score >= 25000)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0002_PHEENYX2");
				}
				else if(score >= 10000)
				{
					GameGlobals.mainGame.steamworks.SetAchievement("ACH_0001_PHEENYX1");
				}
				
				// Returns to the title and hands control back to the main game. Score and lives
				// stay as they are until the next start resets them.
				mode = 0;
				gameMusic.playNow    = true;
				
				titleScreen.SetActive(true);
				bgImage.SetActive(false);
				gameOver.SetActive(false);
				
				GameGlobals.playerDisabled = false;
				GameGlobals.disablePause = false;
				GameGlobals.inventoryDisabled = false;
				
				GameGlobals.atariGameIsPlaying     = false;
			}
		}
		else if(mode == 2) //// Game
		{
			// The Pause button quits straight to the title.
			if(ReInput.players.GetPlayer(0).GetButtonDown("Pause") == true)
			{
				mode = 0;
				gameMusic.playNow    = true;
				
				titleScreen.SetActive(true);
				bgImage.SetActive(false);
				gameOver.SetActive(false);
				
				GameGlobals.playerDisabled = false;
				GameGlobals.disablePause = false;
				GameGlobals.inventoryDisabled = false;
				
				GameGlobals.atariGameIsPlaying     = false;
				
				// The slot entries stay set. Unity reports destroyed objects as equal to null, so
				// the next initLevel skips them and clears the slots.
				for(int s = 0; s < numSprites; s++)
				{
					if(sprites[s] != null)
					{
						Destroy(sprites[s]);
					}
				}
				lifeObjects[0].SetActive(false);
				lifeObjects[1].SetActive(false);
				lifeObjects[2].SetActive(false);
				
				return;
			}
			
			// Logic runs before drawing so each frame shows the positions just computed.
			// drawScoreboard runs last because it can switch mode to game over.
			playerControl();
			updateEnemies();
			drawSprites();
			drawScoreboard();
			
			/////// NEW LEVVEEEEL !!!
			if(enemiesInLevel == 0)
			{
				// Levels cycle 0, 1, 2, 3, then 0 again. initLevel also clears any remaining shots
				// and recentres the player.
				MasterAudio.soundPlayAtPosition("atariLevelDone01", atari2600.transform.position, 1.0f, 0.01f);
				level++;
				if(level >= 4)
				{
					level = 0;
				}
				initLevel();
			}
		}
	}
}
