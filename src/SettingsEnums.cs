/*
 * Value sets the options dialog lists by name, where list position equals enum value, plus a
 * delegate taking a highlighting state and z-write flag.
 */
using UnityEngine;

public delegate void HighlightingEventHandler(bool state, bool zWrite);

public enum ObjectDetail
{
    Low,
    Medium,
    High
}

public enum GraphicsQuality
{
    Low, 
    Medium, 
    High
}

public enum ShadowQuality
{
    Low,
    Medium,
    High
}

public enum ReflectionsQuality
{
    Low,
    Medium,
    High
}

public enum SpeakerType
{
    Stereo,
    Mode5point1,
    Mode7point1
}
