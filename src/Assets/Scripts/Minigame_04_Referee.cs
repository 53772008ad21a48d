/*
 * Runs a rock-paper-scissors minigame against a random opponent and tracks a health counter plus
 * three reward totals in intV. Start runs a one-second countdown through StartCounter and calls
 * StartGame after 4 seconds through StartNewGame; StartGame raises health to 4 and stops the
 * countdown. Each DoChoice call picks the enemy throw, settles the outcome in winner, and starts
 * staggered coroutines: the choices are revealed, ShowResult applies the outcome at 1.1 s, and the
 * buttons return at 2 s. LateUpdate shows the end screen, saves the best score and freezes time
 * once health drops to zero or below.
 */
using UnityEngine;
using System.Collections;

public class Minigame_04_Referee : MonoBehaviour {
	public float styleMultiplier;
	public Minigame_04_GUI mGUI;
	/// <summary>
	/// Pre-game countdown shown in label 20; it starts at 3 and StartCounter lowers it once a
	/// second until StartGame stops it.
	/// </summary>
	private int startTime;
	/// <summary>
	/// Index 0 gains about two-thirds of styleMultiplier per win, index 1 counts wins and is the
	/// value compared with bestScore, and index 2 gains styleMultiplier per win.
	/// </summary>
	public int[] intV;
	public int healthCounter;
	public int bestScore;
	
	public Sprite[] choiceSpr;
	
	/// <summary>
	/// Outcome of the latest DoChoice, read by ShowResult 1.1 s later: 0 costs health, 1 scores a
	/// win, and 2 is a draw that changes nothing.
	/// </summary>
	private int winner;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		startTime = 3;
		healthCounter = 3;
		intV = new int[3];
		StartCoroutine("StartNewGame",4f);
		StartCoroutine("StartCounter",1f);
		
