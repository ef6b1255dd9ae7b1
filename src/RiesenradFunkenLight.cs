/*
 * Flashes the attached light once per enable. Intensity rises at 50 per second to 5 (about 0.1 s)
 * and falls at 16 per second to 0 (about 0.3 s); then mode -1 idles until OnEnable resets it.
 */
using UnityEngine;

public class RiesenradFunkenLight : MonoBehaviour {

	private int mode;

	void Start () {
		this.mode = 0;
		this.GetComponent <Light>().intensity = 0.0f;
	}

	void OnEnable () {
		this.mode = 0;
		this.GetComponent <Light>().intensity = 0.0f;
	}
	
	void Update () {
		if (this.mode == 0) {
			this.GetComponent <Light>().intensity += Time.deltaTime* 50.0f;
			if (this.GetComponent <Light>().intensity >= 5.0f) {
				this.mode = 1;
			}
		} else if (this.mode == 1) {
			this.GetComponent <Light>().intensity -= Time.deltaTime * 16.0f;
			if (this.GetComponent <Light>().intensity <= 0.0f){
				this.GetComponent <Light>().intensity = 0.0f;
				this.mode = -1;
			}
		}
	}
}
