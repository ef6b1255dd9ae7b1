/*
 * Switches every listed eye, move and rise component on or off as a group from the three flags, so
 * one object picks which bust effects run in a scene. It does this once, in Start.
 */
using UnityEngine;

public class ShockBuesten : MonoBehaviour
{
	private void Start()
	{
		for (int i = 0; i < this.buestenAugen.Length; i++)
		{
			this.buestenAugen[i].GetComponent<ShockBuestenAugen>().enabled = this.augenEnabled;
		}
		for (int i = 0; i < this.buestenMove.Length; i++)
		{
			this.buestenMove[i].GetComponent<ShockBuestenMove>().enabled = this.moveEnabled;
		}
		for (int i = 0; i < this.buestenRise.Length; i++)
		{
			this.buestenRise[i].GetComponent<ShockBuestenRise>().enabled = this.riseEnabled;
		}
	}

	public bool riseEnabled;

	public bool moveEnabled;

	public bool augenEnabled;

	public ShockBuestenAugen[] buestenAugen;

	public ShockBuestenMove[] buestenMove;

	public ShockBuestenRise[] buestenRise;
}
