/*
 * Animates one firework burst. The flare grows while its child light brightens, the explosion
 * sound plays once intensity reaches 1, and growth continues to intensity 3. Then flare and light
 * shrink and dim until the object destroys itself. The flare tint follows light intensity divided
 * by 5, clamped to 0..1.
 */
using UnityEngine;

public class FireworkExplosionFlare : MonoBehaviour {
	
	private Renderer flareRenderer;
	private Light fireworkLight;
	
	private float scale;
	private float mode;
		
	void Start () {
		this.fireworkLight = transform.Find ("light").GetComponent<Light> ();
		this.fireworkLight.intensity = 0.0f;
		
		this.flareRenderer = this.GetComponent<Renderer>();
		this.flareRenderer.materials[0].SetColor("_TintColor", Color.black);
		this.transform.localScale = new Vector3(1,1,1);
		this.scale = 1.0f;
		this.mode = 0.0f;
	}
	
	void Update () {
		if (this.mode == 0.0f) {
			this.scale += Time.deltaTime*20.0f;
			this.transform.localScale = new Vector3 (this.scale, this.scale, this.scale);
			this.fireworkLight.intensity += Time.deltaTime * 16.0f;
			// At 16 per second this takes about 1/16 second. The sound is played only on this
			// switch to phase 1, so it sounds once per burst.
			if (this.fireworkLight.intensity >= 1.0f) {
				
				MasterAudio.soundInRoomPlayAtPosition("fireworkExplode", this.transform.position, 1.0f, 0.01f, 0);
				this.mode = 1.0f;
			}
			float tint = Mathf.Clamp01(this.fireworkLight.intensity/5.0f);
			this.flareRenderer.materials[0].SetColor("_TintColor", new Color(tint,tint,tint,tint));
		} else if (this.mode == 1.0f) {
			this.scale += Time.deltaTime*20.0f;
			this.transform.localScale = new Vector3 (this.scale, this.scale, this.scale);
			this.fireworkLight.intensity += Time.deltaTime * 16.0f;
			if (this.fireworkLight.intensity >= 3.0f) {
				this.mode = 2.0f;
			}
			float tint = Mathf.Clamp01(this.fireworkLight.intensity/5.0f);
			this.flareRenderer.materials[0].SetColor("_TintColor", new Color(tint,tint,tint,tint));
		} else if (this.mode == 2.0f) {
			this.scale -= Time.deltaTime*16.0f;
			this.transform.localScale = new Vector3 (this.scale, this.scale, this.scale);
			this.fireworkLight.intensity -= Time.deltaTime * 12.0f;
			// From intensity 3 at 12 per second the fade lasts about a quarter second; mode -1
			// keeps every branch from running again.
			if (this.fireworkLight.intensity <= 0.0f) {
				Destroy (this.gameObject);
				this.mode = -1.0f;
			}
			float tint = Mathf.Clamp01(this.fireworkLight.intensity/5.0f);
			this.flareRenderer.materials[0].SetColor("_TintColor", new Color(tint,tint,tint,tint));
		}

	}
	
}
