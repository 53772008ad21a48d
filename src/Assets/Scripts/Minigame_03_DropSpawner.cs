/*
 * Runs the timed drop-catching round of minigame 3. Start launches a countdown (StartCounter), the
 * real start after 4 s (StartNewGame, which calls StartGame) and a speed ramp. From StartGame on,
 * SpawnCounter lowers spawnCounter and endGameCounter each second. LateUpdate spawns a drop when
 * spawnCounter reaches 0 and shows the end window once endGameCounter falls below 0. AddScore and
 * SubtractTime are reached by SendMessage from other objects.
 */
using UnityEngine;
using System.Collections;

public class Minigame_03_DropSpawner : MonoBehaviour {

	public GameObject wDrop;
	private int startTime;
	public Minigame_03_GUI mGUI;

	//floating variables
	//endGameCounter
	//spawnCounter
	public int[] intV;
	public float endGameCounter;
	public float spawnCounter;
	public float styleMultiplier;
	public int bestScore;
	public float spawnSpeed;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		startTime = 3;
		endGameCounter = 30;
		spawnCounter = 3;
		spawnSpeed = 5;
		intV = new int[3];

		StartCoroutine("StartNewGame",4f);
		StartCoroutine("StartCounter",1f);
		StartCoroutine("IncreaseSpeed",25f);
		bestScore = PlayerPrefs.GetInt("MG3Best");
	}

	void LateUpdate()
	{
		if(endGameCounter < 0){
			//save best score
			if(intV[1] >= bestScore){
				bestScore = intV[1];
				PlayerPrefs.SetInt("MG3Best",bestScore);
			}
			mGUI.gLabels[12].text = LManager.gLabels[10] + intV[1].ToString();
			mGUI.gLabels[13].text = LManager.gLabels[11] + bestScore.ToString();
			mGUI.gLabels[14].text = intV[0].ToString();
			mGUI.gLabels[15].text = intV[2].ToString();
			mGUI.panels[4].SetActive(true);
			mGUI.endWindow = true;
			mGUI.panels[0].SetActive(false);
			mGUI.panels[1].SetActive(false);
			// Freezing time also halts the WaitForSeconds coroutines; this block reruns every
			// frame, which only repeats the same writes.
			Time.timeScale = 0;
		}
		else if (spawnCounter <= 0){
			// Integer Random.Range excludes its maximum, so x and z are whole numbers from -4 to 4
			// and the fall speed sent is always 2.
			GameObject tempWDrop = Instantiate(wDrop, new Vector3 (Random.Range(-4, 5),10,Random.Range(-4, 5)), Quaternion.Euler(90,0,0)) as GameObject;
			tempWDrop.SendMessage("FallSpeed",Random.Range(2,3));
			spawnCounter = spawnSpeed;
		}
	}

	public void StartGame()
	{
		endGameCounter = 30;
		spawnCounter = 1;
		mGUI.gLabels[20].text = string.Empty;
		StopCoroutine("StartCounter");
		StartCoroutine("SpawnCounter",0f);
		mGUI.gameInProgress = true;
	}
	
	private IEnumerator StartNewGame(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		StartGame();
	}

	private IEnumerator SpawnCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		spawnCounter --;
		endGameCounter --;
		mGUI.gLabels[8].text = Mathf.RoundToInt(endGameCounter).ToString();
		StartCoroutine("SpawnCounter",1f);
	}

	private IEnumerator StartCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		startTime --;
		mGUI.gLabels[20].text = startTime.ToString();
		StartCoroutine("StartCounter",1f);
	}

	private IEnumerator IncreaseSpeed(float waitTime) //decrease spawn interval by 1sec every 20sec
	{ 
		yield return new WaitForSeconds(waitTime);
		// The interval has a floor of 1: it goes from 5 down to 1 at 25, 45, 65 and 85 seconds,
		// then stays there.
		if(spawnSpeed >= 2){
			spawnSpeed -= 1;
		}
		StartCoroutine("IncreaseSpeed",20f);
	}

	void SubtractTime()
	{
		endGameCounter -= 3;
		mGUI.gLabels[8].text = Mathf.RoundToInt(endGameCounter).ToString();
	}

	void AddScore()
	{
		// With styleMultiplier 3, a catch adds 2 money, 1 catch and 3 experience, plus 3 s on the
		// clock.
		intV[0] += Mathf.RoundToInt(styleMultiplier * 2/3);
		intV[1] ++;
		intV[2] += Mathf.RoundToInt(styleMultiplier * 1);
		endGameCounter += 3;
		mGUI.gLabels[5].text = Mathf.RoundToInt(intV[0]).ToString();
		mGUI.gLabels[6].text = Mathf.RoundToInt(intV[1]).ToString();
		mGUI.gLabels[7].text = Mathf.RoundToInt(intV[2]).ToString();
		mGUI.gLabels[8].text = Mathf.RoundToInt(endGameCounter).ToString();
	}
}
