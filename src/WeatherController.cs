using UnityEngine;

public class WeatherController : MonoBehaviour
{
    public bool startThunderstorm;      // true (im Inspector) --> Stattet das Gewitter
    public bool stopThunderstorm;       // true (im Inspector) --> Stoppt das Gewitter
    public bool startRain;              // true (im Inspector) --> Startet den Regen
    public bool stopRain;               // true (im Inspector) --> Stoppt den Regen
    public bool startRainDirectAtMax;   // true (im Inspector) --> Startet den Regen bei Full Intensität (zB. Bei Achtbahn Ausbruch gesetzt zum nicht übergang übergang in Gewitter)
    public bool startThunderstormDirectAtMax;   // true (im Inspector) --> Startet das Gewitter bei Full Intensätivität
    public ObjectDoor badezimmerTuere;
    public ObjectDoor garagenTuere;

    public enum ThunderstormType {
        FAR,
        MED,
        NEAR
    }
    public ThunderstormType thunderstormIntensity;     // Bei Nah gibt es mehr Lightning Effekte (Objekte, aktuell nur erstellt für den Flur in der ersten Zelle)

    private GameObject rain;                            // Das Objekt
    private ParticleSystem rainParticles;               // auch das Objekt

    private RainSlideTexGen windowRainEffect;            // Das Regen Effekt Script, dass Wasser am Fenster Tropfen und Wasser am Fenster herabfliessen lässt
    private float rainVolume;                           // Aktuelle Lautstärke
    private float thunderstormVolume;                   // Aktuelle Lautstärke
    private float ambientColorR;                        // Die normale Ambientlight Farbe - R
    private float ambientColorG;                        // Die normale Ambientlight Farbe - G
    private float ambientColorB;                        // Die normale Ambientlight Farbe - B
    [HideInInspector]
    public float lightningIntensity;                    // Value für Blitzintensität
    public enum Mode {                                  // Die Modi eines Wetterzustandes. Normal kein Wetter. Start, Main und Stop für Wetter. Wait für nächsten Wetterzustand (Auf besonderen Wunsch eingeführt)
        WAIT,
        START,
        MAIN,
        STOP
    }
    public Mode thunderstormMode;                       // Modus
    public Mode rainMode;                               // Modus

    private float thunderDelay;                         // Der Delay von Lightning bzw wenn das auftauchen wieder beginnt
    public float globalWindIntensity = 0.1f;            // Aktuelle Windintensität

    private MIVEZOAudioSource[] soundSoftWind;             // Soft Wind Sounds, spielt am laufenden Band bei Tageszeit Regen/Gewitter und erhöht die Intensität des Soft Winds (Vorletztes Kapitel !Ausbruch!)
    private float softWindVolume;                       // und zwar wirklich nur der Volume Maximalwert des Soft Winds - wird dann bezogen auf dessen Basislautstärke der jeweiligen Objekte
                                                        // Die Steuerung des Soft Winds deckt nicht die Intensität der Vehicle Winds ab, ist eher auf die Weitläufigkeit des Waldes bezogen und damit auf heftigere Winde 
                                                        // als in den Vehicles die nahe am Boden erzeugt werden. Hier sollen Gewitter und Regen eher den Soft Wind verstärken.
    public float weatherFXMasterVolume = 1.0f;          // Globale Lautstärke.

    public float maxVolumeRain = 1.0f;                  // Maximale Regen Intensität
    public float maxVolumeThunderstorm = 1.0f;          // Maximale Gewitter Intensität
    public float volumeMinThunderFar = 0.5f;            // Maximale min Intensität des equalizer Sounds für fernes Gewitter
    public float volumeMaxThunderFar = 1.0f;            // Maximale max Intensität des equalizer Sounds für fernes Gewitter
    public float volumeMinThunderNear = 0.5f;           // Naher Gewitter
    public float volumeMaxThunderNear = 1.0f;           // Naher Gewitter
    public float lightningNearDelayMin = 5f;
    public float lightningNearDelayMax = 10f;
    public float lightningMedDelayMin = 15f;
    public float lightningMedDelayMax = 50f;
    public float softwindMaxValue = 0.33f;              // Soft Wind Volume während Gewitter (wird bei Gewitter Start auf 0 gesetzt und bei Stop wieder auf diesen Wert gesetzt)

