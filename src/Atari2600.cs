/*
 * Runs a console that shows one of three game objects on a TV while there is power and a cartridge
 * is seated. Awake caches the scene objects, hides every game and sets the TV to its off material.
 * Start restores the cartridge and on/off state kept in GameGlobals. Update then runs a two-state
 * machine: mode 0 (off) inserts a cartridge from the selected inventory item or switches on, and
 * mode 1 (on) switches off on interact, cartridge removal, power loss or the kill flag. Each
 * unpaused frame writes both values back to GameGlobals, and GameGlobals.atariGameIsPlaying blocks
 * switching off.
 */
using UnityEngine;

public class Atari2600 : MonoBehaviour {

    /// <summary>
    /// The int values are written to GameGlobals.atari2600Cardridge at the end of Update and cast
    /// back in Start, so changing the numbers changes how a stored value is read back.
    /// </summary>
    public enum Cardridge : int { NONE=0, NIGHTFALL=1, FRAGMAN=2, PHEENYX=3 };

    public Cardridge insertedCardridge;

    /// <summary>
    /// While mode is 1, true makes the next Update destroy the seated Nightfall cartridge copy,
    /// clear the cartridge and switch off; Update resets it to false there.
    /// </summary>
    public bool externalCardridgeKill;

    /// <summary>
    /// 0 means the console is off and 1 means a game object is active on the TV.
    /// </summary>
    public int mode;

    private GameObject atariGames;
    private GameObject game01Nightfall;
    private GameObject game02Fragman;
    private GameObject game03Pheenyx;

    private HighlightableObject highlightAtari2600;

    public GameObject tv;
    public Material materialTVOff;
    public Material materialTVOn;

    public GameObject itemCardridge01Nightfall;
    public GameObject itemCardridge02Fragman;
    public GameObject itemCardridge03Pheenyx;

    private Renderer tvRenderer;
    /// <summary>
    /// Renderer.materials hands out a copy of the array, so slot 0 is changed here and the whole
    /// array is assigned back each time the TV switches.
    /// </summary>
    private Material[] tvMats;

    /// <summary>
    /// Overwritten in Awake by the child named cardridgePos; its child count is how the rest of the
    /// code tells whether a cartridge is physically present.
    /// </summary>
    public Transform cardridgePos;

    void Awake()
    {
        mode = 0;
        // Registered globally so the game scripts can reach this console and its cartridge slot
        // through GameGlobals.atari2600.
        GameGlobals.atari2600 = gameObject;
        // Needs a scene object named AtariGames with the three named children; if any is missing,
        // the chained lookups throw a NullReferenceException.
        atariGames = GameObject.Find("AtariGames");
        game01Nightfall = atariGames.transform.Find("Game01Nightfall").gameObject;
        game02Fragman = atariGames.transform.Find("Game02Fragman").gameObject;
        game03Pheenyx = atariGames.transform.Find("Game03Pheenyx").gameObject;
        // All games start hidden so at most the one matching the cartridge is activated later.
        game01Nightfall.SetActive(false);
        game02Fragman.SetActive(false);
        game03Pheenyx.SetActive(false);
        highlightAtari2600 = GetComponent<HighlightableObject>();

        tvRenderer = tv.GetComponent<Renderer>();
        tvMats = tvRenderer.materials;
        tvMats[0] = materialTVOff;
        tvRenderer.materials = tvMats;

        cardridgePos = transform.Find("cardridgePos");

        externalCardridgeKill = false;

    }

    void Start()
    {
        // Restores the cartridge kept in GameGlobals, so a cartridge stays seated across a reload
        // even when the console comes back off.
        insertedCardridge = (Cardridge)GameGlobals.atari2600Cardridge;
        // The console is powered back on only if it was on and power is available; every branch
        // plays the on sound, shows its game, lights the TV and sets mode 1.
        if (GameGlobals.atari2600Active && GameGlobals.electricalLightEnabled)
        {
            if(insertedCardridge != Cardridge.NONE)
            {
                if (insertedCardridge == Cardridge.NIGHTFALL)
                {
                    MasterAudio.sound2DPlay("atariOn", 1.0f, 0.01f);
                    game01Nightfall.SetActive(true);
                    tvMats[0] = materialTVOn;
                    tvRenderer.materials = tvMats;
                    mode = 1;
                }
                else if (insertedCardridge == Cardridge.FRAGMAN)
                {
                    MasterAudio.sound2DPlay("atariOn", 1.0f, 0.01f);
                    game02Fragman.SetActive(true);
                    tvMats[0] = materialTVOn;
                    tvRenderer.materials = tvMats;
                    mode = 1;
                }
                else if (insertedCardridge == Cardridge.PHEENYX)
                {
                    MasterAudio.sound2DPlay("atariOn", 1.0f, 0.01f);
                    game03Pheenyx.SetActive(true);
                    tvMats[0] = materialTVOn;
                    tvRenderer.materials = tvMats;
                    mode = 1;
                }
            }
            else
            {
                GameGlobals.atari2600Active = false;
            }
        }
        // Cleared whatever happened above; the end of Update rewrites it from mode each unpaused
        // frame, so it becomes true again only if a branch set mode 1.
        GameGlobals.atari2600Active = false;

    }

