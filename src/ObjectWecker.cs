/*
 * Blinks an object's second material color and a child light in a repeating cycle, unless
 * electrical light is off. Update runs a mode machine: 0 waits, 1 fades in, 2 holds, 3 fades out,
 * and -1 stays dark.
 */
using UnityEngine;

public class ObjectWecker : MonoBehaviour
{
    /// <summary>
    /// Public, so the cycle starts from whatever mode is set; Start forces -1 only when electrical
    /// light is off, and Update does nothing in -1.
    /// </summary>
    public int mode;
    private Renderer weckerRenderer;
    private float delay;
    private Light weckerLight;


    void Start()
    {
        this.weckerRenderer = base.GetComponent<Renderer>();
        this.weckerLight = base.transform.Find("light").GetComponent<Light>();
        if(!GameGlobals.electricalLightEnabled)
        {
            this.weckerRenderer.materials[1].SetColor("_Color", Color.black);
            this.weckerLight.gameObject.SetActive(false);
            this.mode = -1;
        }
    }


    void Update()
    {
        // With delay at its default of 0, step 0 passes to step 1 on the first frame; after that
        // it waits the 0.4 seconds set by step 3.
        if(this.mode == 0)
        {
            this.delay -= Time.deltaTime;
            if(this.delay < 0f)
            {
                this.delay = 0f;
                this.mode = 1;
            }
        }
        else if(this.mode == 1)
        {
            // Light being off is checked only here, so a blink already under way finishes before
            // the object goes dark.
            if(!GameGlobals.electricalLightEnabled)
            {
                this.weckerRenderer.materials[1].SetColor("_Color", Color.black);
                this.weckerLight.gameObject.SetActive(false);
                this.mode = -1;
                return;
            }
            this.delay += Time.deltaTime;
            if(this.delay >= 0.1f)
            {
                this.weckerRenderer.materials[1].SetColor("_Color", new Color(1f, 1f, 1f, 0f));
                this.weckerLight.intensity = 1f;
                this.delay = 0.4f;
                this.mode = 2;
            }
            else
            {
                // Brightness is delay times 10, ramping from 0 to 1 over 0.1 seconds; at delay
                // 0.05, both the color and the light intensity are 0.5.
                this.weckerRenderer.materials[1].SetColor("_Color", new Color(this.delay * 10f, this.delay * 10f, this.delay * 10f, 0f));
                this.weckerLight.intensity = this.delay * 10f;
            }
        }
        else if(this.mode == 2)
        {
            this.delay -= Time.deltaTime;
            if(this.delay < 0f)
            {
                this.delay = 0.1f;
                this.mode = 3;
            }
        }
        else if(this.mode == 3)
        {
            this.delay -= Time.deltaTime;
            if(this.delay <= 0f)
            {
                this.delay = 0f;
                this.weckerRenderer.materials[1].SetColor("_Color", Color.black);
                this.weckerLight.intensity = 0f;
                this.delay = 0.4f;
                this.mode = 0;
            }
            else
            {
                this.weckerRenderer.materials[1].SetColor("_Color", new Color(this.delay * 10f, this.delay * 10f, this.delay * 10f, 0f));
                this.weckerLight.intensity = this.delay * 10f;
            }
        }
    }
}