    private MIVEZOAudioSource[] soundRain;                 // Regen Sound
    private float[] singleRainSoundVolume;              // Basislautstärke wird hier gespeichert aber oben genutzt wg bundling. Lautstärke quasi doppelt gemoppelt
    private MIVEZOAudioSource[] soundThunderstormNear;     // Gewitter Sound
    private float[] singleThunderstormNearSoundVolume;  // Basislautstärke wird hier gespeichert aber oben genutzt wg bundling. Lautstärke quasi doppelt gemoppelt
    private MIVEZOAudioSource[] soundThunderstormMed;      // Gewitter Sound
    private float[] singleThunderstormMedSoundVolume;   // Basislautstärke wird hier gespeichert aber oben genutzt wg bundling. Lautstärke quasi doppelt gemoppelt
    private MIVEZOAudioSource[] soundThunderstormFar;      // Gewitter Sound
    private float[] singleThunderstormFarSoundVolume;   // Basislautstärke wird hier gespeichert aber oben genutzt wg bundling. Lautstärke quasi doppelt gemoppelt

    private GameObject[] lightning;                     // Blitz Objekte

    private WindZoneController windZoneController;      // Steuert die Intensität der Bäume
    private float windMaxValue;                         // Speichert die maximale Windintensität





    void Awake()
    {
        // Search for Sounds
        Transform trans;
        int a;

        trans = transform.Find("rainSounds");
        soundRain = new MIVEZOAudioSource[trans.childCount];
        singleRainSoundVolume = new float[trans.childCount];

        trans = transform.Find("thunderstormSoundNear");
        soundThunderstormNear = new MIVEZOAudioSource[trans.childCount];
        singleThunderstormNearSoundVolume = new float[trans.childCount];

        trans = transform.Find("thunderstormSoundMed");
        soundThunderstormMed = new MIVEZOAudioSource[trans.childCount];
        singleThunderstormMedSoundVolume = new float[trans.childCount];

        trans = transform.Find("thunderstormSoundFar");
        soundThunderstormFar = new MIVEZOAudioSource[trans.childCount];
        singleThunderstormFarSoundVolume = new float[trans.childCount];

        trans = transform.Find("softWind");
        soundSoftWind = new MIVEZOAudioSource[trans.childCount];
        softWindVolume = softwindMaxValue;

        a = 0;
        foreach (Transform child in transform.Find("rainSounds")) {
            soundRain[a] = child.GetComponent<MIVEZOAudioSource>();
            singleRainSoundVolume[a] = soundRain[a].sfxVolume;
            soundRain[a].stopNow = false;
            a++;
        }

        a = 0;
        foreach (Transform child in transform.Find("thunderstormSoundNear")) {
            soundThunderstormNear[a] = child.GetComponent<MIVEZOAudioSource>();
            singleThunderstormNearSoundVolume[a] = soundThunderstormNear[a].sfxVolume;
            soundThunderstormNear[a].stopNow = false;
            a++;
        }

        a = 0;
        foreach (Transform child in transform.Find("thunderstormSoundMed")) {
            soundThunderstormMed[a] = child.GetComponent<MIVEZOAudioSource>();
            singleThunderstormMedSoundVolume[a] = soundThunderstormMed[a].sfxVolume;
            soundThunderstormMed[a].stopNow = false;
            a++;
        }

        a = 0;
        foreach (Transform child in transform.Find("thunderstormSoundFar")) {
            soundThunderstormFar[a] = child.GetComponent<MIVEZOAudioSource>();
            singleThunderstormFarSoundVolume[a] = soundThunderstormFar[a].sfxVolume;
            soundThunderstormFar[a].stopNow = false;
            a++;
        }

        a = 0;
        foreach (Transform child in transform.Find("softWind")) {
            soundSoftWind[a] = child.GetComponent<MIVEZOAudioSource>();
            soundSoftWind[a].sfxVolume = softWindVolume;
            a++;
        }

        // Find Lightnings / search by name
        lightning = new GameObject[4];
        lightning[0] = transform.Find("lightning_01").gameObject;
        lightning[1] = transform.Find("lightning_02").gameObject;
        lightning[2] = transform.Find("lightning_03").gameObject;
        lightning[3] = transform.Find("lightning_04").gameObject;

        // Find Rain Object
        rain = transform.Find("rain_particles").gameObject;
        rain.SetActive(false);
        rainParticles = rain.GetComponent<ParticleSystem>();

        // Find Window Rain Effect
        windowRainEffect = transform.Find("RainSlideTexGen").GetComponent<RainSlideTexGen>();
        windowRainEffect.maskFadeHeight = -1.0f;

        // Find Wind Zone
        windZoneController = transform.Find("WindZone").GetComponent<WindZoneController>();

    }

