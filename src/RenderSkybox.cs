/*
 * Keeps a cubemap rendered from the main camera's position by moving this object's camera there
 * and calling RenderToCubemap. At start it renders all six faces on each of the first six frames.
 * After that the reflections quality setting sets the rate: Low re-renders the whole cube every 60
 * seconds, and any other setting renders one face per frame, refreshing the full cube every six
 * frames. Setting refresh forces a full render in the next Update and is then cleared.
 */
using UnityEngine;

public class RenderSkybox : MonoBehaviour
{
    public Cubemap cubemap;
    public bool refresh = false;

    /// <summary>
    /// Index 0..5 of the next face to render; 1 &lt;&lt; side turns it into a single-face mask.
    /// </summary>
    private int side = 0;

    /// <summary>
    /// Starts at 0, so the first Low-quality Update renders at once and then waits 60 seconds.
    /// </summary>
    private float delay;

    public int firstFrames;

    void Awake()
    {

    }

	void Start ()
    {
        // The check is >= 0, so counting down from 5 to 0 gives six full renders.
        firstFrames = 5;
	}

	void Update ()
    {
        // Bei Spielstart erst einmal die ganze Skybox rendern
        if(firstFrames >= 0)
        {
            GetComponent<Camera>().enabled = true;
            transform.position = GameGlobals.mainCameraTransform.position;
            GetComponent<Camera>().RenderToCubemap(cubemap, 63);
            GetComponent<Camera>().enabled = false;
            firstFrames--;
        }

        // Je nach Qualityettings
        if (Settings.reflectionsQuality == ReflectionsQuality.Low) // Alle 60 Sekunden -> Easily visible that skybox isn't changing
        {
            if (refresh)
            {
                GetComponent<Camera>().enabled = true;
                transform.position = GameGlobals.mainCameraTransform.position;
                GetComponent<Camera>().RenderToCubemap(cubemap, 63);
                GetComponent<Camera>().enabled = false;
            }
            else
            {
                delay -= Time.deltaTime;
                if (delay < 0f)
                {
                    GetComponent<Camera>().enabled = true;
                    transform.position = GameGlobals.mainCameraTransform.position;
                    GetComponent<Camera>().RenderToCubemap(cubemap, 63);
                    GetComponent<Camera>().enabled = false;
                    delay = 60f;
                }
            }

        }
        else if (Settings.reflectionsQuality == ReflectionsQuality.Medium) // Alle 6 Frames eine Seite
        {
            if (refresh)
            {
                GetComponent<Camera>().enabled = true;
                transform.position = GameGlobals.mainCameraTransform.position;
                GetComponent<Camera>().RenderToCubemap(cubemap, 63);
                GetComponent<Camera>().enabled = false;
            }
            else
            {
                GetComponent<Camera>().enabled = true;
                transform.position = GameGlobals.mainCameraTransform.position;
                // Example: side 3 gives mask 8; after side 5 the index wraps back to 0.
                GetComponent<Camera>().RenderToCubemap(cubemap, 1 << side);
                GetComponent<Camera>().enabled = false;
                side++;
                if (side >= 6)
                {
                    side = 0;
                }
            }
        }
        else //Jeden Frame eine Seite
        {
            if (refresh)
            {
                GetComponent<Camera>().enabled = true;
                transform.position = GameGlobals.mainCameraTransform.position;
                GetComponent<Camera>().RenderToCubemap(cubemap, 63);
                GetComponent<Camera>().enabled = false;
            }
            else
            {
                GetComponent<Camera>().enabled = true;
                transform.position = GameGlobals.mainCameraTransform.position;
                GetComponent<Camera>().RenderToCubemap(cubemap, 1 << side);
                GetComponent<Camera>().enabled = false;
                side++;
                if (side >= 6)
                {
                    side = 0;
                }
            }
        }

        // Cleared at the end so that each request forces exactly one full render.
        refresh = false;
    }
}
