/*
 * Runs a small maze game on a screen made of this object's children: the player sprite eats
 * cookies and power pills on a pixel map while four ghosts wander it. Update drives three modes: a
 * title screen, a running game and a game-over screen. The title screen starts play when the
 * scene's player stands near the atari2600 object and presses a direction or the mouse, and game
 * over hands control back to the scene. While running, each frame calls drawSprites,
 * playerControl, ghostControl and drawScoreboard, which share the map positions, animation frames
 * and timers kept in the fields. Walls come from the alpha channel of levelMap, and every sprite
 * is an 8 by 8 pixel box whose stored position is its top-left pixel.
 */
using UnityEngine;
using Rewired;

public class Atari2600Game02Fragman : MonoBehaviour 
{
	/// <summary>
	/// Spare lives beyond the current one: it starts at 2 with three icons shown, and reaching -1
	/// ends the game in drawScoreboard.
	/// </summary>
	public int lifes=2;
	/// <summary>
	/// 0 is the title screen, 1 the game-over screen and 2 a running game; Update branches on it.
	/// </summary>
	public int mode=0;
	public int score=0;
	/// <summary>
	/// -1 never equals a real score, so the first drawScoreboard call always redraws the digits.
	/// </summary>
	int lastScore=-1;
	/// <summary>
	/// Starts one above lifes so that the first drawScoreboard call sees a change.
	/// </summary>
	int lastLifes=3;
	/// <summary>
	/// Fixed in Awake to the child count of the cookies group; a level is cleared when
	/// cookiesCollected reaches it.
	/// </summary>
	int numCookies=0;
	int cookiesCollected=0;
	GameObject titleScreen;
	GameObject gameOver;
	GameObject[] lifeObjects;
	GameObject bgImage;
	GameObject font;
	/// <summary>
	/// Ten digit objects per score place, indexed by digit; place 1 is the ones place at the right
	/// and place 5 the ten-thousands place at the left, with at most one active per place.
	/// </summary>
	GameObject[] scoreStelle1;
	GameObject[] scoreStelle2;
	GameObject[] scoreStelle3;
	GameObject[] scoreStelle4;
	GameObject[] scoreStelle5;
	GameObject scoreObj;
	MIVEZOAudioSource gameMusic;

	// game
	float playerDelay=0;
	Transform cookieGroup;
	GameObject[] cookies;
	/// <summary>
	/// A pixel with zero alpha is free to move through; any other alpha blocks.
	/// </summary>
	public Texture2D levelMap;
	/// <summary>
	/// Time spent on the title screen, capped at 0.5 s; input is ignored until it reaches 0.5.
	/// </summary>
	float initDelay=0;
	public GameObject atari2600;
	GameObject[] pills;
	GameObject player,playerKill;
	GameObject[] ghost,ghostBlue,ghostKill;
	Renderer playerRenderer,playerKillRenderer;
	Renderer[] ghostRenderer,ghostBlueRenderer,ghostKillRenderer;
	/// <summary>
	/// Per-ghost state: 0 waiting in base, 1 down, 2 up, 3 right, 4 left, 5 eaten and returning to
	/// base.
	/// </summary>
	int[] ghostMode;
	/// <summary>
	/// 0 to 3 selects a frame of the normal or blue ghost strip, 4 to 7 a frame of the kill strip.
	/// </summary>
	public int[] ghostAnimFrame;
	int[] ghostXPos,ghostYPos;
	float[] ghostTimer;
	/// <summary>
	/// Steps left during which a ghost leaving base moves down without checking the map.
	/// </summary>
	int[] ghostIgnoreCollision;
	int[] ghostAnimation;
	int playerMode=0;
	int playerXPos,playerYPos;
	int playerAnimFrame=0;
	float xStep,yStep,xBase,yBase;
	int playerAnimation;
	/// <summary>
	/// Per-pill time until a picked-up pill reappears, counted down by 0.05 per player tick.
	/// </summary>
	float[] pillDelay;
	/// <summary>
	/// Seconds left of the power-pill effect; while above zero, ghosts are drawn blue and touching
	/// one eats it.
	/// </summary>
	float pillWorkingTime=0;
	/// <summary>
	/// Seconds of invulnerability left after a level start or a respawn.
	/// </summary>
	float playerUnhitable=0;

