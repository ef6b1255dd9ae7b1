using UnityEngine;

public class ShockAquariumFish : MonoBehaviour
{
	/// <summary>
	/// Public, so Unity serializes it; Inspector values replace this default.
	/// </summary>
	public int mode = 0;
	
	// Use this for initialization
	void Awake ()
	{
	
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
