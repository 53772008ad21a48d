/*
 * Runs the title screen, showing one panel from sections at a time. It previews a saved character,
 * offers a daily reward rolled once, and drives character creation, where a model, skin and eye
 * texture are chosen. Start fills labels from LManager and picks the first panel. Button handlers
 * switch panels and set menuSection, which Update reads to route Escape. PlayButton writes the
 * whole starting save to PlayerPrefs, including the NewGame and CamPos keys the camera script
 * reads, and then loads the next scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenu : MonoBehaviour {
	
	private TouchScreenKeyboard onScreenKeyboard;
	public RectTransform nameField;
	/// <summary>
	/// These are the reward amounts rolled in Start when no reward is recorded, and they stay 0
	/// otherwise. PlayButton also seeds a new save with them.
	/// </summary>
	int dailyCoins;
	float dailyExp;
	/// <summary>
	/// Local copy of the DailyReward preference. A value of 0 makes Start roll a reward and show
	/// the reward panel.
	/// </summary>
	int dailyRew;

	#region Public Variables
	//GUI Instances
	public Texture2D[] petTex;
	public Text[] buttonText;
	public GameObject[] sections;

	//Pet models
	public GameObject[] characterModels;

	//Player Mats
	public Material[] playerMats;

	//Input fields
	public InputField nameInput;
	public InputField guildInput;
	#endregion

	#region Private/Const Numerical
	/// <summary>
	/// True while the quit panel (sections[3]) is open over the main menu.
	/// </summary>
	bool saveWindow;
	[SerializeField] GameObject cButton;
	int gameStarted;
	/// <summary>
	/// 0 is the main menu, 1 is character creation and 2 is guild registration. Update uses this
	/// value to decide what Escape does.
	/// </summary>
	int menuSection;
	/// <summary>
	/// Holds the FirstLoad preference, which Start sets to 1 on the first run.
	/// </summary>
	int interstitialShowing;
	int soundDisabled;
	int shadowsEnabled;

	/// <summary>
	/// Current eye and skin indices. Both appear in texture paths, so the face texture depends on
	/// the skin as well.
	/// </summary>
	int eyeNum;
	int skinNum;
	int charModelNum;
	#endregion
	#region Public/Private String
	string skinString;
	string eyeString;
	string pName;
	string characterName;
	public string guildName;
	#endregion

	#region Private Variables
	//Player instances
	private GameObject curModel;
	private GameObject playerClone;
	private Material[] eyes;
	#endregion

	void Start(){
		// Forced to 1 so that WaitForSeconds in QuitGame runs at normal speed.
		Time.timeScale = 1;
		gameStarted = PlayerPrefs.GetInt("GameStarted");
		// Replaces any inspector array with three empty slots: [0] body, [1] face and [2] decal.
		// NewGame and ModelSelect fill them.
		petTex = new Texture2D[3];
		sections [0].SetActive(true);
		sections [1].SetActive (false);
		sections [2].SetActive (false);
		sections [3].SetActive (false);
		sections [4].SetActive(false);

		menuSection = 0;
		buttonText [0].text = LManager.gMenu [0];
		buttonText [1].text = LManager.gMenu [1];
		buttonText [2].text = LManager.gMenu [3];
		buttonText [3].text = LManager.gMenu [4];
		buttonText [4].text = LManager.gMenu [5];
		buttonText [5].text = LManager.gMenu [6];
		buttonText [6].text = LManager.gMenu [7];
		// Cleared so PlayButton can tell that no name was entered. buttonText[8] is later read as
		// the player name.
		buttonText [8].text = string.Empty;
		buttonText [9].text = LManager.gMenu [12];
		buttonText [10].text = LManager.gMenu [13];
		buttonText [11].text = LManager.gMenu [9];
		buttonText [12].text = LManager.gMenu [14];
		buttonText [14].text = LManager.gMenu [15];
		buttonText [7].text = LManager.gMenu [16];
		buttonText [15].text = LManager.gMenu [17];
		buttonText [17].text = LManager.gMenu [18];
		buttonText [18].text = LManager.gMenu [19];

		if (gameStarted == 1) {
			characterName = PlayerPrefs.GetString("CharacterName");
			// Preview of the saved character, loaded by name from Resources. Its PlayerController
			// is removed so only the model remains in the menu.
			playerClone = Instantiate(Resources.Load ("Characters/" + characterName), new Vector3(1, 0f, 2.3f), Quaternion.Euler(0, 200, 0)) as GameObject;
			Destroy(playerClone.GetComponent<PlayerController>());
			cButton.SetActive(true);
		}else{
			cButton.SetActive (false);
		}

		soundDisabled = PlayerPrefs.GetInt ("SoundDisabled");
		// A SoundDisabled value of 0 keeps full volume, and any other value mutes all audio.
		if(soundDisabled == 0){
			AudioListener.volume = 1;
		}else{
			AudioListener.volume = 0;
		}

		interstitialShowing = PlayerPrefs.GetInt ("FirstLoad");
		dailyRew = PlayerPrefs.GetInt ("DailyReward");

		if (interstitialShowing == 0) {
			PlayerPrefs.SetInt("FirstLoad", 1);
		}
		if (dailyRew == 0) {
			// Integer Range excludes its max, so experience is 25–100 and coins are 5–34. dailyRew
			// changes only locally here; DailyReward is saved when the reward is taken or the app
			// pauses with the panel open.
			dailyExp = Random.Range (25, 101);
			dailyCoins = Random.Range (5, 35);
			dailyRew = 1;
			buttonText[13].text = LManager.dailyReward[0] + "\n" + LManager.dailyReward[1] + dailyExp + "\n" + LManager.dailyReward[2] + dailyCoins + "\n\n" + LManager.dailyReward[3];
			sections [4].SetActive (true);
			sections [0].SetActive (false);
		}
		// Default guild label, used until the player registers a guild.
		guildName = LManager.gLabels [13];
	}

	void Update(){

		// On the main menu, Escape toggles the quit panel, but not while the reward panel is up.
		// In creation it returns to the menu like BackButton and also hides the name warning.
		// Other menuSection values ignore it.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(menuSection == 0 && saveWindow == false && !sections [4].activeSelf){
				saveWindow = true;
				sections[0].SetActive(false);
				sections [3].SetActive (true);
			}else if(menuSection == 0 && saveWindow == true){
				saveWindow = false;
				sections[0].SetActive(true);
				sections [3].SetActive (false);
			}else if(menuSection == 1){
				menuSection = 0;

				sections [0].SetActive (true);
				sections [1].SetActive (false);
				sections [5].SetActive (false);

				Destroy(curModel);
				if(playerClone != null){
					playerClone.SetActive(true);
				}
			}
		}
	}

	public void Quit(){
		GoogleMobileAd.ShowInterstitialAd();
		// Quitting waits two seconds after the ad request. StartCoroutine by name only works while
		// the string matches QuitGame.
		StartCoroutine("QuitGame",2.0f);
	}
	public void NewGame(){
		menuSection = 1;

		sections [0].SetActive (false);
		sections [1].SetActive (true);

		// Creation always starts on characterModels[0], which matches characterName Player_Bear
		// below.
		curModel = Instantiate(characterModels[0], new Vector3(0, 0.1f, 2), Quaternion.Euler (0,180,0)) as GameObject;

		charModelNum = 0;
		eyeNum = 0;
		skinNum = 0;

		SkinnedMeshRenderer playerChange = curModel.GetComponentInChildren<SkinnedMeshRenderer>();
		// Texture names are taken from the model's materials so PlayButton can save them even if
		// skin and eyes are never changed.
		playerMats = playerChange.materials;	
		petTex [0] = playerMats [0].GetTexture ("_MainTex") as Texture2D;
		petTex [1] = playerMats [1].GetTexture ("_MainTex") as Texture2D;
		petTex [2] = playerMats [0].GetTexture ("_DecalTex") as Texture2D;

		eyeString = petTex [1].name;
		skinString = petTex [0].name;
		characterName = "Player_Bear";

		// Opens the keyboard and moves the name field to the top. HideKeyboard moves it back to
		// the bottom.
		onScreenKeyboard = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.Default);
		TopNameField ();
		nameInput.Select ();

		if(!nameInput.IsActive())
			nameInput.ActivateInputField();

		if (playerClone != null) {
			// Hides the menu preview while the creation model is shown. BackButton and Escape show
			// it again.
			playerClone.SetActive (false);
		}
	}
	public void ContinueGame(){
		sections [0].SetActive (false);
		sections [2].SetActive (true);

		// Shows the loading panel and loads the scene without writing any save data, so the
		// existing save resumes.
		Application.LoadLevelAsync ("03_PocketTown");
	}

	public void ModelSelect(int modelNum){
		Destroy (curModel);

		// Each pick destroys the previous model and resets eye and skin to 0.
		curModel = Instantiate(characterModels[modelNum], new Vector3(0, 0.1f, 2), Quaternion.Euler (0,180,0)) as GameObject;
		charModelNum = modelNum;
		eyeNum = 0;
		skinNum = 0;

		SkinnedMeshRenderer playerChange = curModel.GetComponentInChildren<SkinnedMeshRenderer>();
		playerMats = playerChange.materials;	
		petTex [0] = playerMats [0].GetTexture ("_MainTex") as Texture2D;
		petTex [1] = playerMats [1].GetTexture ("_MainTex") as Texture2D;
		petTex [2] = playerMats [0].GetTexture ("_DecalTex") as Texture2D;
		eyeString = petTex [1].name;
		skinString = petTex [0].name;

		// This order must match characterModels and the prefab names under Resources/Characters
		// that Start loads. An index above 6 leaves characterName unchanged.
		if(charModelNum == 0){
			characterName = "Player_Bear";
		}else if(charModelNum == 1){
			characterName = "Player_Cat";
		}else if(charModelNum == 2){
			characterName = "Player_Dog";
		}else if(charModelNum == 3){
			characterName = "Player_Fox";
		}else if(charModelNum == 4){
			characterName = "Player_Panda";
		}else if(charModelNum == 5){
			characterName = "Player_Peng";
		}else if(charModelNum == 6){
			characterName = "Player_Rabbit";
		}
	}

	public void ChangeEyes(){

		SkinnedMeshRenderer playerChange = curModel.GetComponentInChildren<SkinnedMeshRenderer>();

		// Eyes wrap from 0 to 22 for most models and from 0 to 2 for model 4. For example, 22
		// wraps back to 0.
		if(charModelNum != 4){
			if(eyeNum == 22){
				eyeNum = 0;
			}else{
				eyeNum += 1;
			}
		}else if(charModelNum == 4){
			if(eyeNum == 2){
				eyeNum = 0;
			}else{
				eyeNum += 1;
			}
		}

		if(charModelNum == 0){
			// The path joins skin and eye numbers. For example, skinNum 1 and eyeNum 3 give
			// animal_ch_bear_face_1_3.
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_bear_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			eyeString = petTex [1].name;
		}else if(charModelNum == 1){
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_cat_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			eyeString = petTex [1].name;
		}else if(charModelNum == 2){
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_dog_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			eyeString = petTex [1].name;
			playerChange.materials = playerMats;
			eyeString = petTex [1].name;
		}else if(charModelNum == 3){
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_fox_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			eyeString = petTex [1].name;
		}else if(charModelNum == 4){
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_panda_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			eyeString = petTex [1].name;
		}else if(charModelNum == 5){
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_peng_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			eyeString = petTex [1].name;
		}else if(charModelNum == 6){
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_rabbit_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			eyeString = petTex [1].name;
		}
	}

	public void ChangeSkin(){

		SkinnedMeshRenderer playerChange = curModel.GetComponentInChildren<SkinnedMeshRenderer>();

		// Skin cycles 0→1→2→0, except on model 4, where skinNum stays 0 and the code below just
		// reloads its current textures.
		if(charModelNum != 4){
			if(skinNum == 2){
				skinNum = 0;
			}else{
				skinNum += 1;
			}
		}

		// Body and face are both reloaded because face textures are keyed by skin as well as eye.
		if(charModelNum == 0){
			petTex [0] = Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_bear_body_" + skinNum);
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_bear_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [0].SetTexture ("_MainTex", petTex [0]);
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			skinString = petTex [0].name;
			eyeString = petTex [1].name;
		}else if(charModelNum == 1){
			petTex [0] = Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_cat_body_" + skinNum);
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_cat_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [0].SetTexture ("_MainTex", petTex [0]);
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			skinString = petTex [0].name;
			eyeString = petTex [1].name;
		}else if(charModelNum == 2){
			petTex [0] = Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_dog_body_" + skinNum);
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_dog_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [0].SetTexture ("_MainTex", petTex [0]);
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			skinString = petTex [0].name;
			eyeString = petTex [1].name;
		}else if(charModelNum == 3){
			petTex [0] = Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_fox_body_" + skinNum);
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_fox_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [0].SetTexture ("_MainTex", petTex [0]);
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			skinString = petTex [0].name;
			eyeString = petTex [1].name;
		}else if(charModelNum == 4){
			petTex [0] = Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_panda_body_" + skinNum);
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_panda_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [0].SetTexture ("_MainTex", petTex [0]);
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			skinString = petTex [0].name;
			eyeString = petTex [1].name;
		}else if(charModelNum == 5){
			petTex [0] = Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_peng_body_" + skinNum);
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_peng_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [0].SetTexture ("_MainTex", petTex [0]);
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			skinString = petTex [0].name;
			eyeString = petTex [1].name;
		}else if(charModelNum == 6){
			petTex [0] = Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_rabbit_body_" + skinNum);
			petTex [1] = Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_rabbit_face_" + skinNum + "_" + eyeNum);
			playerMats = playerChange.materials;	
			playerMats [0].SetTexture ("_MainTex", petTex [0]);
			playerMats [1].SetTexture ("_MainTex", petTex [1]);
			playerChange.materials = playerMats;
			skinString = petTex [0].name;
			eyeString = petTex [1].name;
		}
	}

	public void BackButton(){
		menuSection = 0;

		sections [0].SetActive (true);
		sections [1].SetActive (false);

		Destroy (curModel);
		if(playerClone != null){
			playerClone.SetActive(true);
		}
	}
	
	public void PlayButton(){

		// An empty name shows the warning panel (sections[5]). WarningNameOk returns to creation
		// from there.
		if (buttonText [8].text == string.Empty) {
			sections [1].SetActive (false);
			sections [5].SetActive (true);
		} else {
			Destroy (curModel);

			sections [1].SetActive (false);
			sections [2].SetActive (true);

			pName = buttonText [8].text;
			// Writes the full starting save. NewGame = 1 makes the camera ignore these CamPos
			// values on first load, and GameStarted = 1 enables Continue and the preview next
			// time.
			PlayerPrefs.SetFloat ("PlayerPosX", 0);
			PlayerPrefs.SetFloat ("PlayerPosY", 0.1f);
			PlayerPrefs.SetFloat ("PlayerPosZ", 0);

			PlayerPrefs.SetFloat ("CamPosX", 0);
			PlayerPrefs.SetFloat ("CamPosY", 7);
			PlayerPrefs.SetFloat ("CamPosZ", -6);

			PlayerPrefs.SetFloat ("FoodParam", 100);
			PlayerPrefs.SetFloat ("SleepParam", 100);
			PlayerPrefs.SetFloat ("ToiletParam", 100);
			PlayerPrefs.SetFloat ("HappinessParam", 100);

			// Starting experience and coins equal this session's rolled reward, or 0 if none was
			// rolled.
			PlayerPrefs.SetFloat ("CurExp", dailyExp);
			PlayerPrefs.SetFloat ("NextExp", 100);

			PlayerPrefs.SetInt ("GameStarted", 1);
			// MeshNum and CharacterName record the chosen model. Start loads the menu preview by
			// CharacterName.
			PlayerPrefs.SetInt ("MeshNum", charModelNum);
			PlayerPrefs.SetInt ("PlayerLVL", 1);
			PlayerPrefs.SetInt ("MyMoney", dailyCoins);

			PlayerPrefs.SetString("EyeString", eyeString);
			PlayerPrefs.SetString("CostumeString", "Costume_0");
			PlayerPrefs.SetString("SkinString", skinString);
			PlayerPrefs.SetString ("PlayerName", pName);
			PlayerPrefs.SetString ("GuildName", guildName);
			PlayerPrefs.SetString ("CharacterName", characterName);

			PlayerPrefs.SetString ("HeadwearString", "Headwear_0");
			PlayerPrefs.SetString ("GlassesString", "Glasses_0");

			PlayerPrefs.SetInt ("FridgeNum", 0);
			PlayerPrefs.SetInt ("BedNum", 0);
			PlayerPrefs.SetInt ("ToiletNum", 0);
			PlayerPrefs.SetInt ("HeadwearNum", 0);
			PlayerPrefs.SetInt ("GlassesNum", 0);
			PlayerPrefs.SetInt ("CostumeNum", 0);
			PlayerPrefs.SetInt("NewGame", 1);
			
			Application.LoadLevelAsync ("03_PocketTown");
		}
	}
	
	public void SaveYes(){
		GoogleMobileAd.ShowInterstitialAd();
		// Same as Quit, but waits three seconds.
		StartCoroutine("QuitGame",3.0f);
	}
	public void SaveNo(){
		saveWindow = false;
		sections[0].SetActive(true);
		sections [3].SetActive (false);
	}

	public void TakeDailyReward(){
		// Adds the rolled amounts to the saved totals. Setting DailyReward to 1 stops Start from
		// rolling again while it stays 1.
		int coins = PlayerPrefs.GetInt ("MyMoney") + dailyCoins;
		float exp = PlayerPrefs.GetFloat("CurExp") + dailyExp;

		PlayerPrefs.SetInt ("MyMoney", coins);
		PlayerPrefs.SetFloat("CurExp", exp);
		PlayerPrefs.SetInt ("DailyReward", 1);

		sections [4].SetActive (false);
		sections [0].SetActive (true);
	}

	public void HideKeyboard(){
		// Returns the name field to bottom centre, 128 units above its anchor. Once the keyboard
		// reports done, its text is copied into the name field.
		nameField.anchorMin = new Vector2 (0.5f, 0);
		nameField.anchorMax = new Vector2 (0.5f, 0);
		nameField.anchoredPosition = new Vector2 (0, 128);
		if (onScreenKeyboard != null && onScreenKeyboard.done && TouchScreenKeyboard.isSupported) {
			nameInput.text = onScreenKeyboard.text;
			onScreenKeyboard.active = false;
		}
	}

	public void TopNameField(){
		// Anchors the field at top centre, 128 units below the anchor.
		nameField.anchorMin = new Vector2 (0.5f, 1);
		nameField.anchorMax = new Vector2 (0.5f, 1);
		nameField.anchoredPosition = new Vector2 (0, -128);
	}

	public void RateGameButton(){
		// Opens a store page on Android, Windows Phone or iPhone. Other platforms do nothing.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("market://details?id=com.galvaVex.CutePocketPets3D");
			return;
		} else if (Application.platform == RuntimePlatform.WP8Player) {
			Application.OpenURL ("http://www.windowsphone.com/s?appid=YOUR_WINDOWS_PHONE_APP_ID");
			return;
		}else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL("itms-apps://itunes.com/apps/Cute-Pocket-Pets-3D");
			return;
		}
	}

	public void RegisterGuild(){
		onScreenKeyboard = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.Default);
		sections [6].SetActive (true);
		sections [0].SetActive (false);
		// While menuSection is 2, Update ignores Escape.
		menuSection = 2;

		guildInput.Select ();
		
		if(!guildInput.IsActive())
			guildInput.ActivateInputField();
	}

	public void HideRegisterGuild(){
		sections [6].SetActive (false);
		sections [0].SetActive (true);

		// Reads the guild name from buttonText[16]. An empty entry falls back to the default
		// label, and the result is saved at once.
		guildName = buttonText [16].text;
		if (guildName == string.Empty) {
			guildName = LManager.gLabels[13];
		}
		PlayerPrefs.SetString ("GuildName", guildName);
		menuSection = 0;
	}

	public void HideRegisterGuildKeyboard(){
		// Copies the keyboard text into the guild field once typing is done.
		if (onScreenKeyboard != null && onScreenKeyboard.done && TouchScreenKeyboard.isSupported) {
			guildInput.text = onScreenKeyboard.text;
			onScreenKeyboard.active = false;
		}
	}

	IEnumerator QuitGame(float waitTime){
		// Waits in scaled time, which Start set to 1, and then quits.
		yield return new WaitForSeconds(waitTime);
		Application.Quit ();
	}

	void OnApplicationPause(bool pause){
		// Pausing while the reward panel is open grants the reward the same way TakeDailyReward
		// does and returns to the main menu.
		if (pause && sections [4].activeSelf) {
			int coins = PlayerPrefs.GetInt ("MyMoney") + dailyCoins;
			float exp = PlayerPrefs.GetFloat("CurExp") + dailyExp;

			PlayerPrefs.SetFloat("CurExp", exp);
			PlayerPrefs.SetInt ("MyMoney", coins);
			PlayerPrefs.SetInt ("DailyReward", 1);
			
			sections [4].SetActive (false);
			sections [0].SetActive (true);
		}
	}

	public void WarningNameOk(){
		// Returns from the empty-name warning to character creation.
		sections [1].SetActive (true);
		sections [5].SetActive (false);
	}
}
