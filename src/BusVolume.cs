/*
 * Pairs an audio bus with a volume, serializable for the Unity inspector.
 */
using System;
using UnityEngine;

[Serializable]
public struct BusVolume
{
	public MasterAudio.BUSNAME busId;

	public float busVolume;
}
