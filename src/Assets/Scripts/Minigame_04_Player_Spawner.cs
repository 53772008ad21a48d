/*
 * Spawns the pet model chosen by the saved MeshNum a fifth of a second after the scene starts,
 * then links the pet and Minigame_04_GUI to each other.
 */
using UnityEngine;
using System.Collections;

public class Minigame_04_Player_Spawner : MonoBehaviour 
{
	// Skins
	private int CharNum;
	public CameraManager cManager;
	public Minigame_04_GUI miniGUI;
	public GameObject[] playerObject;
	private GameObject player;
	private Minigame_04_Player_Init minigamePlayerInit;
	// Use this for initialization
	void Start () 
	{
		CharNum = PlayerPrefs.GetInt("MeshNum");
		StartCoroutine("SpawnPlayer",0.2f);
	}

	IEnumerator SpawnPlayer(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// MeshNum indexes playerObject directly. mGUI is set right after this call, before the
		// pet's Start can run.
		player = Instantiate(playerObject[CharNum],transform.position,transform.rotation) as GameObject;
		minigamePlayerInit = player.GetComponent<Minigame_04_Player_Init>();
		minigamePlayerInit.mGUI = miniGUI;
		miniGUI.player = player;
		miniGUI.mpi = minigamePlayerInit;
	}
}
