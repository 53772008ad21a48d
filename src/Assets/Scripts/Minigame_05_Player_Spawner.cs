/*
 * After 0.2 s, instantiates the character prefab chosen by the saved MeshNum at this position,
 * turned to 270 degrees of yaw. It then links the new player and the minigame GUI in both
 * directions.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Minigame_05_Player_Spawner : MonoBehaviour {
	private int CharNum;
	public CameraManager cManager;
	public Minigame_05_GUI miniGUI;
	
	public GameObject[] playerObject;
	
	private GameObject player;
	private Minigame_05_Player_Init minigamePlayerInit;
	
	// Use this for initialization
	void Start () {
		CharNum  = PlayerPrefs.GetInt("MeshNum");
		
		StartCoroutine("SpawnPlayer",0.2f);
	}
	
	IEnumerator SpawnPlayer(float waitTime){
		yield return new WaitForSeconds(waitTime);
		
		// CharNum must be a valid index into playerObject.
		player = Instantiate(playerObject[CharNum],transform.position,Quaternion.Euler(0,270,00)) as GameObject;
		
		minigamePlayerInit = player.GetComponent<Minigame_05_Player_Init>();
		// mGUI is set here, before the new object's Start runs, because
		// Minigame_05_Player_Init.Start reads it.
		minigamePlayerInit.mGUI = miniGUI;
		
		miniGUI.player = player;
		miniGUI.mpi = minigamePlayerInit;
	}
}
