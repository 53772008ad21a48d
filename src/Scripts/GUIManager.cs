/*
 * Runs the in-game user interface. It turns the panels in windows on and off, fills the labels
 * from LManager, decides what the Escape key closes, saves player and camera state to PlayerPrefs,
 * and starts minigame scenes. The flags saveWindow, menuWindow, minigamesWindow,
 * onlineMinigamesWindow, buildWindow and warningWindow, together with cManager.camPosition, record
 * which panel is open. Update reads them to route Escape, and each open/close pair sets them along
 * with its panels. The ad banner is driven by the ShowAdsAgain and CreateBanner coroutines, which
 * are started by name so that CloseAds can stop ShowAdsAgain by name. Closing the wardrobe or
 * builder reverts previews by restoring item indices saved in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Used only by ChangeFurniture, which hides walls for furniture type 2, and by CloseBuild,
	/// which shows them again.
	/// </summary>
	public TranspWallTrigger TWT;
	public Image minigameDescriptionImage;
	public BuildWindow buildManager;
	public Wardrobe wardrobe;
	public CameraManager cManager;
	public PlayerController pControl;
	
	[SerializeField] private GameObject xButton;
	[SerializeField] private GameObject useButton;
	
	public GameObject menuButton;
	/// <summary>
	/// Indices are hard-coded everywhere. 0 is shown whenever no overlay is open, 1 is the pause
	/// panel toggled by Escape, 2 the first-launch panel closed by TutorialOk, 7 is shown just
	/// before a scene load, and 12 is the warning panel. Reordering the array in the inspector
	/// breaks every method.
	/// </summary>
	public GameObject[] windows;

	public Image[] guiImages;
	/// <summary>
	/// Index 2 holds the description for both single-player and online minigames, and index 25
	/// holds the current warning text.
	/// </summary>
	public Text[] guiLabels;
	
	public Text[] minigamesText;
	public Text[] onlineMinigamesText;
	
	/// <summary>
	/// True while windows[1] is open; Escape only toggles it when camPosition is 0.
	/// </summary>
	public bool saveWindow;
	
	public bool menuWindow;
	public bool minigamesWindow;
	public bool onlineMinigamesWindow;
	public bool buildWindow;
	public bool warningWindow;
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 when the key is missing, so 0 means the game has never run
	/// before.
	/// </summary>
	private int firstLaunch;
	/// <summary>
	/// Selected minigame indices; they build both the preview resource path and the scene name
	/// loaded by LaunchMinigame.
	/// </summary>
	private int spGameNum;
	private int mpGameNum;
	
	/// <summary>
	/// Only read here; a stored value of 5 or more preloads an interstitial on start.
	/// </summary>
	private int interstitialCounter;
	
	private void Start() {
		firstLaunch = PlayerPrefs.GetInt("FirstLaunch");
		
		// windows[7] is the panel shown during scene loads, so it must start hidden.
		windows[7].SetActive(false);
		
		//Glabels
		guiLabels[0].text = LManager.gLabels[0];
		guiLabels[1].text = LManager.gLabels[20];
		guiLabels[3].text = LManager.gLabels[3];
		
		guiLabels[4].text = LManager.gLabels[7];
		guiLabels[5].text = LManager.gLabels[14];
		guiLabels[6].text = LManager.gLabels[15];
		guiLabels[7].text = LManager.gLabels[16];
		guiLabels[8].text = LManager.gLabels[17];
		guiLabels[9].text = LManager.gLabels[18];
		guiLabels[10].text = LManager.gLabels[19];
		guiLabels[11].text = LManager.gMenu[12];
		guiLabels[12].text = LManager.gLabels[18];
		
		guiLabels[13].text = LManager.gLabels[26];
		guiLabels[14].text = LManager.gLabels[27];
		guiLabels[15].text = LManager.gLabels[28];
		
		guiLabels[24].text = LManager.gLabels[18];
		guiLabels[26].text = LManager.gLabels[34];
		guiLabels[27].text = LManager.gLabels[35];
		
		//Texts
		minigamesText[0].text = LManager.minigamesNames[0];
		minigamesText[1].text = LManager.minigamesNames[1];
		minigamesText[2].text = LManager.minigamesNames[2];
		minigamesText[3].text = LManager.minigamesNames[3];
		minigamesText[4].text = LManager.minigamesNames[4];
		minigamesText[5].text = LManager.minigamesNames[5];
		
		onlineMinigamesText[0].text = LManager.onlineMinigamesNames[0];
		onlineMinigamesText[1].text = LManager.onlineMinigamesNames[1];

		// On first run the tutorial panel opens and the flag is stored, so later launches take the
		// else branch; the banner is created later by TutorialOk.
		if(firstLaunch == 0) {
			windows[2].SetActive(true);
			PlayerPrefs.SetInt("FirstLaunch",1);
		} else {
			windows[0].SetActive(true);
			// If no banner exists yet, one is created and shown after 6 seconds; an existing
			// banner from an earlier scene is only re-shown after 1 second.
			if(StanAdmobAgent.banner == null) {
				StartCoroutine("CreateBanner", 6f);
			} else {
				StartCoroutine("ShowAdsAgain", 1f); // To wait for Singleton
			}
			
			interstitialCounter = PlayerPrefs.GetInt("InterstitialCounter");
			if(interstitialCounter >= 5)
				GoogleMobileAd.LoadInterstitialAd(); //initial loading
		}
	}
	
	private void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Branch order matters. The pause panel opens only when nothing else is open, the
			// camera is at 0 and none of the three busy states is set. Each later branch closes
			// one overlay, innermost first: with a warning over the minigame list, the first press
			// closes the warning and the second closes the list.
			if(!saveWindow && !onlineMinigamesWindow && !minigamesWindow && !buildWindow && !menuWindow && cManager.camPosition == 0 && !pControl.busyState[0] && !pControl.busyState[1] && !pControl.busyState[2] && !warningWindow) { 
				saveWindow = true;
				windows[0].SetActive(false);
				windows[1].SetActive(true);

			} else if(saveWindow == true && cManager.camPosition == 0) {
				saveWindow = false;
				windows[0].SetActive(true);
				windows[1].SetActive(false);
				
			} else if(warningWindow == true ) {
				CloseWarning();
				
			} else if(minigamesWindow == true) {
				HideMinigames();
				
			} else if(onlineMinigamesWindow == true) {
				HideOnLineMinigames();
				
			} else if(menuWindow == true) {
				CloseMenu();
				
			} else if(cManager.camPosition == 4 || cManager.camPosition == 5 || cManager.camPosition == 6) {
				CloseBuild();
				
			} else if(buildWindow == true) {
				HideBuildMenu();
				
			} else if(cManager.camPosition == 1) {
				CloseWardrobe();
				
			}
		}
	}
	
	/// <summary>
	/// Hides ads and loads an interstitial, saves player and camera state, and then loads the main
	/// menu while windows[7] stays visible.
	/// </summary>
	public void ExitGame() {
		CloseAds();
		GoogleMobileAd.LoadInterstitialAd();
		windows[7].SetActive(true);
		
		PlayerPrefs.SetInt("PlayerLVL",pControl.pInit.pLVL);
		PlayerPrefs.SetFloat("CurExp",pControl.pInit.curExp);
		PlayerPrefs.SetFloat("NextExp",pControl.pInit.nextExp);
		
		PlayerPrefs.SetFloat("FoodParam",pControl.pInit.foodParam);
		PlayerPrefs.SetFloat("SleepParam",pControl.pInit.sleepParam);
		PlayerPrefs.SetFloat("ToiletParam",pControl.pInit.toiletParam);
		PlayerPrefs.SetFloat("HappinessParam",pControl.pInit.happinessParam);
		
		PlayerPrefs.SetFloat("PlayerPosX",pControl.pInit.transform.position.x);
		// The player Y position is stored 0.1 higher here, while LaunchMinigame and
		// OnApplicationPause store it unchanged.
		PlayerPrefs.SetFloat("PlayerPosY",pControl.pInit.transform.position.y + 0.1f);
		PlayerPrefs.SetFloat("PlayerPosZ",pControl.pInit.transform.position.z);
		
		PlayerPrefs.SetFloat("CamPosX",cManager.transform.position.x);
		PlayerPrefs.SetFloat("CamPosY",cManager.transform.position.y);
		PlayerPrefs.SetFloat("CamPosZ",cManager.transform.position.z);

		Application.LoadLevelAsync("02_MainMenu");
	}
	
	public void Unpause() {
		saveWindow = false;
		windows[0].SetActive(true);
		windows[1].SetActive(false);
	}
	
	/// <summary>
	/// Hides the banner and its close button, then schedules them to return after 45 seconds.
	/// </summary>
	public void HideAds() {
		xButton.SetActive(false);
		StartCoroutine("ShowAdsAgain", 45f);
		StanAdmobAgent.HideBanner();
	}

	public void CloseAds() {
		// Stopping the pending ShowAdsAgain keeps the banner from reappearing after it was hidden
		// here.
		StopCoroutine("ShowAdsAgain");
		xButton.SetActive(false);
		StanAdmobAgent.HideBanner(); // disable Admob banner
	}
	
	/// <summary>
	/// Opening the menu hides the use button and the banner; CloseMenu restores both, the banner
	/// after 1 second.
	/// </summary>
	public void OpenMenu() {
		menuWindow = true;
		windows[4].SetActive(false);
		windows[5].SetActive(true);
		useButton.SetActive(false);

		CloseAds();
	}
	
	public void CloseMenu() {
		menuWindow = false;
		windows[4].SetActive(true);
		windows[5].SetActive(false);
		useButton.SetActive(true);

		StartCoroutine("ShowAdsAgain", 1f);
	}
	
	/// <summary>
	/// Preselects game 0, so the description label and image are filled before the player taps
	/// anything.
	/// </summary>
	public void ShowMinigames() {
		menuWindow = false;
		minigamesWindow = true;
		
		windows[0].SetActive(false);
		windows[5].SetActive(false);
		windows[6].SetActive(true);
		windows[10].SetActive(true);
		windows[4].SetActive(false);
		useButton.SetActive(false);

		ChooseMinigame(0);
	}
	
	/// <summary>
	/// Returns to the menu panel rather than the game view, so ads are not restarted here;
	/// CloseMenu does that.
	/// </summary>
	public void HideMinigames() {
		menuWindow = true;
		minigamesWindow = false;
		
		windows[0].SetActive(true);
		windows[5].SetActive(true);
		windows[6].SetActive(false);
		windows[10].SetActive(false);
	}
	
	public void ShowOnLineMinigames() {
		menuWindow = false;
		onlineMinigamesWindow = true;
		
		windows[0].SetActive(false);
		windows[5].SetActive(false);
		windows[10].SetActive(true);
		windows[11].SetActive(true);
		windows[4].SetActive(false);
		useButton.SetActive(false);

		ChooseOnLineMinigame(0);
	}
	
	public void HideOnLineMinigames() {
		menuWindow = true;
		onlineMinigamesWindow = false;
		
		windows[0].SetActive(true);
		windows[5].SetActive(true);
		windows[10].SetActive(false);
		windows[11].SetActive(false);
	}
	
	/// <summary>
	/// Leaves the menu for the build menu; HideBuildMenu reverses exactly these two panels and
	/// flags.
	/// </summary>
	public void ShowBuildMenu() {
		menuWindow = false;
		buildWindow = true;
		
		windows[5].SetActive(false);
		windows[8].SetActive(true);
		
		CloseAds();
	}
	
	public void HideBuildMenu() {
		menuWindow = true;
		buildWindow = false;
		
		windows[5].SetActive(true);
		windows[8].SetActive(false);
	}
	
	/// <summary>
	/// For gameNum 3, this loads the sprite "MinigamesImages/Minigame_3" and description 3.
	/// Resources.Load returns null for a missing asset, which clears the image.
	/// </summary>
	public void ChooseMinigame(int gameNum) {
		spGameNum = gameNum;
		Sprite minigameSprite = Resources.Load<Sprite>("MinigamesImages/Minigame_" + spGameNum);
		guiLabels[2].text = LManager.minigamesDescription[spGameNum];
		minigameDescriptionImage.sprite = minigameSprite;
	}
	
	/// <summary>
	/// State is saved before the checks, so it is stored even when a warning blocks the launch.
	/// minigamesWindow selects single-player or online mode.
	/// </summary>
	public void LaunchMinigame() {
		PlayerPrefs.SetInt("PlayerLVL",pControl.pInit.pLVL);
		PlayerPrefs.SetFloat("CurExp",pControl.pInit.curExp);
		PlayerPrefs.SetFloat("NextExp",pControl.pInit.nextExp);
		
		PlayerPrefs.SetFloat("FoodParam",pControl.pInit.foodParam);
		PlayerPrefs.SetFloat("SleepParam",pControl.pInit.sleepParam);
		PlayerPrefs.SetFloat("ToiletParam",pControl.pInit.toiletParam);
		PlayerPrefs.SetFloat("HappinessParam",pControl.pInit.happinessParam);
		
		PlayerPrefs.SetFloat("PlayerPosX",pControl.pInit.transform.position.x);
		PlayerPrefs.SetFloat("PlayerPosY",pControl.pInit.transform.position.y);
		PlayerPrefs.SetFloat("PlayerPosZ",pControl.pInit.transform.position.z);
		
		PlayerPrefs.SetFloat("CamPosX",cManager.transform.position.x);
		PlayerPrefs.SetFloat("CamPosY",cManager.transform.position.y);
		PlayerPrefs.SetFloat("CamPosZ",cManager.transform.position.z);
		
		if(minigamesWindow) {
			// Food, sleep and toilet must each be at least 10 to launch. Otherwise the first low
			// value, checked in the order food, toilet, sleep, picks the warning. With food 12,
			// sleep 5 and toilet 8, the toilet text gLabels[24] is shown even though sleep is also
			// low.
			if(pControl.pInit.foodParam >= 10 && pControl.pInit.sleepParam >= 10 && pControl.pInit.toiletParam >= 10) {
				windows[7].SetActive(true);
				// For spGameNum 2 this loads the scene "04_Minigame_2".
				Application.LoadLevelAsync("04_Minigame_" + spGameNum);
			} else if(pControl.pInit.foodParam <= 9) {
				windows[12].SetActive(true);
				windows[6].SetActive(false);
				windows[10].SetActive(false);
				
				guiLabels[25].text = LManager.gLabels[22];
				warningWindow = true;
			} else if(pControl.pInit.toiletParam <= 9) {
				windows[12].SetActive(true);
				windows[6].SetActive(false);
				windows[10].SetActive(false);
				
				guiLabels[25].text = LManager.gLabels[24];
				warningWindow = true;
			} else if(pControl.pInit.sleepParam <= 9) {
				windows[12].SetActive(true);
				windows[6].SetActive(false);
				windows[10].SetActive(false);
				
				guiLabels[25].text = LManager.gLabels[23];
				warningWindow = true;
			}
		} else {
			if(pControl.pInit.foodParam >= 10 && pControl.pInit.sleepParam >= 10 && pControl.pInit.toiletParam >= 10) {
				windows[7].SetActive(true);
				// Online scenes follow the pattern "05_Online_" + mpGameNum, for example
				// "05_Online_1".
				Application.LoadLevelAsync("05_Online_" + mpGameNum);
			} else if(pControl.pInit.foodParam <= 9) {
				windows[12].SetActive(true);
				windows[11].SetActive(false);
				windows[10].SetActive(false);
				
				guiLabels[25].text = LManager.gLabels[22];
				warningWindow = true;
			} else if(pControl.pInit.toiletParam <= 9) {
				windows[12].SetActive(true);
				windows[11].SetActive(false);
				windows[10].SetActive(false);
				
				guiLabels[25].text = LManager.gLabels[24];
				warningWindow = true;
			} else if(pControl.pInit.sleepParam <= 9) {
				windows[12].SetActive(true);
				windows[11].SetActive(false);
				windows[10].SetActive(false);
				
				guiLabels[25].text = LManager.gLabels[23];
				warningWindow = true;
			}
		}
		// Runs on every path, so the banner stays hidden under the warning panel and during
		// loading.
		CloseAds();
	}

	/// <summary>
	/// Shares guiLabels[2] and minigameDescriptionImage with ChooseMinigame, so the last selection
	/// in either list wins.
	/// </summary>
	public void ChooseOnLineMinigame(int onlineGameNum) {
		mpGameNum = onlineGameNum;
		Sprite minigameSprite = Resources.Load<Sprite>("OnlineMinigamesImages/Minigame_" + mpGameNum);
		guiLabels[2].text = LManager.onlineMinigamesDescription[mpGameNum];
		minigameDescriptionImage.sprite = minigameSprite;
	}
	
	/// <summary>
	/// Reopens whichever list panel LaunchMinigame hid, chosen by the same minigamesWindow flag.
	/// </summary>
	public void CloseWarning() {
		if(minigamesWindow) {
			windows[6].SetActive(true);
			windows[10].SetActive(true);
		} else {
			windows[11].SetActive(true);
			windows[10].SetActive(true);
		}
		
		warningWindow = false;
		windows[12].SetActive(false);
	}
	
	/// <summary>
	/// Shows the close button and banner after the delay. CloseAds cancels it only because it is
	/// started by name.
	/// </summary>
	private IEnumerator ShowAdsAgain(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		xButton.SetActive(true);
		StanAdmobAgent.ShowBanner();
	}
	
	/// <summary>
	/// Saves the same keys when the app goes to the background, so progress survives if the app is
	/// killed there.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if(pause){
			PlayerPrefs.SetInt("PlayerLVL",pControl.pInit.pLVL);
			PlayerPrefs.SetFloat("CurExp",pControl.pInit.curExp);
			PlayerPrefs.SetFloat("NextExp",pControl.pInit.nextExp);
			
			PlayerPrefs.SetFloat("FoodParam",pControl.pInit.foodParam);
			PlayerPrefs.SetFloat("SleepParam",pControl.pInit.sleepParam);
			PlayerPrefs.SetFloat("ToiletParam",pControl.pInit.toiletParam);
			PlayerPrefs.SetFloat("HappinessParam",pControl.pInit.happinessParam);
			
			PlayerPrefs.SetFloat("PlayerPosX",pControl.pInit.transform.position.x);
			PlayerPrefs.SetFloat("PlayerPosY",pControl.pInit.transform.position.y);
			PlayerPrefs.SetFloat("PlayerPosZ",pControl.pInit.transform.position.z);
			
			PlayerPrefs.SetFloat("CamPosX",cManager.transform.position.x);
			PlayerPrefs.SetFloat("CamPosY",cManager.transform.position.y);
			PlayerPrefs.SetFloat("CamPosZ",cManager.transform.position.z);
		}
	}
	
	public void CloseWardrobe() {
		cManager.camPosition = 0;
		// Aims at the camera position with Y set to 0, which keeps the rotation mostly horizontal.
		pControl.transform.LookAt(new Vector3(cManager.transform.position.x, 0, cManager.transform.position.z));
		windows[0].SetActive(true);
		windows[3].SetActive(false);

		StartCoroutine("ShowAdsAgain", 1f);
		
		// Unbought previews are discarded either way. The two branches differ only in whether the
		// saved indices are restored before or after the Wear calls.
		if(wardrobe.boughtCostumes[wardrobe.costumeNum] == 0 || wardrobe.boughtGlasses[wardrobe.glassesNum] == 0 || wardrobe.boughtHeadwear[wardrobe.headwearNum] == 0) {
			wardrobe.headwearNum = PlayerPrefs.GetInt("HeadwearNum");
			wardrobe.glassesNum = PlayerPrefs.GetInt("GlassesNum");
			wardrobe.costumeNum = PlayerPrefs.GetInt("CostumeNum");
			Destroy(wardrobe.tempHeadwear);
			Destroy(wardrobe.tempGlasses);
			Destroy(wardrobe.tempCostume);
			pControl.pInit.WearGlasses();
			pControl.pInit.WearHeadwear();
			pControl.pInit.WearCostume();
		} else {
			Destroy(wardrobe.tempHeadwear);
			Destroy(wardrobe.tempGlasses);
			Destroy(wardrobe.tempCostume);
			pControl.pInit.WearGlasses();
			pControl.pInit.WearHeadwear();
			pControl.pInit.WearCostume();
			wardrobe.headwearNum = PlayerPrefs.GetInt("HeadwearNum");
			wardrobe.glassesNum = PlayerPrefs.GetInt("GlassesNum");
			wardrobe.costumeNum = PlayerPrefs.GetInt("CostumeNum");
		}
	}
	
	public void CloseBuild() {
		cManager.camPosition = 0;
		windows[0].SetActive(true);
		windows[9].SetActive(false);
		
		// Uses the same pattern as CloseWardrobe: the saved indices are reloaded before
		// ApplyFurniture when any preview is unbought, and after it otherwise.
		if(buildManager.boughtFridge[buildManager.fridgeNum] == 0 || buildManager.boughtBed[buildManager.bedNum] == 0 || buildManager.boughtToilet[buildManager.toiletNum] == 0) {
			buildManager.fridgeNum = PlayerPrefs.GetInt("FridgeNum");
			buildManager.bedNum = PlayerPrefs.GetInt("BedNum");
			buildManager.toiletNum = PlayerPrefs.GetInt("ToiletNum");
			Destroy(buildManager.tempFridge);
			Destroy(buildManager.tempBed);
			Destroy(buildManager.tempToilet);
			buildManager.ApplyFurniture();
		} else {
			Destroy(buildManager.tempFridge);
			Destroy(buildManager.tempBed);
			Destroy(buildManager.tempToilet);
			buildManager.ApplyFurniture();
			
			buildManager.fridgeNum = PlayerPrefs.GetInt("FridgeNum");
			buildManager.bedNum = PlayerPrefs.GetInt("BedNum");
			buildManager.toiletNum = PlayerPrefs.GetInt("ToiletNum");
		}
		// Walls are shown on every close, even though ChangeFurniture hides them only for type 2.
		TWT.ShowWallsForBuilder();
	}
	
	/// <summary>
	/// Furniture 0, 1 and 2 map to camera positions 4, 5 and 6. Update treats those positions as
	/// "builder open", so Escape calls CloseBuild.
	/// </summary>
	public void ChangeFurniture(int furnitureNum) {
		if(furnitureNum == 0) {
			cManager.camPosition = 4;
			windows[0].SetActive(false);
			windows[9].SetActive(true);
			buildManager.OpenBuilder(furnitureNum);
		} else if(furnitureNum == 1) {
			cManager.camPosition = 5;
			windows[0].SetActive(false);
			windows[9].SetActive(true);
			buildManager.OpenBuilder(furnitureNum);
		} else if(furnitureNum == 2) {
			cManager.camPosition = 6;
			windows[0].SetActive(false);
			windows[9].SetActive(true);
			buildManager.OpenBuilder(furnitureNum);
			TWT.HideWallsForBuilder();
		}
	}
	
	public void UseButton() {
		pControl.Use();
	}
	
	/// <summary>
	/// Closes the first-launch panel and starts the same 6-second banner creation used on later
	/// launches.
	/// </summary>
	public void TutorialOk() {
		windows[0].SetActive(true);
		windows[2].SetActive(false);

		StartCoroutine("CreateBanner", 6f);
	}
	
	//Wait for Ads singleton
	private IEnumerator CreateBanner(float waitTime) {
		// Creates the banner only once. After the wait, it shows the banner only if no overlay is
		// open and the camera is at 0; otherwise it hides it.
		if(StanAdmobAgent.banner == null) {
			StanAdmobAgent.banner = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.BANNER);
		}
		yield return new WaitForSeconds(waitTime);
		if(!menuWindow && !minigamesWindow && !onlineMinigamesWindow && !buildWindow && cManager.camPosition == 0) {
			xButton.SetActive(true);
			StanAdmobAgent.ShowBanner();
		} else {
			CloseAds();
		}
	}
}
