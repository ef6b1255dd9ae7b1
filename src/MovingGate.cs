/*
 * Swings the object around its local y axis by blending two sine waves with random speeds, one
 * phase rising and one falling, within minAngle to maxAngle.
 */
using UnityEngine;

public class MovingGate : MonoBehaviour {

    public float minAngle;
    public float maxAngle;

    private float sinIndex1 = 0;
    private float sinIndex2 = 0;
    private float speed1;
    private float speed2;
    private float range;

    void Start()
    {
        range = maxAngle - minAngle;

        speed1 = Random.Range(0.5f, 0.79f);
        speed2 = Random.Range(0.8f, 1.3f);
    }

    // Update is called once per frame
    void Update () {

        float angle = Mathf.Sin(sinIndex1) * 0.5f + Mathf.Sin(sinIndex2) * 0.5f;

        sinIndex1 = sinIndex1 + speed1 * Time.deltaTime % 360;
        sinIndex2 = sinIndex2 - speed2 * Time.deltaTime % 360;

        // The sine average in -1 to 1 is mapped to 0 to 1 and then scaled; with minAngle 10 and
        // maxAngle 50, a value of 0 gives 30 degrees.
        angle = angle * 0.5f + 0.5f;

        angle = angle * range + minAngle;

        gameObject.transform.localEulerAngles = new Vector3(0, angle, 0);

    }
}
