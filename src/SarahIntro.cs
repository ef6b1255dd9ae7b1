using UnityEngine;

public class SarahIntro : MonoBehaviour
{
    Animation anim;

	// Use this for initialization
	void Start ()
    {
        anim = gameObject.GetComponent<Animation>();

	}
	
	// Update is called once per frame
	void Update ()
    {
        // When the current clip ends, idle is restarted, so it keeps playing.
        if(!anim.isPlaying)
        {
            anim.Play("idle");
        }
	}
}
