/*
 * Fires random electrical spark effects once the player comes near. Awake collects and deactivates
 * the spark children and reads two marker positions before destroying the markers. Mode 0 waits
 * for the player within activationRadius of the activation point. Mode 1 counts a random delay,
 * then enables one random spark and plays its particles and sound; mode 2 keeps it for four
 * seconds, then disables it. In modes 1 and 2, nearing the deactivation point sets mode -1, which
 * stops further sparks.
 */
using UnityEngine;

public class RiesenradScooterFunken : MonoBehaviour {

	public int mode;
	public float delay;
	
	public float minDelay = 3.0f;
	public float maxDelay = 20.0f;
	public float activationRadius = 25.0f;
	
	private Transform funkenList;
	private GameObject[] funken;
	private ParticleSystem[] funkenParticles;
	
	private Vector3 activationPos;
	private Vector3 deactivationPos;
	
	private int numFunken;
	private int funkenIndex;
	
	void Awake () {
		this.funkenList = this.transform.Find ("funkenObjs");
		this.numFunken = this.funkenList.childCount;
		this.funken = new GameObject[this.numFunken];
		this.funkenParticles = new ParticleSystem[this.numFunken];
		int i = 0;
		foreach (Transform child in this.funkenList.transform) {
			this.funken [i] = child.gameObject;
			this.funkenParticles [i] = child.GetComponent<ParticleSystem> ();
			this.funken [i].SetActive (false);
			i++;
		}
		
		GameObject marker = transform.Find ("activationPos").gameObject;
		this.activationPos = marker.transform.position;
		Destroy (marker);
		marker = transform.Find ("deactivationPos").gameObject;
		this.deactivationPos = marker.transform.position;
		Destroy (marker);
		this.mode = 0;
	}
	
	void Update () {
		if (this.mode == 0) {
			// Squared distances avoid a square root; the default radius 25 compares against 625.
			if (((GameGlobals.player.transform.position - this.activationPos).sqrMagnitude)
			< (activationRadius*activationRadius)) {
				this.mode = 1;
				this.funkenList.gameObject.SetActive (true);
				this.delay = Random.Range (minDelay, maxDelay);
			}
		} else if (this.mode == 1) {
			delay -= Time.deltaTime;
			if (delay < 0) {
				delay = 4.0f;
				funkenIndex = Random.Range (0, this.numFunken);
				this.funken [funkenIndex].SetActive (true);
				this.funkenParticles [funkenIndex].Play ();
				MasterAudio.soundPlayAtPosition ("electroshock", this.funken [funkenIndex].transform.position, 1.0f, 0.01f);
				this.mode = 2;
			}
			if (((GameGlobals.player.transform.position - this.deactivationPos).sqrMagnitude)
			    < (120)) {
				this.mode = -1;
			}
		} else if (this.mode == 2) {
			this.delay -= Time.deltaTime;
			if (this.delay < 0) {
				this.funken[funkenIndex].SetActive (false);
				this.delay = Random.Range (minDelay, maxDelay);
				this.mode = 1;
			}
			if (((GameGlobals.player.transform.position - this.deactivationPos).sqrMagnitude)
			    < (120)) {
				this.mode = -1;
			}
			
		}
	}
}