	/// <summary>
	/// Looks up every child object once by name and sizes the per-ghost arrays; if a child is
	/// missing, Find returns null and the .gameObject access throws.
	/// </summary>
	void Awake()
	{
		titleScreen=transform.Find("titleScreen").gameObject;
		gameOver=transform.Find("gameOver").gameObject;
		lifeObjects=new GameObject[3];
		lifeObjects[0]=transform.Find("life1").gameObject;
		lifeObjects[1]=transform.Find("life2").gameObject;
		lifeObjects[2]=transform.Find("life3").gameObject;
		bgImage=transform.Find("bgImage").gameObject;
		scoreStelle1=new GameObject[10];
		scoreStelle2=new GameObject[10];
		scoreStelle3=new GameObject[10];
		scoreStelle4=new GameObject[10];
		scoreStelle5=new GameObject[10];
		// The digit templates sit under a sibling named font, with one child per digit named 0 to
		// 9.
		font=gameObject.transform.parent.transform.Find("font").gameObject;
		scoreObj=transform.Find("score").gameObject;
		gameMusic=transform.Find("gameMusic").GetComponent<MIVEZOAudioSource>();

		//Game
		cookieGroup=transform.Find("cookies");
		// Cookies are gathered from the group's children in hierarchy order and stay hidden until
		// initLevel shows them.
		cookies=new GameObject[cookieGroup.childCount];
		int i=0;
		foreach(Transform child in cookieGroup)
		{
			cookies[i]=child.gameObject;
			cookies[i].SetActive(false);
			i++;
		}
		numCookies=cookieGroup.childCount;
		pills=new GameObject[4];
		pills[0]=transform.Find("pill1").gameObject;
		pills[1]=transform.Find("pill2").gameObject;
		pills[2]=transform.Find("pill3").gameObject;
		pills[3]=transform.Find("pill4").gameObject;
		player=transform.Find("fragmanPlayer").gameObject;
		playerKill=transform.Find("fragmanPlayerKill").gameObject;
		ghost=new GameObject[4];
		ghostBlue=new GameObject[4];
		ghostKill=new GameObject[4];
		ghost[0]=transform.Find("ghost1").gameObject;
		ghost[1]=transform.Find("ghost2").gameObject;
		ghost[2]=transform.Find("ghost3").gameObject;
		ghost[3]=transform.Find("ghost4").gameObject;
		ghostBlue[0]=transform.Find("ghost1blue").gameObject;
		ghostBlue[1]=transform.Find("ghost2blue").gameObject;
		ghostBlue[2]=transform.Find("ghost3blue").gameObject;
		ghostBlue[3]=transform.Find("ghost4blue").gameObject;
		ghostKill[0]=transform.Find("ghostKill1").gameObject;
		ghostKill[1]=transform.Find("ghostKill2").gameObject;
		ghostKill[2]=transform.Find("ghostKill3").gameObject;
		ghostKill[3]=transform.Find("ghostKill4").gameObject;
		ghostRenderer=new Renderer[4];
		ghostBlueRenderer=new Renderer[4];
		ghostKillRenderer=new Renderer[4];
		playerRenderer=player.GetComponent<Renderer>();
		playerKillRenderer=playerKill.GetComponent<Renderer>();
		for(i=0;i<4;i++)
		{
			ghostRenderer[i]=ghost[i].GetComponent<Renderer>();
			ghostBlueRenderer[i]=ghostBlue[i].GetComponent<Renderer>();
			ghostKillRenderer[i]=ghostKill[i].GetComponent<Renderer>();
		}
		ghostMode=new int[4];
		ghostAnimFrame=new int[4];
		ghostAnimation=new int[4];
		ghostTimer=new float[4];
		ghostXPos=new int[4];
		ghostYPos=new int[4];
		pillDelay=new float[4];
		ghostIgnoreCollision=new int[4];
		// World position is (xBase + x*xStep, yBase - y*yStep), so map y grows downward and one
		// 8-pixel sprite spans 0.5 units; the player start (76,22) maps to (0, 1.5).
		xBase=-4.75f;
		yBase=2.875f;
		xStep=0.0625f;
		yStep=0.0625f;
	}

	/// <summary>
	/// Resets to the title screen and builds the 50 score digit objects under scoreObj; OnDisable
	/// destroys them again, so each enable starts with a fresh set.
	/// </summary>
	void OnEnable()
	{
		mode=0;
		score=0;
		lastScore=-1;
		lifes=2;
		lastLifes=3;
		cookiesCollected=0;
		initDelay=0f;
		titleScreen.SetActive(true);
		gameOver.SetActive(false);
		lifeObjects[0].SetActive(false);
		lifeObjects[1].SetActive(false);
		lifeObjects[2].SetActive(false);
		bgImage.SetActive(false);
			for(int a=0;a<10;a++)
			{
				// Each place gets its own clone of the template named by the digit, so several
				// places can show the same digit at once.
				scoreStelle1[a]=Instantiate(font.transform.Find(a.ToString("0"))).gameObject;
				scoreStelle2[a]=Instantiate(font.transform.Find(a.ToString("0"))).gameObject;
				scoreStelle3[a]=Instantiate(font.transform.Find(a.ToString("0"))).gameObject;
				scoreStelle4[a]=Instantiate(font.transform.Find(a.ToString("0"))).gameObject;
				scoreStelle5[a]=Instantiate(font.transform.Find(a.ToString("0"))).gameObject;
				scoreStelle1[a].name="stelle1_"+a.ToString("0");
				scoreStelle2[a].name="stelle2_"+a.ToString("0");
				scoreStelle3[a].name="stelle3_"+a.ToString("0");
				scoreStelle4[a].name="stelle4_"+a.ToString("0");
				scoreStelle5[a].name="stelle5_"+a.ToString("0");
				scoreStelle1[a].transform.parent=scoreObj.transform;
				scoreStelle2[a].transform.parent=scoreObj.transform;
				scoreStelle3[a].transform.parent=scoreObj.transform;
				scoreStelle4[a].transform.parent=scoreObj.transform;
				scoreStelle5[a].transform.parent=scoreObj.transform;
				// Places sit 0.5 units apart, with the ones place at x 0 and each higher place
				// further left.
				scoreStelle1[a].transform.localPosition=new Vector3(0.0f,0,0
				);
				scoreStelle2[a].transform.localPosition=new Vector3(-0.5f,0,0
				);
				scoreStelle3[a].transform.localPosition=new Vector3(-1,0,0
				);
				scoreStelle4[a].transform.localPosition=new Vector3(-1.5f,0,0
				);
				scoreStelle5[a].transform.localPosition=new Vector3(-2,0,0
				);
				scoreStelle1[a].SetActive(false);
				scoreStelle2[a].SetActive(false);
				scoreStelle3[a].SetActive(false);
				scoreStelle4[a].SetActive(false);
				scoreStelle5[a].SetActive(false);
			}
			// Until the first redraw the board shows one digit per place, reading 43210 from left
			// to right.
			scoreStelle1[0].SetActive(true);
			scoreStelle2[1].SetActive(true);
			scoreStelle3[2].SetActive(true);
			scoreStelle4[3].SetActive(true);
			scoreStelle5[4].SetActive(true);
		gameMusic.playNow=true;
	}