    // Update is called once per frame
    void Update () {

        // While paused nothing runs, including the write-back of the GameGlobals state at the end.
        if (GameGlobals.mainGameState == GameGlobals.MainGameState.PAUSE) return;

        if (mode == 0)
        {
            // A cartridge taken out of the slot leaves no child, so the state drops to NONE and
            // interact cannot start a game without one.
            if (cardridgePos.childCount == 0)
                insertedCardridge = Cardridge.NONE;

            if (highlightAtari2600.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
            {
                // A seated cartridge takes priority: interact tries to power on instead of
                // inserting, and without power nothing happens because the chain ends here.
                if (insertedCardridge == Cardridge.NIGHTFALL)
                {
                    if (GameGlobals.electricalLightEnabled)
                    {
                        MasterAudio.sound2DPlay("atariOn", 1.0f, 0.01f);
                        game01Nightfall.SetActive(true);

                        // Interrupts any current quest text and shows the ID_INFO_02 hint for 5
                        // seconds.
                        GameGlobals.hudDisplay.stopQuestTextNow = true;
                        GameGlobals.hudDisplay.showQuestText = true;
                        GameGlobals.hudDisplay.questTextTime = 5.0f;
                        GameGlobals.hudDisplay.questText = Localization.Get("ID_INFO_02");

                        tvMats[0] = materialTVOn;
                        tvRenderer.materials = tvMats;
                        mode = 1;
                    }
                }
                else if (insertedCardridge == Cardridge.FRAGMAN)
                {
                    if (GameGlobals.electricalLightEnabled)
                    {
                        MasterAudio.sound2DPlay("atariOn", 1.0f, 0.01f);
                        game02Fragman.SetActive(true);

                        GameGlobals.hudDisplay.stopQuestTextNow = true;
                        GameGlobals.hudDisplay.showQuestText = true;
                        GameGlobals.hudDisplay.questTextTime = 5.0f;
                        GameGlobals.hudDisplay.questText = Localization.Get("ID_INFO_02");

                        tvMats[0] = materialTVOn;
                        tvRenderer.materials = tvMats;
                        mode = 1;
                    }
                }
                else if (insertedCardridge == Cardridge.PHEENYX)
                {
                    if (GameGlobals.electricalLightEnabled)
                    {
                        MasterAudio.sound2DPlay("atariOn", 1.0f, 0.01f);
                        game03Pheenyx.SetActive(true);

                        GameGlobals.hudDisplay.stopQuestTextNow = true;
                        GameGlobals.hudDisplay.showQuestText = true;
                        GameGlobals.hudDisplay.questTextTime = 5.0f;
                        GameGlobals.hudDisplay.questText = Localization.Get("ID_INFO_02");

                        tvMats[0] = materialTVOn;
                        tvRenderer.materials = tvMats;
                        mode = 1;
                    }
                }
                else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.AtariGame01Nightfall)
                {
                    GameGlobals.inventoryController.releaseInventoryItem(
                        InventoryController.InventoryIcon.AtariGame01Nightfall, itemCardridge01Nightfall.GetComponent<ItemID>().itemID
                        );

                    insertedCardridge = Cardridge.NIGHTFALL;

                    GameObject cardridgeObj = Instantiate<GameObject>(itemCardridge01Nightfall);
                    cardridgeObj.transform.parent = cardridgePos;
                    cardridgeObj.transform.localEulerAngles = Vector3.zero;
                    cardridgeObj.transform.localPosition = Vector3.zero;
                    cardridgeObj.transform.localScale = Vector3.one;

                    MasterAudio.sound2DPlay("insertCardridge", 1.0f, 0.01f);

                }
                else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.AtariGame02Fragman)
                {
                    GameGlobals.inventoryController.releaseInventoryItem(
                        InventoryController.InventoryIcon.AtariGame02Fragman, itemCardridge02Fragman.GetComponent<ItemID>().itemID
                        );

                    insertedCardridge = Cardridge.FRAGMAN;

                    GameObject cardridgeObj = Instantiate<GameObject>(itemCardridge02Fragman);
                    cardridgeObj.transform.parent = cardridgePos;
                    cardridgeObj.transform.localEulerAngles = Vector3.zero;
                    cardridgeObj.transform.localPosition = Vector3.zero;
                    cardridgeObj.transform.localScale = Vector3.one;

                    MasterAudio.sound2DPlay("insertCardridge", 1.0f, 0.01f);
                }
                else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.AtariGame03Pheenyx)
                {
                    GameGlobals.inventoryController.releaseInventoryItem(
                        InventoryController.InventoryIcon.AtariGame03Pheenyx, itemCardridge03Pheenyx.GetComponent<ItemID>().itemID
                        );

                    insertedCardridge = Cardridge.PHEENYX;

                    GameObject cardridgeObj = Instantiate<GameObject>(itemCardridge03Pheenyx);
                    cardridgeObj.transform.parent = cardridgePos;
                    cardridgeObj.transform.localEulerAngles = Vector3.zero;
                    cardridgeObj.transform.localPosition = Vector3.zero;
                    cardridgeObj.transform.localScale = Vector3.one;

                    MasterAudio.sound2DPlay("insertCardridge", 1.0f, 0.01f);
                }
                else if (GameGlobals.inventoryController.selectedInventoryIcon != InventoryController.InventoryIcon.NONE)
                {
                    GameGlobals.hudDisplay.showQuestText = true;
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_04");
                    GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_04, 1.0f);
                    GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
                }
                else if (GameGlobals.inventoryController.selectedInventoryIcon == InventoryController.InventoryIcon.NONE)
                {
                    GameGlobals.hudDisplay.showQuestText = true;
                    GameGlobals.hudDisplay.questText = Localization.Get("ID_WIFE_04");
                    GameGlobals.hudDisplay.questTextSample = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_04, 1.0f);
                    GameGlobals.hudDisplay.questTextSampleBasedFadeOut = true;
                }
            }
        }
        else if(mode == 1)
        {
            // Losing power or the kill flag switches off at once, even while a game is being
            // played.
            if (!GameGlobals.electricalLightEnabled || externalCardridgeKill)
            {
                if(externalCardridgeKill)
                {
                    externalCardridgeKill = false;
                    // Unity names instantiated copies with a (Clone) suffix, so this finds the
                    // child created from the Nightfall cartridge prefab.
                    Destroy(cardridgePos.transform.Find("item_00_atari_cardridge_01_nightfall(Clone)").gameObject);
                    insertedCardridge = Cardridge.NONE;
                }

                if (cardridgePos.childCount == 0)
                    insertedCardridge = Cardridge.NONE;

                // Gives back player control, pause and inventory, which a running game may have
                // disabled.
                GameGlobals.playerDisabled = false;
                GameGlobals.disablePause = false;
                GameGlobals.inventoryDisabled = false;

                MasterAudio.sound2DPlay("atariOff", 1.0f, 0.01f);
                game01Nightfall.SetActive(false);
                game02Fragman.SetActive(false);
                game03Pheenyx.SetActive(false);
                tvMats[0] = materialTVOff;
                tvRenderer.materials = tvMats;
                mode = 0;

                // Written here because the return below skips the write-back at the end of Update.
                GameGlobals.atari2600Cardridge = (int) insertedCardridge;
                GameGlobals.atari2600Active = (mode == 1);

                return;
            }

            // While a game is being played, neither interact nor removing the cartridge switches
            // the console off.
            if(!GameGlobals.atariGameIsPlaying)
            {
                // Also switches off once the slot is empty; unlike the power-loss path, this one
                // does not restore the player, pause and inventory flags.
                if ((highlightAtari2600.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact")) || cardridgePos.childCount == 0)
                {
                    if (cardridgePos.childCount == 0)
                        insertedCardridge = Cardridge.NONE;

                    MasterAudio.sound2DPlay("atariOff", 1.0f, 0.01f);
                    game01Nightfall.SetActive(false);
                    game02Fragman.SetActive(false);
                    game03Pheenyx.SetActive(false);
                    tvMats[0] = materialTVOff;
                    tvRenderer.materials = tvMats;
                    mode = 0;
                }
            }
        }

        // Mirrors the state into GameGlobals every unpaused frame so Start can restore it.
        GameGlobals.atari2600Cardridge = (int)insertedCardridge;
        GameGlobals.atari2600Active = (mode == 1);
        
    }
}
