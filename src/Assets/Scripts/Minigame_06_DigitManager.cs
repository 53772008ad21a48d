/*
 * Runs one timed round: a countdown, then coroutines that tick the clock, add score, cycle the
 * materials of nine squares and shorten the delay between those cycles. StartNewGame calls
 * StartGame four seconds after Start. Each coroutine starts itself again by name, which is why
 * StopCoroutine with the same name ends a chain. Minigame_06_GUI reads the totals in intV, and
 * OnTriggerEnter ends the round.
 */
using UnityEngine;
using System.Collections;

public class Minigame_06_DigitManager : MonoBehaviour 
{
	[SerializeField]
	private GameObject[] digitObjects;
	[SerializeField]
	private Material[] digitMats;
	public float styleMultiplier;
	public Minigame_06_GUI mGUI;
	private int startTime;
	/// <summary>
	/// When the GUI banks the round, intV[0] becomes money, intV[1] becomes score and intV[2]
	/// becomes experience.
	/// </summary>
	public int[] intV;
	public int timeCounter;
	public int bestScore;
	public GameObject[] stars;
	public AudioClip[] sounds;
	[SerializeField]
	private int[] matNum;
	[SerializeField]
	private float speedCount;
	
	void  Start () 
	{
		Time.timeScale=1;
		speedCount=1;
		startTime=3;
		timeCounter=30;
		intV = new int[3];
		StartCoroutine("StartNewGame", 4.0f);
		StartCoroutine("StartCounter", 1.0f);
		bestScore=PlayerPrefs.GetInt("MG6Best");
		for(int i=0; i<=8; i++)
		{
			// Integer Random.Range excludes its max, so squares start on materials 4 to 10, and
			// digitMats needs at least 11 entries.
			matNum[i]=Random.Range(4, 11);
			digitObjects[i].GetComponent<Renderer>().material=digitMats[matNum[i]];
		}

	}
	public void StartGame () 
	{
		timeCounter=1;
		mGUI.gLabels[20].text=string.Empty;
		mGUI.gLabels[8].text=timeCounter.ToString();
		StopCoroutine("StartCounter");
		StartCoroutine("TimeCounter", 0f);
		StartCoroutine("ScoreCounter", 1f);
		StartCoroutine("SquareCounter", 1f);
		StartCoroutine("SpeedCounterIncrease", 10f);
		mGUI.gameInProgress=true;
	}
	private IEnumerator StartNewGame(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		StartGame();
	}
	private IEnumerator StartCounter(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		startTime--;
		mGUI.gLabels[20].text=startTime.ToString();
		StartCoroutine("StartCounter", 1f);
	}
	private IEnumerator TimeCounter(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		timeCounter++;
		mGUI.gLabels[8].text=timeCounter.ToString();
		if(timeCounter>=1)
		{
			StartCoroutine("TimeCounter", 1f);
		}
	}
	private IEnumerator SquareCounter(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);

		// Trace from 2: the square shows 1. On the next tick its collider turns off and it shows
		// 0. On the tick after that it wraps to 11, gets its collider back while speedCount is at
		// least 0.19, and shows 10.
		for(int k=0; k<=8; k++)
		{
			if(matNum[k]==1)
			{
				digitObjects[k].GetComponent<Collider>().enabled=false;
			}
			if(matNum[k]==0)
			{
				matNum[k]=11;
				if(speedCount>=0.19f)
				{
					digitObjects[k].GetComponent<Collider>().enabled=true;
				}
			}
			
			matNum[k]--;
			digitObjects[k].GetComponent<Renderer>().material=digitMats[matNum[k]];
		}

		StartCoroutine("SquareCounter", speedCount);
	}
	private IEnumerator SpeedCounterIncrease(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		// From 1 this drops by 0.1 every ten seconds until it is under 0.19, ending near 0.1 after
		// nine steps. speedCount is the delay between square ticks.
		if(speedCount>=(0.19f))
		{
			speedCount-=0.1f;
		}
		StartCoroutine("SpeedCounterIncrease", 10f);
	}
	private IEnumerator ScoreCounter(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);

		// With styleMultiplier 3, each tick adds 2, 1 and 3. The first tick comes one second after
		// the start, then one every three seconds.
		intV[0]+=Mathf.RoundToInt(styleMultiplier*2f/3f);
		intV[1]+=1;
		intV[2]+=Mathf.RoundToInt(styleMultiplier*1);

		mGUI.gLabels[5].text=Mathf.RoundToInt(intV[0]).ToString();
		mGUI.gLabels[6].text=Mathf.RoundToInt(intV[1]).ToString();
		mGUI.gLabels[7].text=Mathf.RoundToInt(intV[2]).ToString();
		mGUI.gLabels[8].text=Mathf.RoundToInt(timeCounter).ToString();

		if(timeCounter>=1)
		{
			StartCoroutine("ScoreCounter", 3f);
		}

	}
	void OnTriggerEnter(Collider other)
	{
		if(intV[1]>=bestScore)
		{
			bestScore=intV[1];
			PlayerPrefs.SetInt("MG6Best", bestScore);
		}
		mGUI.gLabels[12].text=LManager.gLabels[10]+intV[1];
		mGUI.gLabels[13].text=LManager.gLabels[11]+bestScore;
		mGUI.gLabels[14].text=intV[0].ToString();
		mGUI.gLabels[15].text=intV[2].ToString();
		mGUI.panels[4].SetActive(true);
		mGUI.endWindow=true;
		mGUI.panels[0].SetActive(false);
		mGUI.panels[1].SetActive(false);
		// Freezing time also halts every WaitForSeconds coroutine here.
		Time.timeScale=0;
	}
}
