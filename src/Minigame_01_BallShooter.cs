/*
 * Runs one timed round of the ball-dodging minigame. Start schedules a three-step countdown,
 * starts the round at four seconds and raises the ball speed every three seconds. Once the round
 * is on, SpawnCounter ticks once per second, lowering both the spawn counter and the remaining
 * time, and LateUpdate reacts to those values. It spawns a ball whenever the spawn counter reaches
 * 0, and shows the result panel and freezes time once the remaining time drops below 0. AddScore
 * and SubtractTime change the score and the time through the shared GUI labels.
 */
using UnityEngine;
using System.Collections;

public class Minigame_01_BallShooter : MonoBehaviour {
	public GameObject ballToShoot;
	private int startTime;
	public Minigame_01_GUI mGUI;
	/// <summary>
	/// Round totals: index 0 is added to money and index 2 to experience by the GUI, and index 1 is
	/// the score compared with the best score.
	/// </summary>
	public int[] intV;
	public float endGameCounter;
	public float spawnCounter;
	public float styleMultiplier;
	public int bestScore;
	public float fSpeed;
	
	public GameObject playerTarget;
	public int shootInPlayer;

	void Start()
	{
		Time.timeScale = 1;
		startTime = 3;
		endGameCounter = 20;
		spawnCounter = 3;
		fSpeed = 16;
		intV = new int[3];
		// Countdown trace: StartCounter shows 2 at 1 s, 1 at 2 s and 0 at 3 s. StartNewGame fires
		// at 4 s, clears the label and stops that coroutine. The coroutines are started by string
		// name, so StopCoroutine by the same name can stop them.
		StartCoroutine("StartNewGame", 4f);
		StartCoroutine("StartCounter", 1f);
		// IncreaseSpeed starts here rather than in StartGame, so the speed is already 17 when the
		// round begins at 4 s.
		StartCoroutine ("IncreaseSpeed", 3.0f);
		bestScore = PlayerPrefs.GetInt("MG1Best");
	}
	void LateUpdate()
	{
		// LateUpdate keeps running when Time.timeScale is 0, so once the counter is below 0, this
		// block runs again every frame, rewriting the labels and saving the best score each time.
		if (endGameCounter < 0)
		{
			// Using >= means a tie rewrites the same best score, which leaves the stored value
			// unchanged.
			if (intV[1] >= bestScore)
			{
				bestScore = intV[1];
				PlayerPrefs.SetInt("MG1Best",bestScore);
			}
			mGUI.gLabels[12].text = LManager.gLabels[10] + intV[1];
			mGUI.gLabels[13].text = LManager.gLabels[11] + bestScore;
		    mGUI.gLabels[14].text = intV[0].ToString();
		    mGUI.gLabels[15].text = intV[2].ToString();
		    mGUI.panels[4].SetActive(true);
		    mGUI.endWindow = true;
		    mGUI.panels[0].SetActive(false);
		    mGUI.panels[1].SetActive(false);
		    Time.timeScale = 0;
		}
		else if (spawnCounter <= 0)
		{
			// Random.Range with integer arguments returns 0 to 99. Values 0 to 30 (31 of the 100)
			// aim at the player's X position, and the rest spawn at a random integer X from -4 to
			// 4.
			shootInPlayer = Random.Range(0,100);
			// The player is looked up by tag only once and then kept. This needs an object tagged
			// Player to exist.
			if (playerTarget == null)
			{playerTarget = GameObject.FindGameObjectWithTag("Player");}
			GameObject firstBall;
			if (shootInPlayer <= 30)
			{firstBall = Instantiate(ballToShoot,new Vector3(playerTarget.transform.position.x, 1, -10),Quaternion.identity) as GameObject;}
			else
			{firstBall = Instantiate(ballToShoot,new Vector3(Random.Range(-4,5), 1, -10),Quaternion.identity) as GameObject;}
			firstBall.SendMessage("FlySpeed",fSpeed);
			// Spawns are one second apart, because SpawnCounter subtracts 1 every second.
			spawnCounter = 1;
		}
	}
	/// <summary>
	/// Sets 20 seconds on the clock. Without scoring, the counter goes 19, 18, ... and reaches -1
	/// after 21 ticks, which ends the round.
	/// </summary>
	public void StartGame()
	{
		endGameCounter = 20f;
		spawnCounter = 1;
		mGUI.gLabels[20].text = string.Empty;
		StopCoroutine("StartCounter");
		// Starts the self-repeating one-second tick. Nothing in this class stops it.
		StartCoroutine ("SpawnCounter", 0f);
		mGUI.gameInProgress = true;
	}
	IEnumerator StartNewGame (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		StartGame();
	}
	/// <summary>
	/// Each call waits, ticks once, updates the time label and then starts a new copy of itself,
	/// which forms a one-second loop.
	/// </summary>
	IEnumerator SpawnCounter (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		spawnCounter -= 1f;
		endGameCounter -= 1f;
		mGUI.gLabels[8].text = Mathf.RoundToInt(endGameCounter).ToString();
		StartCoroutine ("SpawnCounter", 1f);
	}
	
	IEnumerator StartCounter (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		startTime -= 1;
		mGUI.gLabels[20].text = startTime.ToString();
		StartCoroutine ("StartCounter", 1f);
	}
	/// <summary>
	/// Adds 1 to the ball speed every 3 seconds, for example 16, 17 at 3 s, 18 at 6 s. Each new
	/// ball is given the current value.
	/// </summary>
	IEnumerator IncreaseSpeed (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		fSpeed = fSpeed + 1.0f;
		StartCoroutine ("IncreaseSpeed",3.0f);
	}
	/// <summary>
	/// Removes 5 seconds at once. The round can end on the next LateUpdate if this pushes the
	/// counter below 0.
	/// </summary>
	void SubtractTime()
	{
		endGameCounter -= 5;
		mGUI.gLabels[8].text = Mathf.RoundToInt(endGameCounter).ToString();
	}
	/// <summary>
	/// With styleMultiplier 3, a hit adds round(2) = 2 to intV[0], 1 to the score, round(3) = 3 to
	/// intV[2], and one extra second.
	/// </summary>
	void AddScore()
	{
		intV[0] += Mathf.RoundToInt(styleMultiplier * 2.0f / 3.0f);
		intV[1] ++;
		intV[2] += Mathf.RoundToInt(styleMultiplier * 1.0f);
		endGameCounter ++;
		mGUI.gLabels[5].text = Mathf.RoundToInt(intV[0]).ToString();
	    mGUI.gLabels[6].text = Mathf.RoundToInt(intV[1]).ToString();
	    mGUI.gLabels[7].text = Mathf.RoundToInt(intV[2]).ToString();
	    mGUI.gLabels[8].text = Mathf.RoundToInt(endGameCounter).ToString();
	}
}
