/*
 * Empty Unity component whose Awake, Start and Update callbacks do nothing.
 */
using UnityEngine;

public class HudDisplayOuttro : MonoBehaviour {
	private void Awake() {
	}

	private void Start() {
	}

	private void Update() {
	}
}
