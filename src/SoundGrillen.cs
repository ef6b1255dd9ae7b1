/*
 * Empty Start and Update, so attaching this component has no runtime effect.
 */
using UnityEngine;

public class SoundGrillen : MonoBehaviour
{
	void Start ()
	{

	}
	
	void Update ()
	{

	}
}
