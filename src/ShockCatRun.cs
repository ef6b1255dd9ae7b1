/*
 * Every Unity callback here is empty, so this component does nothing at runtime.
 */
using UnityEngine;

public class ShockCatRun : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public int mode;
}
