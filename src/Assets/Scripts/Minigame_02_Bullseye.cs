/*
 * Runs a round of the second minigame. A countdown ticks down on label 20. After four seconds,
 * StartGame enables the four obstacles and starts a 30-second timer that drops by one each second.
 * Each Apple reaching this trigger adds rewards and three seconds, while obstacles take three
 * away. Once the timer falls below zero, LateUpdate records the best hit count, fills the end
 * panel and freezes time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Minigame_02_Bullseye : MonoBehaviour
{
	public float styleMultiplier;
	public Minigame_02_GUI mGUI;
	private int startTime;
	/// <summary>
	/// intV[0] is the coin reward, intV[1] the hit count and intV[2] the experience reward. The GUI
	/// credits elements 0 and 2 to the player on leaving.
	/// </summary>
	public int[] intV;
	public float timerCounter;
	[SerializeField]
	//add obstacle classes to enable/disable them
	private Minigame_02_ObstacleController[] obstacles;
	public int bestScore;
	public GameObject starGood;

	private void Start()
	{
		Time.timeScale = 1.0f;
		startTime = 3;
		timerCounter = 30.0f;
		intV = new int[3];
		StartCoroutine("StartNewGame", 4.0f);
		StartCoroutine("StartCounter", 1.0f);
		bestScore = PlayerPrefs.GetInt("MG2Best");
	}
	
	public void StartGame()
	{
		timerCounter = 30.0f;
		mGUI.gLabels[20].text = string.Empty;
		// Stopped by its string name, which works because it was started by name.
		StopCoroutine("StartCounter");
		StartCoroutine("TimeCounter", 0.0f);
		mGUI.gameInProgress = true;
		obstacles[0].enabled = true;
		obstacles[1].enabled = true;
		obstacles[2].enabled = true;
		obstacles[3].enabled = true;
	}

	private void LateUpdate()
	{
		// With timeScale at 0, the WaitForSeconds in TimeCounter never completes. The timer
		// therefore stays below zero and this block repeats every frame.
		if(timerCounter < 0.0f)
		{
			// Uses >= so a tie simply rewrites the same best score.
			if(intV[1] >= bestScore)
			{
				bestScore = intV[1];
				PlayerPrefs.SetInt("MG2Best", bestScore);
			}

			mGUI.gLabels[12].text = LManager.gLabels[10] + intV[1];
			mGUI.gLabels[13].text = LManager.gLabels[11] + bestScore;
			mGUI.gLabels[14].text = intV[0].ToString();
			mGUI.gLabels[15].text = intV[2].ToString();

			mGUI.panels[4].SetActive(true);
			mGUI.endWindow = true;
			mGUI.panels[0].SetActive(false);
			mGUI.panels[1].SetActive(false);

			Time.timeScale = 0.0f;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.name == "Apple")
		{
			// With styleMultiplier 3, each hit gives round(2) = 2 coins and 3 experience. With
			// 1.2, it gives 1 coin and 1 experience.
			intV[0] += Mathf.RoundToInt(styleMultiplier * 2.0f/3.0f);
			intV[1] ++;
			intV[2] += Mathf.RoundToInt(styleMultiplier/1.0f);
			timerCounter += 3.0f;
			mGUI.gLabels[5].text = Mathf.RoundToInt(intV[0]).ToString();
			mGUI.gLabels[6].text = Mathf.RoundToInt(intV[1]).ToString();
			mGUI.gLabels[7].text = Mathf.RoundToInt(intV[2]).ToString();
			mGUI.gLabels[8].text = Mathf.RoundToInt(timerCounter).ToString();
			Instantiate(starGood, other.transform.position, Quaternion.identity);
			GetComponent<AudioSource>().Play();
		}
	}

	private IEnumerator StartNewGame(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);	
		StartGame();
	}

	private IEnumerator TimeCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		timerCounter --;			
		mGUI.gLabels[8].text = Mathf.RoundToInt(timerCounter).ToString();
		// Each tick restarts itself one second later, so the countdown runs until time is frozen.
		StartCoroutine ("TimeCounter", 1.0f);
	}

	private IEnumerator StartCounter(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		startTime --;
		mGUI.gLabels[20].text = startTime.ToString();
		StartCoroutine ("StartCounter", 1.0f);
	}
}
