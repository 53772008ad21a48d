/*
 * Restores the pet's saved state from PlayerPrefs when it enters this minigame scene. That state
 * is money, level and experience, the skin and eye textures, and the headwear, glasses and
 * costume, which are loaded from Resources by their saved names. The itemSM of each equipped item
 * is summed into styleM and handed to the referee through mGUI, and the textures are written into
 * the pet's materials. Start needs mGUI to be set already, which the spawner does right after
 * instantiating the pet. Each frame the food, sleep and toilet meters drain, and one that reaches
 * 1 outside a running game pauses time and opens the warning panel.
 */
using UnityEngine;

public class Minigame_04_Player_Init : MonoBehaviour 
{
	/// <summary>
	/// Assigned by Minigame_04_Player_Spawner straight after Instantiate, before this component's
	/// Start runs. Start reads it many times.
	/// </summary>
	public Minigame_04_GUI mGUI;
	// LVL
	[HideInInspector]
	public int pLVL;

	[SerializeField]
	private SkinnedMeshRenderer playerMesh;
	[SerializeField]
	private string skinPath,eyePath,costumePath,glassesPath,headwearPath;

	// Slots
	public Transform glassesSlot,headwearSlot;

	// Counters
	public int myMoney;

	// My textures
	[SerializeField]
	private Texture2D[] petTex;
	/// <summary>
	/// Item names read from PlayerPrefs in Start and appended to the folder paths to build the
	/// Resources.Load paths.
	/// </summary>
	private string skinString,eyeString,glassesString,headwearString,costumeString;

	// My materials
	private Material[] playerMats;

	// My accessories
	public GameObject[] wearableObjects;
	public GameObject headwear,glasses,costumes;
	
	/// <summary>
	/// Need meters kept between 0 and 100. Minigame_04_GUI saves food, sleep and toilet back when
	/// the scene is left.
	/// </summary>
	public float foodParam,sleepParam,toiletParam,happinessParam;

	/// <summary>
	/// Rounded to a whole number on load. The GUI adds the round's experience to it, and ExpChange
	/// turns it into levels.
	/// </summary>
	public float curExp;
	[HideInInspector]
	public float nextExp;

	ItemProps hwProps, glProps;
	CostumeProps costProps;
	/// <summary>
	/// Starts from its serialized value and gains the itemSM of each item equipped in Start.
	/// </summary>
	public float styleM;

	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh save starts with no money.
		myMoney = PlayerPrefs.GetInt("MyMoney");
		// Paths
		skinPath = "PetsTextures/PetsSkins/";
		eyePath = "PetsTextures/PetsEyes/";
		costumePath = "PetsObjects/PetsCostumes/";
		glassesPath = "PetsObjects/PetsGlasses/";
		headwearPath = "PetsObjects/PetsHeadwear/";
		
		// Textures
		petTex = new Texture2D[3];
		
		// Strings
		eyeString = PlayerPrefs.GetString("EyeString");
		skinString = PlayerPrefs.GetString("SkinString");
		costumeString = PlayerPrefs.GetString("CostumeString");
		glassesString = PlayerPrefs.GetString("GlassesString");
		headwearString = PlayerPrefs.GetString("HeadwearString");

		// LVL Init
		pLVL = PlayerPrefs.GetInt("PlayerLVL");
		curExp = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp"));
		nextExp = PlayerPrefs.GetFloat("NextExp");
		
		// Index 0 is headwear, 1 is glasses and 2 is costume. Resources.Load returns null when no
		// asset matches, and each block below is skipped for a null entry.
		wearableObjects[0] = Resources.Load(headwearPath+headwearString) as GameObject;
		wearableObjects[1] = Resources.Load(glassesPath+glassesString) as GameObject;
		wearableObjects[2] = Resources.Load(costumePath+costumeString) as GameObject;
		
		if (wearableObjects[0] != null)
		{
			// Spawned at the slot's pose and parented to it, so it moves with the slot.
			headwear = Instantiate(wearableObjects[0],headwearSlot.position,headwearSlot.rotation) as GameObject;
			headwear.transform.parent = headwearSlot;
			hwProps = headwear.GetComponent<ItemProps>();
			// The prefab is expected to carry ItemProps, and its itemSM adds to the style
			// multiplier.
			styleM += hwProps.itemSM;
		}
		
		if (wearableObjects[1] != null)
		{
			glasses = Instantiate(wearableObjects[1],glassesSlot.position,glassesSlot.rotation) as GameObject;
			glasses.transform.parent = glassesSlot;
			glProps = glasses.GetComponent<ItemProps>();
			styleM += glProps.itemSM;
		}
		
		if (wearableObjects[2] != null)
		{
			// The costume is attached to the pet's own transform rather than to a slot.
			costumes = Instantiate(wearableObjects[2],transform.position,transform.rotation) as GameObject;
			costumes.transform.parent = gameObject.transform;
			costProps = costumes.GetComponent<CostumeProps>();
			styleM += costProps.itemSM;
		}
		
		// Assigned once, after all three items are summed. The Wear methods do not touch styleM,
		// so later item changes leave this value as it is.
		mGUI.minigameObject.styleMultiplier = styleM;
		
