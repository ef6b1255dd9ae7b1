/*
 * Drives a sink with two handles that the player turns by pressing Interact while a handle's
 * highlight is active. Start picks child objects by sink type, because each type names and nests
 * its handle, particle and collider children differently. Each frame Update runs hebel1 and
 * hebel2, small four-step state machines that animate a handle open or shut. It then turns the
 * water particles and the looping sound on or off from the two open flags. A separate timer plays
 * a single drip sound at random intervals while doDripping is set.
 */
using UnityEngine;

public class ObjectWasserhahn : MonoBehaviour
{
    /// <summary>
    /// Read only by the drip timer in Update; every handle state change in this class sets it to
    /// false, and nothing in this class sets it to true.
    /// </summary>
    public bool doDripping;
    public WaschbeckenType waschbeckenType;
    private GameObject particlesHahn1;
    private GameObject particlesHahn2;
    private Transform wasserhahn1;
    private Transform wasserhahn2;
    private HighlightableObject highlightHahn1;
    private HighlightableObject highlightHahn2;
    private BoxCollider colliderHahn1;
    private BoxCollider colliderHahn2;
    private MIVEZOAudioSource soundWasserhahn;
    private float angleHahn1;
    private float angleHahn2;
    /// <summary>
    /// Handle step: 0 closed and waiting for input, 1 opening, 2 open and waiting, 3 closing; only
    /// hebel1 and hebel2 advance it.
    /// </summary>
    public int modeHebel1;
    public int modeHebel2;
    private int roomID;
    /// <summary>
    /// True only once a handle has fully reached 90 degrees, and cleared only when it is back at 0,
    /// so water stays on during the whole closing turn but not during opening.
    /// </summary>
    private bool hahn1Offen;
    private bool hahn2Offen;
    /// <summary>
    /// Counts down while dripping; its default of 0 makes the first drip sound play on the first
    /// frame that doDripping is true.
    /// </summary>
    private float drippingDelay;


    void Start()
    {
        // Only this type has a second particle object; Update reads particlesHahn2 only for this
        // type, so other types leave it unassigned.
        if(this.waschbeckenType == WaschbeckenType.BAD_UNTEN_GARAGE)
        {
            this.particlesHahn1 = base.transform.Find("particlesWasserhahn1").gameObject;
            this.particlesHahn2 = base.transform.Find("particlesWasserhahn2").gameObject;
            this.particlesHahn1.SetActive(false);
            this.particlesHahn2.SetActive(false);
            this.wasserhahn1 = base.transform.Find("wasserhahn_01");
            this.wasserhahn2 = base.transform.Find("wasserhahn_02");
            this.highlightHahn1 = this.wasserhahn1.GetComponent<HighlightableObject>();
            this.highlightHahn2 = this.wasserhahn2.GetComponent<HighlightableObject>();
            this.colliderHahn1 = this.wasserhahn1.GetComponent<BoxCollider>();
            this.colliderHahn2 = this.wasserhahn2.GetComponent<BoxCollider>();
        }
        else if(this.waschbeckenType == WaschbeckenType.KUECHE)
        {
            this.particlesHahn1 = base.transform.Find("hahn_main/particlesWasserhahn").gameObject;
            this.particlesHahn1.SetActive(false);
            this.wasserhahn1 = base.transform.Find("hebel1");
            this.wasserhahn2 = base.transform.Find("hebel2");
            this.highlightHahn1 = this.wasserhahn1.GetComponent<HighlightableObject>();
            this.highlightHahn2 = this.wasserhahn2.GetComponent<HighlightableObject>();
            this.colliderHahn1 = this.wasserhahn1.GetComponent<BoxCollider>();
            this.colliderHahn2 = this.wasserhahn2.GetComponent<BoxCollider>();
        }
        else
        {
            // Reached only by BAD_OBEN, the one enum value not handled above; like KUECHE it uses
            // one particle object for both handles.
            this.particlesHahn1 = base.transform.Find("particlesWasserhahn").gameObject;
            this.particlesHahn1.SetActive(false);
            this.wasserhahn1 = base.transform.Find("wasserhahn_01");
            this.wasserhahn2 = base.transform.Find("wasserhahn_02");
            this.highlightHahn1 = this.wasserhahn1.GetComponent<HighlightableObject>();
            this.highlightHahn2 = this.wasserhahn2.GetComponent<HighlightableObject>();
            this.colliderHahn1 = this.wasserhahn1.GetComponent<BoxCollider>();
            this.colliderHahn2 = this.wasserhahn2.GetComponent<BoxCollider>();
        }
        this.soundWasserhahn = base.GetComponent<MIVEZOAudioSource>();
        // Requests a stop at start so the sound matches the closed handles.
        this.soundWasserhahn.stopNow = true;
        this.angleHahn1 = 0f;
        this.angleHahn2 = 0f;
        this.modeHebel1 = 0;
        this.modeHebel2 = 0;
        this.hahn1Offen = false;
        this.hahn2Offen = false;
        // All drip and handle sounds are played in the same room as this audio source.
        this.roomID = this.soundWasserhahn.roomID;
        this.doDripping = false;
    }