		bestScore = PlayerPrefs.GetInt("MG4Best");
	}
	
	/// <summary>
	/// LateUpdate keeps running after timeScale is set to 0, so while health stays at or below zero
	/// the end screen and best score are rewritten every frame.
	/// </summary>
	void LateUpdate(){
		if(healthCounter <= 0){
			if(intV[1] >= bestScore){
				bestScore = intV[1];	
				PlayerPrefs.SetInt("MG4Best",bestScore);
			}
			
			mGUI.gLabels[12].text = LManager.gLabels[10] + intV[1];
            mGUI.gLabels[13].text = LManager.gLabels[11] + bestScore;
            mGUI.gLabels[14].text = intV[0].ToString();
            mGUI.gLabels[15].text = intV[2].ToString();
			mGUI.panels[4].SetActive(true);
			mGUI.endWindow = true;
			mGUI.panels[0].SetActive(false);
			mGUI.panels[1].SetActive(false);
			mGUI.panels[8].SetActive(false);
			mGUI.panels[9].SetActive(false);
			mGUI.panels[10].SetActive(false);
			mGUI.panels[11].SetActive(false);
			Time.timeScale = 0;
		}
		
	}
	
	/// <summary>
	/// Called by StartNewGame 4 s after Start; 4 health survives one loss (4 - 3 = 1) but not two
	/// without a win in between.
	/// </summary>
	public void StartGame(){
		healthCounter = 4;
		mGUI.gLabels[20].text = string.Empty;
		mGUI.gLabels[8].text = healthCounter.ToString();
		// This works because Start launched StartCounter by name, and StopCoroutine with a string
		// only stops coroutines started that way.
		StopCoroutine("StartCounter");
		mGUI.gameInProgress = true;
		mGUI.panels[8].SetActive(true);
	}
	
	//0 is rock
	//1 is paper
	//2 is scissors
	public void DoChoice(int roll){
		// With int arguments the upper bound is excluded, so the enemy throws 0, 1 or 2 with equal
		// chance.
		int enemyChoice = Random.Range(0,3);

		// When the enemy's throw beats the player's, Random.Range(0,101) yields 0 to 100 and 81 of
		// those 101 values keep the loss; otherwise the round becomes a win and enemyChoice is
		// rewritten to the throw the player beats (rock against paper becomes rock against
		// scissors), so the shown sprites match the result.
		if(roll == 0 && enemyChoice == 1){
			int extraRoll = Random.Range(0,101);
			if(extraRoll <= 80){
				winner = 0;
				mGUI.gLabels[3].text = LManager.minigameString[2];
			}
			else{
				winner = 1;
				mGUI.gLabels[3].text = LManager.minigameString[1];
				enemyChoice = 2;
			}
		}
		else if(roll == 0 && enemyChoice == 2){
			winner = 1;
			mGUI.gLabels[3].text = LManager.minigameString[1];
		}
		else if(roll == 1 && enemyChoice == 0){
			winner = 1;
			mGUI.gLabels[3].text = LManager.minigameString[1];
		}
		else if(roll == 1 && enemyChoice == 2){
			int extraRoll = Random.Range(0,101);
			if(extraRoll <= 80){
				winner = 0;
				mGUI.gLabels[3].text = LManager.minigameString[2];
			}
			else{
				winner = 1;
				mGUI.gLabels[3].text = LManager.minigameString[1];
				enemyChoice = 0;
			}
		}
		else if(roll == 2 && enemyChoice == 0){
			int extraRoll = Random.Range(0,101);
			if(extraRoll <= 80){
				winner = 0;
				mGUI.gLabels[3].text = LManager.minigameString[2];
			}
			else{
				winner = 1;
				mGUI.gLabels[3].text = LManager.minigameString[1];
				enemyChoice = 1;
			}
		}
		else if(roll == 2 && enemyChoice == 1){
			winner = 1;
			mGUI.gLabels[3].text = LManager.minigameString[1];
		}
		else if(enemyChoice == roll){
			winner = 2;
			mGUI.gLabels[3].text = LManager.minigameString[3];
		}
		// Hides the choice buttons until ShowButtons brings them back at 2 s, after the reveals at
		// 0.1, 0.6 and 1.1 s.
		mGUI.panels[8].SetActive(false);
		mGUI.gImages[1].sprite = choiceSpr[roll];
		mGUI.gImages[2].sprite = choiceSpr[enemyChoice];
		StartCoroutine("ShowButtons",2f);
		StartCoroutine("ShowMyChoice",0.1f);
		StartCoroutine("ShowEnemyChoice",0.6f);
		StartCoroutine("ShowResult",1.1f);
	}
	
	IEnumerator StartNewGame(float waitTime){
		yield return new WaitForSeconds(waitTime);
		StartGame();
	}
	
	IEnumerator StartCounter(float waitTime){
		yield return new WaitForSeconds(waitTime);
		startTime--;
		mGUI.gLabels[20].text = startTime.ToString();
		// Reschedules itself every second and has no end condition of its own; only StopCoroutine
		// in StartGame ends it.
		StartCoroutine("StartCounter",1f);
	}
	
	IEnumerator ShowButtons(float waitTime){
		yield return new WaitForSeconds(waitTime);
		mGUI.panels[8].SetActive(true);
		mGUI.panels[9].SetActive(false);
		mGUI.panels[10].SetActive(false);
		mGUI.panels[11].SetActive(false);
	}
	
	IEnumerator ShowMyChoice(float waitTime){
		yield return new WaitForSeconds(waitTime);
		mGUI.panels[9].SetActive(true);
	}
	
	IEnumerator ShowEnemyChoice(float waitTime){
		yield return new WaitForSeconds(waitTime);
		mGUI.panels[10].SetActive(true);
	}
	
	IEnumerator ShowResult(float waitTime){
		yield return new WaitForSeconds(waitTime);
		if(winner == 0){
			healthCounter -= 3;
			mGUI.gLabels[8].text = healthCounter.ToString();
			mGUI.player.SendMessage("LosePose");
		}
		if(winner == 1){
			// Example with styleMultiplier 3: intV[0] rises by 2, intV[1] by 1, intV[2] by 3, and
			// health by one.
			intV[0] += Mathf.RoundToInt(styleMultiplier * 2f / 3f);
			intV[1] ++;
			intV[2] += Mathf.RoundToInt(1f * styleMultiplier);
			healthCounter ++;
			mGUI.gLabels[5].text = Mathf.RoundToInt(intV[0]).ToString();
			mGUI.gLabels[6].text = Mathf.RoundToInt(intV[1]).ToString();
			mGUI.gLabels[7].text = Mathf.RoundToInt(intV[2]).ToString();
			mGUI.gLabels[8].text = healthCounter.ToString();
			mGUI.player.SendMessage("WonPose");
		}
		mGUI.panels[11].SetActive(true);
	}
}