		// Textures
		petTex[0] = Resources.Load(skinPath+skinString) as Texture2D;
		petTex[1] = Resources.Load(eyePath+eyeString) as Texture2D;
		// With no costume the decal texture is null, which clears _DecalTex on material 0.
		petTex[2] = costProps != null ? costProps.costume as Texture2D : null;


		
		// Materials
		playerMats = playerMesh.materials;
		playerMats[1].SetTexture("_MainTex",petTex[1]);
		playerMats[0].SetTexture("_MainTex",petTex[0]);
		playerMats[0].SetTexture("_DecalTex",petTex[2]);
		playerMesh.materials = playerMats;
		
		
		mGUI.gLabels[0].text = pLVL.ToString();
		mGUI.gLabels[1].text = PlayerPrefs.GetString("PlayerName");
		mGUI.gLabels[2].text = PlayerPrefs.GetString("GuildName");
		// An empty guild name is replaced with the fallback text from LManager.
		if (mGUI.gLabels[2].text == string.Empty)
		{
			mGUI.gLabels[2].text = LManager.gLabels[13];
		}
		
		
		foodParam = PlayerPrefs.GetFloat("FoodParam");
		sleepParam = PlayerPrefs.GetFloat("SleepParam");
		toiletParam = PlayerPrefs.GetFloat("ToiletParam");
		happinessParam = PlayerPrefs.GetFloat("HappinessParam");
		// Experience the GUI added at the end of the last round is only applied to the level here,
		// once per load, and the bar gets its first fill.
		ExpChange ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Each drain is scaled by Time.deltaTime, so the meters freeze while Time.timeScale is 0.
		DecreaseFood();
		DecreaseSleep();
		DecreaseToilet();
	}
	
	public void ExpChange()
	{
		// Applies at most one level per call. For example, nextExp 100 becomes 140, and then 196
		// at the following level. The new level, the zeroed experience and the money are saved at
		// once.
		if (curExp >= nextExp)
		{
			pLVL+=1;
			curExp = 0;
			nextExp *= 1.4f;
			nextExp = Mathf.RoundToInt(nextExp);
			mGUI.gLabels[0].text = pLVL.ToString();
			PlayerPrefs.SetInt("PlayerLVL",pLVL);
			PlayerPrefs.SetFloat("CurExp", curExp);
			PlayerPrefs.SetFloat("NextExp",nextExp);
			PlayerPrefs.SetInt("MyMoney", myMoney);
		} 
		// Bar fraction: curExp 50 with nextExp 200 gives 50*100/200*0.01 = 0.25.
		mGUI.gImages[0].fillAmount = (curExp*100/nextExp)*0.01f;
	}
	
	//FOOD
	private void DecreaseFood()
	{
		// Drains 0.3 per second, so a full meter of 100 reaches 1 after about 330 seconds of
		// unpaused play.
		foodParam -= 0.3f*Time.deltaTime;
		foodParam = Mathf.Clamp(foodParam,0,100);
		
		// The meter is held at 1, so while no game is in progress this block runs again every
		// frame until the meter rises above 1.
		if (foodParam <= 1 && !mGUI.gameInProgress)
		{
			Time.timeScale = 0;
			foodParam = 1;
			mGUI.warningWindow=true;
			mGUI.gLabels[17].text = LManager.gLabels[22];
			mGUI.panels[5].SetActive(true);
			mGUI.panels[0].SetActive(false);
			mGUI.panels[7].SetActive(false);
		}
	}
	
	//SLEEP
	private void DecreaseSleep()
	{
		// Half the food rate, so 100 falls to 1 in about 660 seconds.
		sleepParam -= 0.15f*Time.deltaTime;
		sleepParam = Mathf.Clamp(sleepParam,0,100);
		
		if (sleepParam <= 1 && !mGUI.gameInProgress)
		{
			Time.timeScale = 0;
			sleepParam = 1;
			mGUI.warningWindow=true;
			mGUI.gLabels[17].text = LManager.gLabels[23];
			mGUI.panels[5].SetActive(true);
			mGUI.panels[0].SetActive(false);
			mGUI.panels[7].SetActive(false);
		}
	}
	
	//TOILET
	private void DecreaseToilet()
	{
		// The fastest drain, so 100 falls to 1 in about 247 seconds.
		toiletParam-=0.4f*Time.deltaTime;
		toiletParam = Mathf.Clamp(toiletParam,0,100);
		
		if (toiletParam <= 1 && !mGUI.gameInProgress)
		{
			Time.timeScale = 0;
			toiletParam = 1;
			mGUI.warningWindow=true;
			mGUI.gLabels[17].text = LManager.gLabels[24];
			mGUI.panels[5].SetActive(true);
			mGUI.panels[0].SetActive(false);
			mGUI.panels[7].SetActive(false);
		}
	}
	
	/// <summary>
	/// Reloads the glasses named in PlayerPrefs and parents a new instance to glassesSlot. Unlike
	/// Start, it leaves glProps and styleM unchanged.
	/// </summary>
	public void WearGlasses()
	{
		glassesString = PlayerPrefs.GetString("GlassesString");
		wearableObjects[1] = Resources.Load(glassesPath+glassesString) as GameObject;
		if (wearableObjects[1] != null)
		{
			glasses = Instantiate(wearableObjects[1],glassesSlot.position,glassesSlot.rotation) as GameObject;
			glasses.transform.parent = glassesSlot;
		}
	}
	
	/// <summary>
	/// Same steps as WearGlasses for headwear: it reads the saved name, loads the prefab and
	/// parents a new instance to headwearSlot.
	/// </summary>
	public void WearHeadwear()
	{
		headwearString = PlayerPrefs.GetString("HeadwearString");
		wearableObjects[0] = Resources.Load(headwearPath+headwearString) as GameObject;
		if (wearableObjects[0] != null)
		{
			headwear = Instantiate(wearableObjects[0],headwearSlot.position,headwearSlot.rotation) as GameObject;
			headwear.transform.parent = headwearSlot;
		}
	}
}