	void OnDisable()
	{
		// Removing every child of scoreObj keeps the next OnEnable from stacking another 50 clones
		// on top of these.
		foreach(Transform child in scoreObj.transform)
		{
			Destroy(child.gameObject);
		}
		gameMusic.stopNow=true;
	}

	/// <summary>
	/// Brings the life icons and the five score places in line with lifes and score; the digits are
	/// only touched when score has changed since the last redraw.
	/// </summary>
	void drawScoreboard()
	{
		// Each life value hides one icon: 1 hides the third, 0 the second, and -1 the first while
		// also showing game over, playing its sound and switching to mode 1, after which Update
		// stops calling this method. Any other value is stored in lastLifes.
		if(lastLifes!=lifes)
		{
			if(lifes==1)
			{
				lifeObjects[2].SetActive(false);
			}
			else if(lifes==0)
			{
				lifeObjects[1].SetActive(false);
			}
			else if(lifes==-1)
			{
				lifeObjects[0].SetActive(false);
				gameOver.SetActive(true);
				MasterAudio.soundPlayAtPosition("atariGameOver01",atari2600.transform.position,1,0.01f);
				mode=1;
			}
			else
				lastLifes=lifes;
		}
		if(score==lastScore) return;
		for (int a=0; a<10; a++) 
		{
			scoreStelle1[a].SetActive(false);
			scoreStelle2[a].SetActive(false);
			scoreStelle3[a].SetActive(false);
			scoreStelle4[a].SetActive(false);
			scoreStelle5[a].SetActive(false);
		}
		// anyDigit stays true while only leading zeros have been seen; once a nonzero place is
		// shown, every lower place is shown too, even when it is 0. For example, 304 shows 3, 0
		// and 4 and hides the two upper places, and 0 shows only the ones place.
		bool anyDigit=true;
		// Only five places exist, so a score of 100000 or more shows its lowest five digits.
		int digit=(score/10000)%10;
		if(digit!=0)
		{
			scoreStelle5[digit].SetActive(true);
			anyDigit=false;
		}
		digit=(score/1000)%10;
		if(digit!=0 || anyDigit==false)
		{
			scoreStelle4[digit].SetActive(true);
			anyDigit=false;
		}
		digit=(score/100)%10;
		if(digit!=0 || anyDigit==false)
		{
			scoreStelle3[digit].SetActive(true);
			anyDigit=false;
		}
		digit=(score/10)%10;
		if(digit!=0 || anyDigit==false)
		{
			scoreStelle2[digit].SetActive(true);
			anyDigit=false;
		}
		digit=score%10;
		scoreStelle1[digit].SetActive(true);
		lastScore=score;
	}
	
	/// <summary>
	/// Sets up a fresh level: all cookies and pills are shown, all ghosts go back to base at
	/// (76,42) in mode 0, and the player starts at (76,22) with 2 s of invulnerability. It runs
	/// when play starts and when the last cookie is eaten, and leaves score and lives as they are.
	/// </summary>
	void initLevel()
	{
		for (int a=0; a<numCookies; a++) cookies[a].SetActive(true);
		cookiesCollected=0;
		for (int a=0; a<4; a++) pills[a].SetActive(true);
		player.SetActive(true);
		playerKill.SetActive(true);
		for (int a=0; a<4; a++)
		{
			ghostMode[a]=0;
			ghost[a].SetActive(true);
			ghostBlue[a].SetActive(false);
			ghostKill[a].SetActive(false);
			ghostXPos[a]=76;
			ghostYPos[a]=42;
			ghostAnimation[a]=0;
			ghostAnimFrame[a]=0;
			ghostIgnoreCollision[a]=0;
			ghostTimer[a]=0;
		}
		playerAnimFrame=0;
		playerXPos=76;
		playerYPos=22;
		playerMode=0;
		pillWorkingTime=0;
		playerAnimation=0;
		playerUnhitable=2;
	}

