/*
 * Turns this object each frame to face along the main camera's forward direction.
 */
using UnityEngine;

public class TextToCamera : MonoBehaviour {
	void LateUpdate() {
		transform.rotation = Quaternion.LookRotation(Camera.main.transform.forward);
	}
}