    void Start()
    {
        // Lichtowerwachung, bzw "Standard-Lichtfarbe" messen
        ambientColorR = RenderSettings.ambientLight.r;
        ambientColorG = RenderSettings.ambientLight.g;
        ambientColorB = RenderSettings.ambientLight.b;

        thunderDelay = 0.0f;
        rainVolume = 0.0f;
        thunderstormVolume = 0.0f;
    }



    void setVolumes()
    {
        int a;

        a = 0;
        for (; a < soundRain.Length; a++) {
            soundRain[a].sfxVolume = singleRainSoundVolume[a] * rainVolume * maxVolumeRain * weatherFXMasterVolume;
        }
        a = 0;
        for (; a < soundThunderstormNear.Length; a++) {
            soundThunderstormNear[a].sfxVolume = singleThunderstormNearSoundVolume[a] * thunderstormVolume * maxVolumeThunderstorm * weatherFXMasterVolume;
        }
        a = 0;
        for (; a < soundThunderstormMed.Length; a++) {
            soundThunderstormMed[a].sfxVolume = singleThunderstormMedSoundVolume[a] * thunderstormVolume * maxVolumeThunderstorm * weatherFXMasterVolume;
        }
        a = 0;
        for (; a < soundThunderstormFar.Length; a++) {
            soundThunderstormFar[a].sfxVolume = singleThunderstormFarSoundVolume[a] * thunderstormVolume * maxVolumeThunderstorm * weatherFXMasterVolume;
        }
        a = 0;
        for (; a < soundSoftWind.Length; a++) {            
            if (softWindVolume <= 0.0f) {
                if (soundSoftWind[a].isPlaying) {
                    soundSoftWind[a].stopNow = true;
                }
            } else {
                if (!soundSoftWind[a].isPlaying) {
                    soundSoftWind[a].playNow = true;
                }
            }
            soundSoftWind[a].sfxVolume = softWindVolume;
        }
    }



