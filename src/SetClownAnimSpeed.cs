using UnityEngine;


public class SetClownAnimSpeed : MonoBehaviour
{
    public float speed = 1.0f;


    void Awake()
    {
        Animation anim = GetComponent<Animation>();
        anim["mixamo.com"].speed = speed;
    }
}
