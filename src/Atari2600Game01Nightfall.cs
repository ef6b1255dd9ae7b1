/*
 * Runs the Nightfall mini-game shown on the console's TV. It waits on a title screen (mode 0)
 * until a cursor button or left mouse click arrives while the player stands within 2 units of the
 * console. It then enters a 15-second phase (mode 2) that locks inventory and pause, enables two
 * post effects, disables the console and cartridge colliders and shows tresorSchluessel. The phase
 * ends on timeout, when tresorSchluessel is null or the room is not 1 or 2, and it undoes those
 * changes. OnEnable resets to the title when the console activates this object, and OnDisable
 * undoes the phase if it is switched off mid-phase.
 */
using UnityEngine;

public class Atari2600Game01Nightfall : MonoBehaviour {

    public GameObject tresorSchluessel;

    /// <summary>
    /// 0 is the title screen and 2 is the running phase; Update and OnDisable branch on these
    /// values.
    /// </summary>
    public int mode = 0;

    private GameObject titleScreen;
    private GameObject gameOver;
    private GameObject[] lifeObjects;

    private GameObject bgImage;

    private MIVEZOAudioSource gameMusic;

    /// <summary>
    /// Seconds spent on the title screen, held at 0.5 once reached so input is accepted only after
    /// that delay.
    /// </summary>
    private float initDelay;
    private float playerDelay;

    public GameObject atari2600;

    /// <summary>
    /// Seconds left in the running phase, set to 15 when it starts.
    /// </summary>
    private float effectTime;

    void Awake()
    {
        titleScreen = transform.Find("titleScreen").gameObject;
        gameOver = transform.Find("gameOver").gameObject;
        lifeObjects = new GameObject[3];
        lifeObjects[0] = transform.Find("life1").gameObject;
        lifeObjects[1] = transform.Find("life2").gameObject;
        lifeObjects[2] = transform.Find("life3").gameObject;
        bgImage = transform.Find("bgImage").gameObject;
        gameMusic = transform.Find("gameMusic").GetComponent<MIVEZOAudioSource>();
    }
	
    /// <summary>
    /// The console activates this object on each power-on, so every power-on restarts at the title
    /// screen with music playing.
    /// </summary>
    void OnEnable()
    {
        mode = 0;
        initDelay = 0.0f;
        titleScreen.SetActive(true);
        gameOver.SetActive(false);
        lifeObjects[0].SetActive(false);
        lifeObjects[1].SetActive(false);
        lifeObjects[2].SetActive(false);
        bgImage.SetActive(false);
        gameMusic.playNow = true;
    }

    void OnDisable()
    {
        // If the console is switched off mid-phase, Update no longer runs, so this undoes the
        // phase's global changes and releases the console.
        gameMusic.stopNow = true;

        // switched off while the game runs (power gone, cartridge killed): the console is given back
        if (mode == 2)
        {
            mode = 0;
            GameGlobals.atariGameIsPlaying = false;
            GameGlobals.postFxRealVHS.enabled = false;
            GameGlobals.postFxTVArcade.enabled = false;

            GameGlobals.atari2600.GetComponent<BoxCollider>().enabled = true;
            GameGlobals.atari2600.GetComponent<Atari2600>().cardridgePos.GetComponentInChildren<BoxCollider>().enabled = true;

            GameGlobals.atariNightfallRunning = false;

            if(tresorSchluessel != null)
            {
                tresorSchluessel.SetActive(false);
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
        if (GameGlobals.mainGameState == GameGlobals.MainGameState.PAUSE) return;

        if (mode == 0)
        {
            initDelay += Time.deltaTime;
            if (initDelay >= 0.5f)
            {
                initDelay = 0.5f;
                if (Rewired.ReInput.players.GetPlayer(0).GetButtonDown("CursorDown") || Rewired.ReInput.players.GetPlayer(0).GetButtonDown("CursorUp") ||
                    Rewired.ReInput.players.GetPlayer(0).GetButtonDown("CursorLeft") || Rewired.ReInput.players.GetPlayer(0).GetButtonDown("CursorRight") ||
                    Input.GetMouseButtonDown(0))
                {
                    // A squared distance under 4 means a distance under 2 units without a square
                    // root; at 1.5 units, 2.25 passes.
                    if ((GameGlobals.player.transform.position - atari2600.transform.position).sqrMagnitude < 4.0f)
                    {
                        GameGlobals.atariGameIsPlaying = true;
                        mode = 2;
                        gameMusic.stopNow = true;
                        GameGlobals.postFxRealVHS.enabled = true;
                        GameGlobals.postFxTVArcade.enabled = true;
                        GameGlobals.inventoryDisabled = true;
                        GameGlobals.disablePause = true;

                        // Both colliders stay off for the whole phase; GetComponentInChildren
                        // needs the seated cartridge copy to carry a BoxCollider.
                        GameGlobals.atari2600.GetComponent<BoxCollider>().enabled = false;
                        GameGlobals.atari2600.GetComponent<Atari2600>().cardridgePos.GetComponentInChildren<BoxCollider>().enabled = false;
                        GameGlobals.atariNightfallRunning = true;

                        effectTime = 15.0f;

                        if(tresorSchluessel != null)
                        {
                            tresorSchluessel.SetActive(true);
                        }
                    }
                }
            }
        }
        else if (mode == 2)
        {
            effectTime -= Time.deltaTime;

            // Any one condition ends the phase: the 15 seconds ran out, tresorSchluessel is null,
            // or the current room id is neither 1 nor 2.
            if (effectTime < 0.0f || tresorSchluessel == null || (GameGlobals.roomInfo.roomID != 1 && GameGlobals.roomInfo.roomID != 2))
            {
                mode = 0;
                // Returns to the title screen with music and clears the player, pause and
                // inventory locks and the playing flag, so the console can be switched off again.
                gameMusic.playNow = true;
                titleScreen.SetActive(true);
                bgImage.SetActive(false);
                GameGlobals.playerDisabled = false;
                GameGlobals.disablePause = false;
                GameGlobals.inventoryDisabled = false;
                GameGlobals.atariGameIsPlaying = false;
                GameGlobals.postFxRealVHS.enabled = false;
                GameGlobals.postFxTVArcade.enabled = false;

                GameGlobals.atari2600.GetComponent<BoxCollider>().enabled = true;
                GameGlobals.atari2600.GetComponent<Atari2600>().cardridgePos.GetComponentInChildren<BoxCollider>().enabled = true;

                GameGlobals.atariNightfallRunning = false;

                if(tresorSchluessel != null)
                {
                    tresorSchluessel.SetActive(false);
                }
                
            }
        }
    }


}
