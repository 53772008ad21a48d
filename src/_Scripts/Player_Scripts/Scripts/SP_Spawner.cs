using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SP_Spawner : MonoBehaviour {

	public CameraManager cManager;
	public GUIManager guiManager;
	public BuildWindow builderWindow;

	private string characterPath;
	private string characterName;

	private GameObject 			player;
	private PlayerController 	playerController;
	private PlayerInit 			playerInit;
	private int newGame;

	void Start() {
		Time.timeScale = 1f;
		characterPath = "Characters/";
		characterName = PlayerPrefs.GetString("CharacterName");

		// SpawnPlayer waits 0.2 s, so newGame is read on the next line before the coroutine uses
		// it.
		StartCoroutine("SpawnPlayer", 0.2f);
		newGame = PlayerPrefs.GetInt("NewGame");

		if (newGame == 1) { // Showing welcome message
			// NewGame is cleared after 1 s, after the 0.2 s spawn has already used the new-game
			// position.
			StartCoroutine("GameStarted", 1f);
		}
	} // End of Start Func

	private IEnumerator SpawnPlayer(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if (newGame == 1) { // Player is newbie
			transform.position = new Vector3(0f, 0.2f, -7f);
		}
		else {
			// Returning players spawn at their saved position.
			transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerPosX"), PlayerPrefs.GetFloat("PlayerPosY"), PlayerPrefs.GetFloat("PlayerPosZ"));
		}

		// The saved CharacterName must name a GameObject prefab under Resources/Characters.
		player = Instantiate( Resources.Load(characterPath + characterName), transform.position, transform.rotation) as GameObject;
		playerController = player.GetComponent<PlayerController>();
		/* Sending camera manager */
		playerController.cManager = this.cManager;
		/* Getting and sending player transform to camera manager */
		cManager.playerTarget = player.transform;
		guiManager.pControl = this.playerController;

		playerInit = player.GetComponent<PlayerInit>();
		/* Sending playerInit prop to builder window */
		builderWindow.pInit = this.playerInit;
	} // End of Spawn Player

	private IEnumerator GameStarted(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		PlayerPrefs.SetInt("NewGame", 0);
	} // Game started to false
}