    void thunderstormUpdate()
    {
        int i;

        //---------------------------------------------------
        // Prepare Thunderstorm
        //---------------------------------------------------
        if (thunderstormMode == Mode.WAIT) {
            if (startThunderstorm) {
                startThunderstorm = false;
                startThunderstormDirectAtMax = false;
                thunderstormMode = Mode.START;
                thunderstormVolume = 0.0f;

                if (thunderstormIntensity == ThunderstormType.NEAR) {
                    i = 0;
                    for (; i < soundThunderstormNear.Length; i++) {
                        soundThunderstormNear[i].playNow = true;
                    }
                    windMaxValue = 1.0f;
                } else if (thunderstormIntensity == ThunderstormType.MED) {
                    i = 0;
                    for (; i < soundThunderstormMed.Length; i++) {
                        soundThunderstormMed[i].playNow = true;
                    }
                    windMaxValue = 0.66f;
                } else {
                    i = 0;
                    for (; i < soundThunderstormFar.Length; i++) {
                        soundThunderstormFar[i].playNow = true;
                    }
                    windMaxValue = 0.33f;
                }
            } else if (startThunderstormDirectAtMax) {
                startThunderstorm = false;
                startThunderstormDirectAtMax = false;

                if (thunderstormIntensity == ThunderstormType.NEAR) {
                    i = 0;
                    for (; i < soundThunderstormNear.Length; i++) {
                        soundThunderstormNear[i].playNow = true;
                    }
                    windMaxValue = 1.0f;
                } else if (thunderstormIntensity == ThunderstormType.MED) {
                    i = 0;
                    for (; i < soundThunderstormMed.Length; i++) {
                        soundThunderstormMed[i].playNow = true;
                    }
                    windMaxValue = 0.66f;
                } else {
                    i = 0;
                    for (; i < soundThunderstormFar.Length; i++) {
                        soundThunderstormFar[i].playNow = true;
                    }
                    windMaxValue = 0.33f;
                }
                // Wind wird am Start eines Gewitters auf Max gesetzt (passt zur Achtbahn - fällt allerdings natürlich am Ende des Gewiters ab)
                globalWindIntensity = windMaxValue;
                thunderstormVolume = 1.0f;
                thunderDelay = Random.Range(2.0f, 10.0f);       // Delay setzen, das das erste Lightning nicht sofort kommt
                thunderstormMode = Mode.MAIN;
            }

        //---------------------------------------------------
        // Thunderstorm Start
        //---------------------------------------------------
        } else if (thunderstormMode == Mode.START) {
            softWindVolume -= Time.deltaTime * 0.02f;
            if (softWindVolume < 0.0f) {
                softWindVolume = 0.0f;
            }

            globalWindIntensity += Time.deltaTime / 20.0f;
            if (globalWindIntensity >= windMaxValue) {
                globalWindIntensity = windMaxValue;
            }
            
            thunderstormVolume += Time.deltaTime / 10.0f;
            if (thunderstormVolume >= 1.0f) {
                thunderstormVolume = 1.0f;
                thunderDelay = Random.Range(2.0f, 10.0f);       // Delay setzen, das das erste Lightning nicht sofort kommt
                thunderstormMode = Mode.MAIN;
            }

        //---------------------------------------------------
        // Thunderstorm Main --> With Lightnings
        //---------------------------------------------------
        } else if (thunderstormMode == Mode.MAIN) {
            globalWindIntensity += Time.deltaTime / 20.0f;
            if (globalWindIntensity >= windMaxValue) {
                globalWindIntensity = windMaxValue;
            }

            softWindVolume -= Time.deltaTime * 0.05f;
            if (softWindVolume < 0.0f) {
                softWindVolume = 0.0f;
            }
            
            if (stopThunderstorm) {
                thunderstormMode = Mode.STOP;
                stopThunderstorm = false;

            } else if (thunderstormIntensity != ThunderstormType.FAR) {
                 
                thunderDelay -= Time.deltaTime;
                if (thunderDelay < 0.0f) {

                    if (thunderstormIntensity == ThunderstormType.MED) {
                        thunderDelay = Random.Range(lightningMedDelayMin, lightningMedDelayMax);
                    } else {
                        thunderDelay = Random.Range(lightningNearDelayMin, lightningNearDelayMax);
                    }

                    GameObject lightningClone = Instantiate(lightning[Random.Range(0, 4)]);
                    lightningClone.transform.parent = gameObject.transform;
                    float x = Random.Range(100.0f, 150.0f);
                    float z = Random.Range(100.0f, 150.0f);

                    if (Random.Range(0, 2) == 0) {
                        x = GameGlobals.player.transform.position.x + x;
                    } else {
                        x = GameGlobals.player.transform.position.x - x;
                    }

                    if (Random.Range(0, 2) == 0) {
                        z = GameGlobals.player.transform.position.z + z;
                    } else {
                        z = GameGlobals.player.transform.position.z - z;
                    }
                    lightningClone.transform.position = new Vector3(x, GameGlobals.player.transform.position.y + Random.Range(10.0f, 60.0f), z);

                    float scale = Random.Range(3.0f, 8.0f);
                    lightningClone.transform.localScale = new Vector3(scale, scale, scale);
                    lightningClone.transform.eulerAngles = new Vector3(0, GameGlobals.mainCameraTransform.eulerAngles.y, 0);
                    lightningClone.SetActive(true);
                }
            }

        //---------------------------------------------------
        // Thunderstorm End
        //---------------------------------------------------
        } else if (thunderstormMode == Mode.STOP) {
            softWindVolume += Time.deltaTime * 0.02f;
            if (softWindVolume >= softwindMaxValue) {
                softWindVolume = softwindMaxValue;
            }

            globalWindIntensity -= Time.deltaTime / 10.0f;
            if (globalWindIntensity <= 0.1f) {
                globalWindIntensity = 0.1f;
            }

            thunderstormVolume -= Time.deltaTime / 10.0f;
            if (thunderstormVolume <= 0.0f)
            {
                thunderstormVolume = 0.0f;

                lightningIntensity = 0.0f;

                i = 0;
                for (; i < soundThunderstormNear.Length; i++)
                {
                    soundThunderstormNear[i].stopNow = true;
                }
                i = 0;
                for (; i < soundThunderstormMed.Length; i++)
                {
                    soundThunderstormMed[i].stopNow = true;
                }
                i = 0;
                for (; i < soundThunderstormFar.Length; i++)
                {
                    soundThunderstormFar[i].stopNow = true;
                }
                thunderstormMode = Mode.WAIT;
            }
        }

        // Die Lichtmenge / Lichtdämmerung im Contzentrationsraum wird vom globalen Lichtregler steuert

        float cStrength = (GameGlobals.globalBrightness * 0.2f) - 0.1f;
        float lInt = lightningIntensity;

        // Spezialfall Fernes Gewitter (FAR VS NEAR VS MED) - Lichtintensität wird abgeschwächt, wenn das Badezimmer / Garagentor geöffnet ist		
        // Wenn Tür geöffnet ist, blitzt es ganz leicht in den Raum.
        if (GameGlobals.roomInfo.roomID == 6) {
            lInt = lightningIntensity * badezimmerTuere.doorOpenValue;

        } else if (GameGlobals.roomInfo.roomID == 9) {      // Garage
            lInt = lightningIntensity * garagenTuere.doorOpenValue;

        }

        if (thunderstormIntensity == ThunderstormType.NEAR) {
            RenderSettings.ambientLight = new Color(ambientColorR + lInt * 0.25f + cStrength, ambientColorG + lInt * 0.25f + cStrength, ambientColorB + lInt * 0.25f + cStrength);

        } else {
            RenderSettings.ambientLight = new Color(ambientColorR + lInt * 0.1f + cStrength, ambientColorG + lInt * 0.1f + cStrength, ambientColorB + lInt * 0.1f + cStrength);
        }
    }