	/// <summary>
	/// Moves the player and ghost objects to their map positions and picks which variant is visible
	/// and which strip frame it shows; each texture holds four frames side by side, so frame n sets
	/// the offset to n*0.25.
	/// </summary>
	void drawSprites()
	{
		// The player and its kill sprite share one position, so swapping which one is active
		// changes the look without moving anything.
		player.transform.localPosition=new Vector3(xBase+playerXPos*xStep,yBase-playerYPos*yStep,4.649f);
		playerKill.transform.localPosition=new Vector3(xBase+playerXPos*xStep,yBase-playerYPos*yStep,4.649f);
		// Frames 0 to 3 are the walking strip and 4 to 7 the kill strip, with frame&3 as the
		// column; for example, 6 gives an offset of 0.5.
		if(playerAnimFrame<4)
		{
			player.SetActive(true);
			playerKill.SetActive(false);
			playerRenderer.materials[0].mainTextureOffset=new Vector2(playerAnimFrame*0.25f,0);
		}
		else
		{
			player.SetActive(false);
			playerKill.SetActive(true);
			playerKillRenderer.materials[0].mainTextureOffset=new Vector2((playerAnimFrame&3)*0.25f,0);
		}
		for (int a=0; a<4; a++)
		{
			ghost[a].transform.localPosition=new Vector3(xBase+ghostXPos[a]*xStep,yBase-ghostYPos[a]*yStep,4.691f);
			ghostBlue[a].transform.localPosition=new Vector3(xBase+ghostXPos[a]*xStep,yBase-ghostYPos[a]*yStep,4.691f);
			ghostKill[a].transform.localPosition=new Vector3(xBase+ghostXPos[a]*xStep,yBase-ghostYPos[a]*yStep,4.691f);
			if(ghostAnimFrame[a]<4)
			{
				// Blue ghosts are shown only while a pill is working.
				if(pillWorkingTime>0)
				{
					ghost[a].SetActive(false);
					ghostBlue[a].SetActive(true);
					ghostKill[a].SetActive(false);
					ghostBlueRenderer[a].materials[0].mainTextureOffset=new Vector2(ghostAnimFrame[a]*0.25f,0);
				}
				else
				{
					ghost[a].SetActive(true);
					ghostBlue[a].SetActive(false);
					ghostKill[a].SetActive(false);
					ghostRenderer[a].materials[0].mainTextureOffset=new Vector2(ghostAnimFrame[a]*0.25f,0);
				}
			}
			else if(ghostAnimFrame[a]<8)
			{
				// Frames 4 to 7 belong to a ghost being eaten; at 8 or above nothing changes here,
				// and ghostControl resets the ghost when its frame reaches 8.
				ghost[a].SetActive(false);
				ghostBlue[a].SetActive(false);
				ghostKill[a].SetActive(true);
				ghostKillRenderer[a].materials[0].mainTextureOffset=new Vector2((ghostAnimFrame[a]&3)*0.25f,0);
			}
		}
	}

