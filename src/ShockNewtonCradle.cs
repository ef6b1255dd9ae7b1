/*
 * Holds the delay settings and mode; Start and Update are empty.
 */
using UnityEngine;

public class ShockNewtonCradle : MonoBehaviour {

	public bool shockNewtonCradleDone;
	
	public float minDelay = 30.0f;
	public float maxDelay = 180.0f;
	
	public int mode;

	void Start () {
	}

	void Update () {
		
		
	}
}
