/*
 * Spawns the chosen player prefab for minigame 2 and wires it to the GUI. After a 0.2 s wait,
 * playerObject[MeshNum] is created at the spawner's pose. Its Minigame_02_Player_Init then
 * receives miniGUI, and the GUI receives the player and that script in return.
 */
using UnityEngine;
using System.Collections;

public class Minigame_02_Player_Spawner : MonoBehaviour {

	private int CharNum;
	public CameraManager cManager;
	public Minigame_02_GUI miniGUI;
	public GameObject[] playerObject;
	private GameObject player;
	
	private Minigame_02_Player_Init minigamePlayerInit;
	
	
	void Start () {
		CharNum = PlayerPrefs.GetInt("MeshNum");
		StartCoroutine("SpawnPlayer", 0.2f);
	}
	
	private IEnumerator SpawnPlayer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		player = Instantiate(playerObject[CharNum],transform.position,transform.rotation) as GameObject;
		minigamePlayerInit = player.GetComponent < Minigame_02_Player_Init >();
		minigamePlayerInit.mGUI = miniGUI;
		miniGUI.player = player;
		miniGUI.mpi = minigamePlayerInit;
	}
}
