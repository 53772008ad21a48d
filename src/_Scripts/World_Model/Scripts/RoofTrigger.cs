/*
 * Hides this object's renderer while a Player-tagged collider is inside its trigger and shows it
 * again on exit.
 */
using UnityEngine;

public class RoofTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			GetComponent<Renderer>().enabled = false;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.tag == "Player") {
			GetComponent<Renderer>().enabled = true;
		}
	}

}
