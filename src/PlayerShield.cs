/*
 * Defines a component whose FixedUpdate body is empty, so it does nothing per step.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour {

	void FixedUpdate () {
	
	}
}