	/// <summary>
	/// Tells whether a ghost may turn left by checking the eight pixels just left of its column.
	/// When all are free it sets ghostTimer[i] to 1 and then says yes only with a 1 in 3 chance, so
	/// an open side passage is taken only sometimes. Because the timer is now past 0.05, the
	/// caller's next step comes on the very next frame even when the answer is no.
	/// </summary>
	bool leftIsPossible(int i)
	{

		if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]).a==0)
		{
			if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+1).a==0)
			{
				if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+2).a==0)
				{
					if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+3).a==0)
					{
						if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+4).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+5).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+6).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+7).a==0)
									{
										ghostTimer[i]=1f;
										if(Random.Range(0,3)==0) return true;
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Same as leftIsPossible, for the column just right of the ghost at x+8.
	/// </summary>
	bool rightIsPossible(int i)
	{
		if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]).a==0)
		{
			if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+1).a==0)
			{
				if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+2).a==0)
				{
					if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+3).a==0)
					{
						if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+4).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+5).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+6).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+7).a==0)
									{
										ghostTimer[i]=1f;
										if(Random.Range(0,3)==0) return true;
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Same check, for the row just above the ghost at y-1 across its eight columns.
	/// </summary>
	bool upIsPossible(int i)
	{
		if(levelMap.GetPixel(ghostXPos[i],ghostYPos[i]-1).a==0)
		{
			if(levelMap.GetPixel(ghostXPos[i]+1,ghostYPos[i]-1).a==0)
			{
				if(levelMap.GetPixel(ghostXPos[i]+2,ghostYPos[i]-1).a==0)
				{
					if(levelMap.GetPixel(ghostXPos[i]+3,ghostYPos[i]-1).a==0)
					{
						if(levelMap.GetPixel(ghostXPos[i]+4,ghostYPos[i]-1).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]+5,ghostYPos[i]-1).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]+6,ghostYPos[i]-1).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]+7,ghostYPos[i]-1).a==0)
									{
										ghostTimer[i]=1f;
										if(Random.Range(0,3)==0) return true;
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Same check, for the row just below the ghost at y+8.
	/// </summary>
	bool downIsPossible(int i)
	{
		if(levelMap.GetPixel(ghostXPos[i],ghostYPos[i]+8).a==0)
		{
			if(levelMap.GetPixel(ghostXPos[i]+1,ghostYPos[i]+8).a==0)
			{
				if(levelMap.GetPixel(ghostXPos[i]+2,ghostYPos[i]+8).a==0)
				{
					if(levelMap.GetPixel(ghostXPos[i]+3,ghostYPos[i]+8).a==0)
					{
						if(levelMap.GetPixel(ghostXPos[i]+4,ghostYPos[i]+8).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]+5,ghostYPos[i]+8).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]+6,ghostYPos[i]+8).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]+7,ghostYPos[i]+8).a==0)
									{
										ghostTimer[i]=1f;
										if(Random.Range(0,3)==0) return true;
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Advances each ghost's state machine, then resolves player-ghost contact and counts down the
	/// pill and invulnerability timers. Moving ghosts step one map pixel per 0.05 s. A blocked
	/// ghost picks one of the three other directions at random, while a ghost with the way ahead
	/// open first gives the two side directions a 1 in 3 chance each before stepping on.
	/// </summary>
	void ghostControl()
	{
		for (int i=0; i<4; i++)
		{
			if(ghostMode[i]==0)	// alive, waiting in base
			{
				ghostTimer[i]+=Time.deltaTime;
				// After 3 s in base the ghost starts leaving downward, with 8 in
				// ghostIgnoreCollision.
				if(ghostTimer[i]>=3)
				{
					ghostMode[i]=1;	// go out
					ghostTimer[i]=0f;
					ghostIgnoreCollision[i]=8;
				}
			}
			else if(ghostMode[i]==1)	// going down
			{
				ghostTimer[i]+=Time.deltaTime;
				if(ghostTimer[i]>=0.05f)
				{
					ghostTimer[i]=0f;
					// The counter drops before it is tested, so the first 7 ticks move down
					// without looking at the map (y 42 to 49 from base) and the eighth tick starts
					// the normal wall checks.
					ghostIgnoreCollision[i]--;
					if(ghostIgnoreCollision[i]<=0)
					{
						ghostIgnoreCollision[i]=0;
						if(levelMap.GetPixel(ghostXPos[i],ghostYPos[i]+8).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]+1,ghostYPos[i]+8).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]+2,ghostYPos[i]+8).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]+3,ghostYPos[i]+8).a==0)
									{
										if(levelMap.GetPixel(ghostXPos[i]+4,ghostYPos[i]+8).a==0)
										{
											if(levelMap.GetPixel(ghostXPos[i]+5,ghostYPos[i]+8).a==0)
											{
												if(levelMap.GetPixel(ghostXPos[i]+6,ghostYPos[i]+8).a==0)
												{
													if(levelMap.GetPixel(ghostXPos[i]+7,ghostYPos[i]+8).a==0)
													{
														// With down open, left and then right get their 1 in
														// 3 chance before the ghost steps down.
														if(leftIsPossible(i))
														{
															ghostMode[i]=4;
															continue;
														}
														if(rightIsPossible(i))
														{
															ghostMode[i]=3;
															continue;
														}
														ghostYPos[i]++;
														ghostAnimation[i]++;
														if(ghostAnimation[i]>=2) ghostAnimation[i]=0;
														ghostAnimFrame[i]=ghostAnimation[i];
														continue;
													}
												}
											}
										}
									}
								}
							}
						}
						// With down blocked, one of the other three directions is picked; the new
						// direction is only tested on the next tick, and if it is blocked too,
						// another random pick follows.
						switch(Random.Range(0,3))
						{
						case 0:
							ghostMode[i]=2;	// going up
							break;
						case 1:
							ghostMode[i]=3;	// going right
							break;
						case 2:
							ghostMode[i]=4;	// going left
							break;
						}
					}
					else
					{
						ghostYPos[i]++;
						ghostAnimation[i]++;
						if(ghostAnimation[i]>=2) ghostAnimation[i]=0;
						ghostAnimFrame[i]=ghostAnimation[i];
					}
				}
			}
			else if(ghostMode[i]==2)	// going up
			{
				ghostTimer[i]+=Time.deltaTime;
				if(ghostTimer[i]>=0.05f)
				{
					ghostTimer[i]=0f;
					if(levelMap.GetPixel(ghostXPos[i],ghostYPos[i]-1).a==0)
					{
						if(levelMap.GetPixel(ghostXPos[i]+1,ghostYPos[i]-1).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]+2,ghostYPos[i]-1).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]+3,ghostYPos[i]-1).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]+4,ghostYPos[i]-1).a==0)
									{
										if(levelMap.GetPixel(ghostXPos[i]+5,ghostYPos[i]-1).a==0)
										{
											if(levelMap.GetPixel(ghostXPos[i]+6,ghostYPos[i]-1).a==0)
											{
												if(levelMap.GetPixel(ghostXPos[i]+7,ghostYPos[i]-1).a==0)
												{
													if(leftIsPossible(i))
													{
														ghostMode[i]=4;
														continue;
													}
													if(rightIsPossible(i))
													{
														ghostMode[i]=3;
														continue;
													}
													ghostYPos[i]--;
													ghostAnimation[i]++;
													if(ghostAnimation[i]>=2) ghostAnimation[i]=0;
													// Up and right use frames 2 and 3, down and left
													// frames 0 and 1.
													ghostAnimFrame[i]=2+ghostAnimation[i];
													continue;
												}
											}
										}
									}
								}
							}
						}
					}
					switch(Random.Range(0,3))
					{
					case 0:
						ghostMode[i]=1;	// going down
						break;
					case 1:
						ghostMode[i]=3;	// going right
						break;
					case 2:
						ghostMode[i]=4;	// going left
						break;
					}
				}
			}
			else if(ghostMode[i]==3)	// going right
			{
				ghostTimer[i]+=Time.deltaTime;
				if(ghostTimer[i]>=0.05f)
				{
					ghostTimer[i]=0f;
					if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]).a==0)
					{
						if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+1).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+2).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+3).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+4).a==0)
									{
										if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+5).a==0)
										{
											if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+6).a==0)
											{
												if(levelMap.GetPixel(ghostXPos[i]+8,ghostYPos[i]+7).a==0)
												{
													if(upIsPossible(i))
													{
														ghostMode[i]=2;
														continue;
													}
													if(downIsPossible(i))
													{
														ghostMode[i]=1;
														continue;
													}
													ghostXPos[i]++;
													ghostAnimation[i]++;
													if(ghostAnimation[i]>=2) ghostAnimation[i]=0;
													ghostAnimFrame[i]=2+ghostAnimation[i];
													continue;
												}
											}
										}
									}
								}
							}
						}
					}
					switch(Random.Range(0,3))
					{
					case 0:
						ghostMode[i]=1;	// going down
						break;
					case 1:
						ghostMode[i]=2;	// going up
						break;
					case 2:
						ghostMode[i]=4;	// going left
						break;
					}
				}
			}
			else if(ghostMode[i]==4)	// going left
			{
				ghostTimer[i]+=Time.deltaTime;
				if(ghostTimer[i]>=0.05f)
				{
					ghostTimer[i]=0f;
					if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]).a==0)
					{
						if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+1).a==0)
						{
							if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+2).a==0)
							{
								if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+3).a==0)
								{
									if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+4).a==0)
									{
										if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+5).a==0)
										{
											if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+6).a==0)
											{
												if(levelMap.GetPixel(ghostXPos[i]-1,ghostYPos[i]+7).a==0)
												{
													if(upIsPossible(i))
													{
														ghostMode[i]=2;
														continue;
													}
													if(downIsPossible(i))
													{
														ghostMode[i]=1;
														continue;
													}
													ghostXPos[i]--;
													ghostAnimation[i]++;
													if(ghostAnimation[i]>=2) ghostAnimation[i]=0;
													ghostAnimFrame[i]=ghostAnimation[i];
													continue;
												}
											}
										}
									}
								}
							}
						}
					}
					switch(Random.Range(0,3))
					{
					case 0:
						ghostMode[i]=1;	// going down
						break;
					case 1:
						ghostMode[i]=2;	// going up
						break;
					case 2:
						ghostMode[i]=3;	// going right
						break;
					}
				}
			}
			else if(ghostMode[i]==5)	// going in base
			{
				// Plays kill frames 4 to 7, one per 0.05 s; when the frame reaches 8 the ghost
				// goes back to base in mode 0 at (76,42).
				ghostTimer[i]+=Time.deltaTime;
				if(ghostTimer[i]>=0.05f)
				{
					ghostTimer[i]=0f;
					ghostAnimFrame[i]++;
					if(ghostAnimFrame[i]>=8)
					{
						ghostMode[i]=0;	// wait in the base
						ghost[i].SetActive(true);
						ghostBlue[i].SetActive(false);
						ghostKill[i].SetActive(false);
						ghostXPos[i]=76;
						ghostYPos[i]=42;
						ghostAnimation[i]=0;
						ghostAnimFrame[i]=0;
						ghostIgnoreCollision[i]=0;
						ghostTimer[i]=0;	// back to the base
					}
				}
			}
		}		
		// Invulnerability runs down every frame and stops at 0.
		playerUnhitable-=Time.deltaTime;
		if(playerUnhitable<0) playerUnhitable=0;
		// Contact counts only while the player is alive and only for ghosts in modes 1 to 4, so a
		// ghost waiting in base or already eaten cannot touch. Positions come from the transforms
		// that drawSprites set earlier this frame, so moves made during this frame are seen on the
		// next one.
		if(playerMode==0)
		{
			if(pillWorkingTime<=0)
			{
				if(playerUnhitable<=0)
				{
					for (int i=0; i<4; i++)
					{
						if(ghostMode[i]>=1 && ghostMode[i]<5)
						{
							// 0.25 world units is 4 map pixels, so two sprites touch when their
							// corners are less than 4 pixels apart on both axes.
							if(Mathf.Abs(ghost[i].transform.position.x-player.transform.position.x)<0.25f)
							{
								if(Mathf.Abs(ghost[i].transform.position.y-player.transform.position.y)<0.25f)
								{
									// Death starts the kill animation at frame 4; playerControl
									// plays it and takes the life.
									playerMode=1;
									playerAnimFrame=4;
									MasterAudio.soundPlayAtPosition("atariPlayerKill01",atari2600.transform.position,1,0.01f);
								}
							}
						}
					}
				}
			}
			else
			{
				for (int i=0; i<4; i++)
				{
					if(ghostMode[i]>=1 && ghostMode[i]<5)
					{
						if(Mathf.Abs(ghost[i].transform.position.x-player.transform.position.x)<0.25f)
						{
							if(Mathf.Abs(ghost[i].transform.position.y-player.transform.position.y)<0.25f)
							{
								// While a pill is working the ghost is eaten instead, and the
								// player cannot be hit: 25 points, and the ghost enters mode 5 at
								// kill frame 4.
								MasterAudio.soundPlayAtPosition("atariEnemyKill01",atari2600.transform.position,1,0.01f);
								ghostMode[i]=5;
								ghostAnimation[i]=0;
								ghostAnimFrame[i]=4;
								score+=25;
							}
						}
					}
				}
			}
		}
		// The pill effect counts down after the contact checks and stops at 0.
		pillWorkingTime-=Time.deltaTime;
		if(pillWorkingTime<0) pillWorkingTime=0f;
	}

	/// <summary>
	/// Runs one player tick every 0.05 s: it moves one map pixel for each held direction and then
	/// collects cookies and pills, or, after a death, advances the kill animation and respawns the
	/// player.
	/// </summary>
	void playerControl()
	{
		// When the countdown drops below zero it is refilled to 0.05 and the tick runs; otherwise
		// the whole method is skipped for this frame.
		playerDelay-=Time.deltaTime;
		if(playerDelay<0)
			playerDelay=0.05f;
		else
			return;
		if(playerMode==0)
		{
			// Each direction is tested on its own, so two held keys move on both axes in one tick,
			// and left plus right with both sides free leaves the position unchanged.
			if(ReInput.players.GetPlayer(0).GetButton("CursorLeft"))
			{
				// A move needs all eight pixels of the column or row beside the sprite to have
				// zero alpha, the same rule the ghosts follow.
				if(levelMap.GetPixel(playerXPos-1,playerYPos).a==0)
				{
					if(levelMap.GetPixel(playerXPos-1,playerYPos+1).a==0)
					{
						if(levelMap.GetPixel(playerXPos-1,playerYPos+2).a==0)
						{
							if(levelMap.GetPixel(playerXPos-1,playerYPos+3).a==0)
							{
								if(levelMap.GetPixel(playerXPos-1,playerYPos+4).a==0)
								{
									if(levelMap.GetPixel(playerXPos-1,playerYPos+5).a==0)
									{
										if(levelMap.GetPixel(playerXPos-1,playerYPos+6).a==0)
										{
											if(levelMap.GetPixel(playerXPos-1,playerYPos+7).a==0)
											{
												playerXPos--;
												playerAnimation++;
												if(playerAnimation>=2) playerAnimation=0;
												playerAnimFrame=playerAnimation;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if(ReInput.players.GetPlayer(0).GetButton("CursorRight"))
			{
				if(levelMap.GetPixel(playerXPos+8,playerYPos).a==0)
				{
					if(levelMap.GetPixel(playerXPos+8,playerYPos+1).a==0)
					{
						if(levelMap.GetPixel(playerXPos+8,playerYPos+2).a==0)
						{
							if(levelMap.GetPixel(playerXPos+8,playerYPos+3).a==0)
							{
								if(levelMap.GetPixel(playerXPos+8,playerYPos+4).a==0)
								{
									if(levelMap.GetPixel(playerXPos+8,playerYPos+5).a==0)
									{
										if(levelMap.GetPixel(playerXPos+8,playerYPos+6).a==0)
										{
											if(levelMap.GetPixel(playerXPos+8,playerYPos+7).a==0)
											{
												playerXPos++;
												playerAnimation++;
												if(playerAnimation>=2) playerAnimation=0;
												playerAnimFrame=2+playerAnimation;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if(ReInput.players.GetPlayer(0).GetButton("CursorUp"))
			{
				if(levelMap.GetPixel(playerXPos,playerYPos-1).a==0)
				{
					if(levelMap.GetPixel(playerXPos+1,playerYPos-1).a==0)
					{
						if(levelMap.GetPixel(playerXPos+2,playerYPos-1).a==0)
						{
							if(levelMap.GetPixel(playerXPos+3,playerYPos-1).a==0)
							{
								if(levelMap.GetPixel(playerXPos+4,playerYPos-1).a==0)
								{
									if(levelMap.GetPixel(playerXPos+5,playerYPos-1).a==0)
									{
										if(levelMap.GetPixel(playerXPos+6,playerYPos-1).a==0)
										{
											if(levelMap.GetPixel(playerXPos+7,playerYPos-1).a==0)
											{
												playerYPos--;
												playerAnimation++;
												if(playerAnimation>=2) playerAnimation=0;
												playerAnimFrame=2+playerAnimation;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			if(ReInput.players.GetPlayer(0).GetButton("CursorDown"))
			{
				if(levelMap.GetPixel(playerXPos,playerYPos+8).a==0)
				{
					if(levelMap.GetPixel(playerXPos+1,playerYPos+8).a==0)
					{
						if(levelMap.GetPixel(playerXPos+2,playerYPos+8).a==0)
						{
							if(levelMap.GetPixel(playerXPos+3,playerYPos+8).a==0)
							{
								if(levelMap.GetPixel(playerXPos+4,playerYPos+8).a==0)
								{
									if(levelMap.GetPixel(playerXPos+5,playerYPos+8).a==0)
									{
										if(levelMap.GetPixel(playerXPos+6,playerYPos+8).a==0)
										{
											if(levelMap.GetPixel(playerXPos+7,playerYPos+8).a==0)
											{
												playerYPos++;
												playerAnimation++;
												if(playerAnimation>=2) playerAnimation=0;
												playerAnimFrame=playerAnimation;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// A cookie is eaten when it is active and within 0.25 units of the player on both
			// axes, for 4 points.
			for (int i=0; i<numCookies; i++)
			{
				if(Mathf.Abs(cookies[i].transform.position.x-player.transform.position.x)<0.25f)
				{
					if(Mathf.Abs(cookies[i].transform.position.y-player.transform.position.y)<0.25f && cookies[i].activeInHierarchy)
					{
						score+=4;
						cookies[i].SetActive(false);
						cookiesCollected++;
						// The last cookie gives 250 more points and rebuilds the level; the return
						// ends this tick, since initLevel has already reset the cookies and pills.
						if(cookiesCollected>=numCookies)
						{
							MasterAudio.soundPlayAtPosition("atariLevelDone01",atari2600.transform.position,1,0.01f);
							score+=250;
							initLevel();
							return;
						}
						MasterAudio.soundPlayAtPosition("atariItem02",atari2600.transform.position,1,0.01f);
					}
				}
			}
			// Touching an active pill starts a 10 s pill effect and hides the pill for a random 3
			// to 6 s; a hidden pill counts that delay down by 0.05 per tick until it shows again.
			for (int i=0; i<4; i++)
			{
				if(pills[i].activeInHierarchy)
				{
					if(Mathf.Abs(pills[i].transform.position.x-player.transform.position.x)<0.25f)
					{
						if(Mathf.Abs(pills[i].transform.position.y-player.transform.position.y)<0.25f)
						{
							pills[i].SetActive(false);
							pillDelay[i]=Random.Range(3f,6f);
							pillWorkingTime=10f;
							MasterAudio.soundPlayAtPosition("atariItem01",atari2600.transform.position,1,0.01f);
						}
					}
				}
				else
				{
					pillDelay[i]-=0.05f;
					if(pillDelay[i]<0)
					{
						pills[i].SetActive(true);
					}
				}
			}
		}
		else if(playerMode==1)
		{
			// The kill animation shows frames 4 to 7, one per tick; at 8 the player respawns at
			// (76,22) with 2 s of invulnerability and one life fewer, which drawScoreboard then
			// shows.
			playerAnimFrame++;
			if(playerAnimFrame>=8)
			{
				playerAnimFrame=0;
				playerXPos=76;
				playerYPos=22;
				playerMode=0;
				lifes--;
				playerUnhitable=2f;
			}
		}
	}

	/// <summary>
	/// Does nothing while the main game is paused; otherwise it dispatches on mode.
	/// </summary>
	void Update () 
	{
		if(GameGlobals.mainGameState==GameGlobals.MainGameState.PAUSE) return;
		int i;
		if(mode==0)
		{
			initDelay+=Time.deltaTime;
			// Input is read only once 0.5 s have passed on the title screen, so a press that
			// arrives sooner cannot start a game.
			if(initDelay>=0.5f)
			{
				initDelay=0.5f;
				if(ReInput.players.GetPlayer(0).GetButtonDown("CursorDown")
					|| ReInput.players.GetPlayer(0).GetButtonDown("CursorUp")
					|| ReInput.players.GetPlayer(0).GetButtonDown("CursorLeft")
					|| ReInput.players.GetPlayer(0).GetButtonDown("CursorRight")
					|| Input.GetMouseButtonDown(0))
				{
					// Play starts only when the scene's player is within 1.5 units of the
					// atari2600 object, since 2.25 is 1.5 squared.
					if((GameGlobals.player.transform.position-atari2600.transform.position).sqrMagnitude<2.25f)
					{
						GameGlobals.atariGameIsPlaying=true;
						mode=2;
						score=0;
						lastScore=-1;
						lifes=2;
						// With lastScore at -1, this call redraws the score as a single 0.
						drawScoreboard();
						gameMusic.stopNow=true;
						titleScreen.SetActive(false);
						bgImage.SetActive(true);
						lifeObjects[0].SetActive(true);
						lifeObjects[1].SetActive(true);
						lifeObjects[2].SetActive(true);
						// These global flags lock the player, the pause menu and the inventory
						// until the game is left through game over or the Pause button.
						GameGlobals.playerDisabled=true;
						GameGlobals.disablePause=true;
						GameGlobals.inventoryDisabled=true;
						initLevel();
					}
				}
			}
		}
		else if(mode==1)
		{
			if(ReInput.players.GetPlayer(0).GetButtonDown("CursorDown")
				|| ReInput.players.GetPlayer(0).GetButtonDown("CursorUp")
				|| ReInput.players.GetPlayer(0).GetButtonDown("CursorLeft")
				|| ReInput.players.GetPlayer(0).GetButtonDown("CursorRight")
				|| Input.GetMouseButtonDown(0))
			{
				// Only the highest achievement reached is set; for example, 12000 sets the 10000
				// one.
				if (score>=20000) GameGlobals.mainGame.steamworks.SetAchievement("ACH_0006_FRAGMAN3");
				else if(score>=10000) GameGlobals.mainGame.steamworks.SetAchievement("ACH_0005_FRAGMAN2");
				else if(score>=5000) GameGlobals.mainGame.steamworks.SetAchievement("ACH_0004_FRAGMAN1");

				mode=0;
				gameMusic.playNow=true;
				titleScreen.SetActive(true);
				bgImage.SetActive(false);
				gameOver.SetActive(false);
				for(i=0;i<numCookies;i++) cookies[i].SetActive(true);
				GameGlobals.playerDisabled=false;
				GameGlobals.disablePause=false;
				GameGlobals.inventoryDisabled=false;
				GameGlobals.atariGameIsPlaying=false;
			}
		}
		else if(mode==2)
		{
			// Here Pause leaves the running game for the title screen instead of pausing it; the
			// board is rebuilt by initLevel at the next start.
			if(ReInput.players.GetPlayer(0).GetButtonDown("Pause"))
			{
				mode=0;
				gameMusic.playNow=true;
				titleScreen.SetActive(true);
				bgImage.SetActive(false);
				gameOver.SetActive(false);
				GameGlobals.playerDisabled=false;
				GameGlobals.disablePause=false;
				GameGlobals.inventoryDisabled=false;
				GameGlobals.atariGameIsPlaying=false;
				return;
			}

			// drawSprites places the objects from the last frame's state, playerControl then moves
			// the player and eats cookies and pills, ghostControl moves the ghosts and tests
			// contact against the transforms placed here, and drawScoreboard shows the score and
			// lives they changed.
			drawSprites();
			playerControl();
			ghostControl();
			drawScoreboard();
		}
	}
}
