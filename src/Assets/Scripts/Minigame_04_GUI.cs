/*
 * Runs the HUD of the fourth minigame. It fills localized labels, counts scene entries in
 * InterstitialCounter, hides the banner, and opens or closes a pause-and-quit dialog from Escape
 * or AskQuit when no other window is open. RestartLevel and GoHome both commit the round's results
 * to PlayerPrefs before loading a scene: they read coins, score and experience from the referee's
 * intV array, and they also save the pet's meters.
 */
using UnityEngine;
using UnityEngine.UI;

public class Minigame_04_GUI : MonoBehaviour 
{
	public GameObject player;
	public Minigame_04_Player_Init mpi;
	public Minigame_04_Referee minigameObject;
	public bool endWindow, warningWindow, saveWindow;
	public bool gameInProgress;
	
	public GameObject[] panels;
	public Text[] gLabels;
	public Image[] gImages;
	private int interstitialCounter;
	
	// Use this for initialization
	void Start () 
	{
		// Label 3 is filled from LManager.minigameString only in the 04_Minigame_2 scene.
		if (Application.loadedLevelName == "04_Minigame_2")
		{
			gLabels[3].text = LManager.minigameString[0];
		}
		gLabels[9].text = LManager.gLabels[21];
		gLabels[19].text = LManager.gMenu[12];
		gLabels[16].text = LManager.gLabels[9];
		gameInProgress = false;
		// Incremented and saved on every entry into this scene.
		interstitialCounter = PlayerPrefs.GetInt("InterstitialCounter");
		interstitialCounter++;
		PlayerPrefs.SetInt("InterstitialCounter",interstitialCounter);
		StanAdmobAgent.HideBanner();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape opens the dialog only when no window is showing, and closes it only when the
			// dialog itself is open. While a warning or end window is up, Escape does nothing.
			if (!saveWindow && !warningWindow && !endWindow)
			{
				Time.timeScale = 0;
				saveWindow = true;
				panels[0].SetActive(false);
				panels[3].SetActive(true);
				panels[1].SetActive(false);
			}
			else if (saveWindow)
			{
				Time.timeScale = 1;
				saveWindow = false;
				panels[0].SetActive(true);
				panels[3].SetActive(false);
				panels[1].SetActive(true);
			}
		}
	}
	
	public void RestartLevel()
	{
		// Time.timeScale is global and survives scene loads, so it is reset to 1 before leaving a
		// paused screen.
		Time.timeScale = 1;
		// intV[1] is the score and ties also rewrite the best score. intV[0] is paid out as money
		// and intV[2] is added as experience.
		if (minigameObject.intV[1] >= minigameObject.bestScore)
		{
			minigameObject.bestScore = minigameObject.intV[1];
			PlayerPrefs.SetInt("MG4Best",minigameObject.bestScore);
		}
		mpi.myMoney+=minigameObject.intV[0];
		// Experience is added here without a level check. Minigame_04_Player_Init.Start calls
		// ExpChange on the next load, and that call applies the level-up.
		mpi.curExp+=minigameObject.intV[2];
		PlayerPrefs.SetInt("PlayerLVL",mpi.pLVL);
		PlayerPrefs.SetFloat("CurExp",mpi.curExp);
		PlayerPrefs.SetInt("MyMoney",mpi.myMoney);
		PlayerPrefs.SetFloat("NextExp",mpi.nextExp);
		PlayerPrefs.SetFloat("FoodParam",mpi.foodParam);
		PlayerPrefs.SetFloat("SleepParam",mpi.sleepParam);
		PlayerPrefs.SetFloat("ToiletParam",mpi.toiletParam);
		// Happiness is saved as a full 100 rather than taken from mpi.
		PlayerPrefs.SetFloat("HappinessParam",100);
		Application.LoadLevelAsync(Application.loadedLevel);
	}
	
	public void SaveNo()
	{
		Time.timeScale = 1;
		saveWindow = false;
		panels[0].SetActive(true);
		panels[3].SetActive(false);
		panels[1].SetActive(true);
	}
	
	public void GoHome()
	{
		// Panel 6 is shown before the asynchronous load of the town scene begins.
		panels[6].SetActive(true);
		Time.timeScale = 1;
		if (minigameObject.intV[1] >= minigameObject.bestScore)
		{
			minigameObject.bestScore = minigameObject.intV[1];
			PlayerPrefs.SetInt("MG4Best",minigameObject.bestScore);
		}
		mpi.myMoney+=minigameObject.intV[0];
		mpi.curExp+=minigameObject.intV[2];
		PlayerPrefs.SetInt("PlayerLVL",mpi.pLVL);
		PlayerPrefs.SetFloat("CurExp",mpi.curExp);
		PlayerPrefs.SetInt("MyMoney",mpi.myMoney);
		PlayerPrefs.SetFloat("NextExp",mpi.nextExp);
		PlayerPrefs.SetFloat("FoodParam",mpi.foodParam);
		PlayerPrefs.SetFloat("SleepParam",mpi.sleepParam);
		PlayerPrefs.SetFloat("ToiletParam",mpi.toiletParam);
		PlayerPrefs.SetFloat("HappinessParam",100);
		PlayerPrefs.SetInt("InterstitialCounter",interstitialCounter);
		Application.LoadLevelAsync("03_PocketTown");
	}
	
	public void AskQuit()
	{
		if (!saveWindow && !warningWindow && !endWindow)
		{
			Time.timeScale = 0;
			saveWindow = true;
			panels[0].SetActive(false);
			panels[3].SetActive(true);
			panels[1].SetActive(false);
		}
	}
}
