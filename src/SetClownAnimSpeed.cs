/*
 * Sets the playback speed of this object's "mixamo.com" animation clip once, on wake.
 */
using UnityEngine;


public class SetClownAnimSpeed : MonoBehaviour
{
    public float speed = 1.0f;


    void Awake()
    {
        GetComponent<Animation>()["mixamo.com"].speed = speed;
    }
}