    void rainUpdate()
    {
        int i;

        //---------------------------------------------------
        // Prepare Rain
        //---------------------------------------------------
        if (rainMode == Mode.WAIT) {
            if (startRain) {
                startRainDirectAtMax = false;
                startRain = false;
                rainMode = Mode.START;
                rainVolume = 0.0f;

                i = 0;
                for (; i < soundRain.Length; i++) {
                    soundRain[i].playNow = true;
                }
            } else if (startRainDirectAtMax) {
                startRainDirectAtMax = false;
                startRain = false;
                i = 0;
                for (; i < soundRain.Length; i++) {
                    soundRain[i].playNow = true;
                }
                windowRainEffect.maskFadeHeight = 1.0f;
                rainVolume = 1.0f;
                
                // Partikel einschalten
                if (!rain.activeInHierarchy) {
                    rain.SetActive(true);
                    rainParticles.emissionRate = 2500;                    
                }
                rainMode = Mode.MAIN;
            }

        //---------------------------------------------------
        // Rain Start
        //---------------------------------------------------
        } else if (rainMode == Mode.START) {

            windowRainEffect.maskFadeHeight += Time.deltaTime * 0.2f;
            if (windowRainEffect.maskFadeHeight >= 1.0f) {
                windowRainEffect.maskFadeHeight = 1.0f;
            }
            softWindVolume -= Time.deltaTime * 0.05f;
            if (softWindVolume < 0.0f) {
                softWindVolume = 0.0f;
            }
            rainVolume += Time.deltaTime / 10.0f;
            if (rainVolume >= 1.0f)
            {
                rainVolume = 1.0f;
                rainMode = Mode.MAIN;
            } else if (!rain.activeInHierarchy && rainVolume >= 0.4f) {
                rain.SetActive(true);
                rainParticles.emissionRate = 2500;
            }

        //---------------------------------------------------
        // Rain Main
        //---------------------------------------------------
        } else if (rainMode == Mode.MAIN) {
            softWindVolume -= Time.deltaTime * 0.05f;
            if (softWindVolume < 0.0f) {
                softWindVolume = 0.0f;
            }
            if (stopRain) {
                rainMode = Mode.STOP;
                stopRain = false;
            }

        //---------------------------------------------------
        // Rain end
        //---------------------------------------------------
        } else if (rainMode == Mode.STOP) {
            windowRainEffect.maskFadeHeight -= Time.deltaTime * 0.2f;
            if (windowRainEffect.maskFadeHeight <= -1.0f) {
                windowRainEffect.maskFadeHeight = -1.0f;
            }
            softWindVolume += Time.deltaTime * 0.02f;
            if (softWindVolume > softwindMaxValue) {
                softWindVolume = softwindMaxValue;
            }
            rainVolume -= Time.deltaTime / 10.0f;
            if (rainVolume <= 0.0f)
            {
                rainVolume = 0.0f;

                i = 0;
                for (; i < soundRain.Length; i++)
                {
                    soundRain[i].stopNow = true;
                }

                rainMode = Mode.WAIT;
            }
            else if (rain.activeInHierarchy && rainVolume < 0.4f) 
            {
                rain.SetActive(false);
            }
        }
    }


    void Update()
    {
        thunderstormUpdate();
        rainUpdate();
        setVolumes();
        windZoneController.windMain = globalWindIntensity * 3.0f;
        windZoneController.windTurbolence = globalWindIntensity * 1.2f;
    }
}
