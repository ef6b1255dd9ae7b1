/*
 * Declares an event type that adds nothing to EventBase.
 */
using UnityEngine.Audio;
using UnityEngine;

public class EventBobStep : EventBase {
}
