/*
 * Runs a spinning-log minigame: the object turns about its Y axis, and the spin speeds up over
 * time. As in the other minigames, Start runs a countdown and StartGame fires after 4 s. StartGame
 * then begins a 30-second clock in TimeCounter and adds 40 degrees per second every 5 s in
 * SpeedCounter. Touching the log costs 4 seconds, while Minigame_05_Log_Success calls AddScore,
 * which adds one second and the rewards. LateUpdate ends the game when the clock reaches zero.
 */
using UnityEngine;
using System.Collections;

public class Minigame_05_Log : MonoBehaviour {
	public float styleMultiplier;
	public Minigame_05_GUI mGUI;
	private int startTime;
	public int[] intV;
	public int timeCounter;
	public int bestScore;
	
	private bool canSpin;
	private float spinSpeed;
	
	public GameObject[] stars;
	public AudioClip[] sounds;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		startTime = 3;
		timeCounter = 30;
		intV = new int[3];
		StartCoroutine("StartNewGame",4f);
		StartCoroutine("StartCounter",1f);
		
		bestScore = PlayerPrefs.GetInt("MG5Best");
	}
	
	void LateUpdate(){
		if(timeCounter <= 0){
			if(intV[1] >= bestScore){
				bestScore = intV[1];	
				PlayerPrefs.SetInt("MG5Best",bestScore);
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
		// Rotation is scaled by deltaTime, so spinSpeed is in degrees per second and the spin
		// halts when timeScale is 0.
		if(canSpin){
			transform.Rotate(0,spinSpeed*Time.deltaTime,0,Space.Self);
		}
	}
	
	public void StartGame(){
		timeCounter = 30;
		spinSpeed = 180;
		mGUI.gLabels[20].text = string.Empty;
		mGUI.gLabels[8].text = timeCounter.ToString();
		StopCoroutine("StartCounter");
		// A zero wait still yields one frame, so the clock shows 29 almost at once and then drops
		// by one each second.
		StartCoroutine("TimeCounter",0f);
		StartCoroutine("SpeedCounter",5f);
		mGUI.gameInProgress = true;
		canSpin = true;
	}
	
	IEnumerator StartNewGame(float waitTime){
		yield return new WaitForSeconds(waitTime);
		StartGame();
	}
	
	IEnumerator StartCounter(float waitTime){
		yield return new WaitForSeconds(waitTime);
		startTime--;
		mGUI.gLabels[20].text = startTime.ToString();
		StartCoroutine("StartCounter",1f);
	}
	
	IEnumerator TimeCounter(float waitTime){
		yield return new WaitForSeconds(waitTime);
		timeCounter--;
		mGUI.gLabels[8].text = timeCounter.ToString();
		// Rescheduling stops once the count falls below 1; hits and scores change the same counter
		// between ticks.
		if(timeCounter >= 1){
			StartCoroutine("TimeCounter",1f);
		}
	}
	
	IEnumerator SpeedCounter(float waitTime){
		yield return new WaitForSeconds(waitTime);
		// Example: 180 at start, 220 after 5 s, 420 after 30 s; this loop never stops itself.
		spinSpeed += 40f;
		StartCoroutine("SpeedCounter",5f);
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			GetComponent<AudioSource>().clip = sounds[0];
			GetComponent<AudioSource>().Play();
			// A hit costs 4 seconds and can push the count below zero, which LateUpdate also
			// treats as the end.
			timeCounter -= 4;
			mGUI.gLabels[8].text = timeCounter.ToString();
			Instantiate(stars[0],new Vector3(other.transform.position.x,other.transform.position.y+1,other.transform.position.z),other.transform.rotation);
		}
	}
	
	public void AddScore(){
		intV[0] += Mathf.RoundToInt(styleMultiplier * 2f / 3f);
		intV[1] ++;
		intV[2] += Mathf.RoundToInt(1f * styleMultiplier);
		timeCounter ++;
		mGUI.gLabels[5].text = Mathf.RoundToInt(intV[0]).ToString();
		mGUI.gLabels[6].text = Mathf.RoundToInt(intV[1]).ToString();
		mGUI.gLabels[7].text = Mathf.RoundToInt(intV[2]).ToString();
		mGUI.gLabels[8].text = Mathf.RoundToInt(timeCounter).ToString();
	}
}
