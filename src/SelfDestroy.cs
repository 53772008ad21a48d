/*
 * Destroys its GameObject newTime seconds (scaled time) after Start runs.
 */
using UnityEngine;
using System.Collections;

public class SelfDestroy : MonoBehaviour {
	public float newTime;

	void Start () {
		StartCoroutine ("KillMe", newTime);
	}

	IEnumerator KillMe (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Destroy (gameObject);
	}
}
