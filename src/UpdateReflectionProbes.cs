/*
 * Renders every listed reflection probe once at Start, and again in any frame after
 * updateReflectionProbesNow is set. Awake publishes this component through GameGlobals.
 */
using UnityEngine;

public class UpdateReflectionProbes : MonoBehaviour {

    public bool updateReflectionProbesNow;
    public GameObject[] reflectionProbes;


    void Awake()
    {
        GameGlobals.updateReflectionProbes = GetComponent<UpdateReflectionProbes>();
    }



	void Start () {
        for (int i = 0; i < reflectionProbes.Length; i++) {
            reflectionProbes[i].GetComponent<ReflectionProbe>().RenderProbe();
        }
	}


	void Update () {
	    if (updateReflectionProbesNow) {
            for (int i = 0; i < reflectionProbes.Length; i++) {
                reflectionProbes[i].GetComponent<ReflectionProbe>().RenderProbe();
            }
            // Clearing the flag makes each request render exactly once.
            updateReflectionProbesNow = false;
        }
	}
}
