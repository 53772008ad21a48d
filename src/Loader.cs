/*
 * Waits 1.5 seconds after its first frame, then requests the main menu scene.
 */
using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour {

	void Start () {
		StartCoroutine ("LoadMainMenu", 1.5f);
	}

	IEnumerator LoadMainMenu (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Application.LoadLevelAsync ("02_MainMenu");
	}
}