    private void hebel1()
    {
        if(this.modeHebel1 == 0)
        {
            // A press only counts while the handle's highlight state is on; player 0 is the only
            // player polled.
            if(this.highlightHahn1.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
            {
                MasterAudio.soundInRoomPlayAtPosition("wasserhahnAuf", base.transform.position, 1f, 0.01f, this.roomID);
                // The collider stays off while the handle turns and is switched back on once it
                // stops, in step 2 or step 0.
                this.colliderHahn1.enabled = false;
                this.angleHahn1 = 0f;
                this.modeHebel1 = 1;
            }
        }
        else if(this.modeHebel1 == 1)
        {
            // Turns at 90 degrees per second, so a full open takes about one second; at 60 frames
            // per second each frame adds about 1.5 degrees, and the clamp below stops any
            // overshoot past 90.
            this.angleHahn1 += Time.deltaTime * 90f;
            if(this.angleHahn1 >= 90f)
            {
                this.hahn1Offen = true;
                this.angleHahn1 = 90f;
                this.colliderHahn1.enabled = true;
                this.modeHebel1 = 2;
                this.doDripping = false;
            }
            // For this type the first handle turns the other way around Y; the kitchen and
            // BAD_OBEN handles use the positive angle.
            if(this.waschbeckenType == WaschbeckenType.BAD_UNTEN_GARAGE)
            {
                this.wasserhahn1.localEulerAngles = new Vector3(0f, -this.angleHahn1, 0f);
            }
            else
            {
                this.wasserhahn1.localEulerAngles = new Vector3(0f, this.angleHahn1, 0f);
            }
        }
        else if(this.modeHebel1 == 2)
        {
            if(this.highlightHahn1.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
            {
                MasterAudio.soundInRoomPlayAtPosition("wasserhahnZu", base.transform.position, 1f, 0.01f, this.roomID);
                this.colliderHahn1.enabled = false;
                this.modeHebel1 = 3;
                this.doDripping = false;
            }
        }
        else if(this.modeHebel1 == 3)
        {
            // Mirrors step 1, counting back to 0 at the same rate; hahn1Offen stays true until the
            // angle reaches 0.
            this.angleHahn1 -= Time.deltaTime * 90f;
            if(this.angleHahn1 <= 0f)
            {
                this.angleHahn1 = 0f;
                this.hahn1Offen = false;
                this.colliderHahn1.enabled = true;
                this.modeHebel1 = 0;
                this.doDripping = false;
            }
            if(this.waschbeckenType == WaschbeckenType.BAD_UNTEN_GARAGE)
            {
                this.wasserhahn1.localEulerAngles = new Vector3(0f, -this.angleHahn1, 0f);
            }
            else
            {
                this.wasserhahn1.localEulerAngles = new Vector3(0f, this.angleHahn1, 0f);
            }
        }
    }


    /// <summary>
    /// Same four steps as hebel1 for the second handle, except that its Y rotation is always
    /// negated whatever the sink type.
    /// </summary>
    private void hebel2()
    {
        if(this.modeHebel2 == 0)
        {
            if(this.highlightHahn2.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
            {
                MasterAudio.soundInRoomPlayAtPosition("wasserhahnAuf", base.transform.position, 1f, 0.01f, this.roomID);
                this.colliderHahn2.enabled = false;
                this.angleHahn2 = 0f;
                this.modeHebel2 = 1;
            }
        }
        else if(this.modeHebel2 == 1)
        {
            this.angleHahn2 += Time.deltaTime * 90f;
            if(this.angleHahn2 >= 90f)
            {
                this.angleHahn2 = 90f;
                this.hahn2Offen = true;
                this.colliderHahn2.enabled = true;
                this.modeHebel2 = 2;
                this.doDripping = false;
            }
            this.wasserhahn2.localEulerAngles = new Vector3(0f, -this.angleHahn2, 0f);
        }
        else if(this.modeHebel2 == 2)
        {
            if(this.highlightHahn2.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
            {
                MasterAudio.soundInRoomPlayAtPosition("wasserhahnZu", base.transform.position, 1f, 0.01f, this.roomID);
                this.colliderHahn2.enabled = false;
                this.modeHebel2 = 3;
                this.doDripping = false;
            }
        }
        else if(this.modeHebel2 == 3)
        {
            this.angleHahn2 -= Time.deltaTime * 90f;
            if(this.angleHahn2 <= 0f)
            {
                this.angleHahn2 = 0f;
                this.hahn2Offen = false;
                this.colliderHahn2.enabled = true;
                this.modeHebel2 = 0;
                this.doDripping = false;
            }
            this.wasserhahn2.localEulerAngles = new Vector3(0f, -this.angleHahn2, 0f);
        }
    }


    /// <summary>
    /// Handles are stepped before the water effects, so a handle that finishes this frame changes
    /// particles and sound in the same frame.
    /// </summary>
    void Update()
    {
        hebel1();
        hebel2();

        // These types have one particle object for both handles, and it switches together with the
        // sound; the activeInHierarchy check makes playNow and stopNow fire only on the frame the
        // state changes.
        if(this.waschbeckenType == WaschbeckenType.KUECHE || this.waschbeckenType == WaschbeckenType.BAD_OBEN)
        {
            if(this.hahn1Offen || this.hahn2Offen)
            {
                if(!this.particlesHahn1.activeInHierarchy)
                {
                    this.particlesHahn1.SetActive(true);
                    this.soundWasserhahn.playNow = true;
                }
            }
            else if(this.particlesHahn1.activeInHierarchy)
            {
                this.particlesHahn1.SetActive(false);
                this.soundWasserhahn.stopNow = true;
            }
        }
        else
        {
            // Here the sound follows either handle through isPlaying, while each handle drives its
            // own particle object.
            if(this.hahn1Offen || this.hahn2Offen)
            {
                if(!this.soundWasserhahn.isPlaying)
                {
                    this.soundWasserhahn.playNow = true;
                }
            }
            else if(this.soundWasserhahn.isPlaying)
            {
                this.soundWasserhahn.stopNow = true;
            }
            if(this.hahn1Offen)
            {
                if(!this.particlesHahn1.activeInHierarchy)
                {
                    this.particlesHahn1.SetActive(true);
                }
            }
            else if(this.particlesHahn1.activeInHierarchy)
            {
                this.particlesHahn1.SetActive(false);
            }
            if(this.hahn2Offen)
            {
                if(!this.particlesHahn2.activeInHierarchy)
                {
                    this.particlesHahn2.SetActive(true);
                }
            }
            else if(this.particlesHahn2.activeInHierarchy)
            {
                this.particlesHahn2.SetActive(false);
            }
        }
        if(this.doDripping)
        {
            this.drippingDelay -= Time.deltaTime;
            if(this.drippingDelay <= 0f)
            {
                MasterAudio.soundInRoomPlayAtPosition("wasserhahnTropft", base.transform.position, 1f, 0.01f, this.roomID);
                // The next drip comes after a random 1.5 to 3 seconds.
                this.drippingDelay = UnityEngine.Random.Range(1.5f, 3f);
            }
        }
    }

    public enum WaschbeckenType
    {
        KUECHE,
        BAD_OBEN,
        BAD_UNTEN_GARAGE
    }
}
