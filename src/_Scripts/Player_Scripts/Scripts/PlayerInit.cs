/*
 * Loads the player's saved state from PlayerPrefs at start, spawns the chosen headwear, glasses
 * and costume prefabs into their slots, and applies the skin, eye and costume decal textures to
 * the mesh materials. When a HUD exists, it shows level, name and guild, restores the four needs
 * values and levels the player up when stored experience reaches the threshold. Each Wear method
 * re-reads its own inventory string from PlayerPrefs and spawns the matching prefab, so the new
 * name must be saved to PlayerPrefs before calling them.
 */
using UnityEngine;

public class PlayerInit : MonoBehaviour {

	public GUIManager hud;
	[HideInInspector]
	public int pLVL;
	public SkinnedMeshRenderer playerMesh;

	/* All customizable properties */
	[SerializeField]
	private string skinPath;
	[SerializeField]
	private string eyePath;
	[SerializeField]
	private string costumePath;
	[SerializeField]
	private string glassesPath;
	[SerializeField]
	private string headwearPath;

	public Transform	glassesSlot;
	public Transform	headwearSlot;
	public int 	myMoney;

	[SerializeField]
	private Texture2D[] petTex;
	private string skinString;
	private string eyeString;
	private string glassesString;
	private string headwearString;
	private string costumeString;
	private Material[] 	playerMats;

	public GameObject[] wearableObjects;
	public GameObject headwear;
	public GameObject glasses;
	public GameObject costumes;

	/* All Paramaters */
	public float foodParam;
	public float sleepParam;
	public float toiletParam;
	public float happinessParam;

	/* EXP Paremetrs */
	public float curExp;
	public float nextExp;

	private CostumeProps costProps;

	void Start () {
		Time.timeScale = 1f;

		// Scenes with index 2 and above look up the HUD by tag; in earlier scenes hud keeps its
		// Inspector value, and the HUD block below runs only if it is non-null.
		if (Application.loadedLevel >= 2) { // HUD is for sure in 2-nd scene
			hud = GameObject.FindGameObjectWithTag("HUD").GetComponent<GUIManager>();
		}

		/* My Money */
		myMoney = PlayerPrefs.GetInt("MyMoney");

		/* Initilaizing all paths and materials */
		skinPath = "PetsTextures/PetsSkins/";
		eyePath = "PetsTextures/PetsEyes/";
		costumePath = "PetsObjects/PetsCostumes/";
		glassesPath = "PetsObjects/PetsGlasses/";
		headwearPath = "PetsObjects/PetsHeadwear/";
		// Slot 0 holds the skin, 1 the eyes and 2 the costume decal.
		petTex = new Texture2D[3];

		/* Strings from inventory */
		eyeString = PlayerPrefs.GetString("EyeString");
		skinString = PlayerPrefs.GetString("SkinString");
		costumeString = PlayerPrefs.GetString("CostumeString");
		glassesString = PlayerPrefs.GetString("GlassesString");
		headwearString = PlayerPrefs.GetString("HeadwearString");

		/* Levelling */
		pLVL = PlayerPrefs.GetInt("PlayerLVL");
		// Rounds saved experience to a whole number, so 12.6 becomes 13.
		curExp = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp"));
		nextExp = PlayerPrefs.GetFloat("NextExp");

		/* Getting all textures */
		wearableObjects[0] = Resources.Load(headwearPath + headwearString) as GameObject;
		wearableObjects[1] = Resources.Load(glassesPath + glassesString) as GameObject;
		wearableObjects[2] = Resources.Load(costumePath + costumeString) as GameObject;

		if (wearableObjects[0] != null) {
			headwear = (GameObject)Instantiate(wearableObjects[0], headwearSlot.position, headwearSlot.rotation);
			// Parenting to the slot makes the piece follow the slot as it moves.
			headwear.transform.parent = headwearSlot;
		}
		if (wearableObjects[1] != null) {
			glasses = (GameObject)Instantiate(wearableObjects[1], glassesSlot.position, glassesSlot.rotation);
			glasses.transform.parent = glassesSlot;
		}
		if (wearableObjects[2] != null) {
			costumes = (GameObject)Instantiate(wearableObjects[2], transform.position, transform.rotation);
			costumes.transform.parent = transform;
			/* Getting costume props */
			costProps = costumes.GetComponent<CostumeProps>();
		}

		/* Getting and setting the materials */
		petTex[0] = Resources.Load(skinPath + skinString) as Texture2D;
		petTex[1] = Resources.Load(eyePath + eyeString) as Texture2D;
		// Without a costume, the decal texture is set to null.
		petTex[2] = costProps != null ? costProps.costume as Texture2D : null;

		// Renderer.materials returns a copy of the array, so textures are set on the copy and then
		// assigned back.
		playerMats = playerMesh.materials;
		playerMats[1].SetTexture("_MainTex", petTex[1]);
		playerMats[0].SetTexture("_MainTex", petTex[0]);
		playerMats[0].SetTexture("_DecalTex", petTex[2]);
		
		playerMesh.materials = playerMats;

		/* Setting player name and level */
		if (hud != null) { // HUD is for sure in 2-nd scene, and only in second scene
			hud.guiLabels[16].text = pLVL.ToString();
			hud.guiLabels[17].text = PlayerPrefs.GetString("PlayerName");
			hud.guiLabels[18].text = PlayerPrefs.GetString("GuildName");

			/* Setting GUI hud parameters */
			foodParam = PlayerPrefs.GetFloat("FoodParam");
			sleepParam = PlayerPrefs.GetFloat("SleepParam");
			toiletParam = PlayerPrefs.GetFloat("ToiletParam");
			happinessParam = PlayerPrefs.GetFloat("HappinessParam");

			// At most one level is gained per start. With nextExp 100 and curExp 120, the level
			// goes up by one, curExp becomes 0 and nextExp becomes 140; the extra 20 is dropped.
			if (curExp >= nextExp) { // If current exp is >= nextExp
				pLVL++;
				curExp = 0f;
				nextExp = nextExp * 1.4f;
				nextExp = Mathf.RoundToInt(nextExp);

				hud.guiLabels[16].text = pLVL.ToString();

				/* Setting playerprefs values for level and exp */
				PlayerPrefs.SetInt("PlayerLVL", pLVL);
				PlayerPrefs.SetFloat("CurExp", curExp);
				PlayerPrefs.SetFloat("NextExp", nextExp);
				PlayerPrefs.SetInt("MyMoney", myMoney);
			}

			// The fill is curExp divided by nextExp, so 35 of 140 gives 0.25.
			hud.guiImages[0].fillAmount = ((curExp * 100 / nextExp) * 0.01f); // Changing level image
		} // End of if
	} // End of start func

	/// <summary>
	/// Reloads the saved headwear name and spawns that piece in the slot; nothing happens if no
	/// resource matches.
	/// </summary>
	public  void WearHeadwear() {
		headwearString = PlayerPrefs.GetString("HeadwearString");
		wearableObjects[0] = Resources.Load(headwearPath + headwearString) as GameObject;

		if (wearableObjects[0] != null) {
			headwear = (GameObject)Instantiate(wearableObjects[0], headwearSlot.position, headwearSlot.rotation);
			headwear.transform.parent = headwearSlot;
		}
	}

	public void WearGlasses() {
		glassesString = PlayerPrefs.GetString("GlassesString");
		wearableObjects[1] = Resources.Load(glassesPath + glassesString) as GameObject;
		
		if (wearableObjects[1] != null) {
			glasses = (GameObject)Instantiate(wearableObjects[1], glassesSlot.position, glassesSlot.rotation);
			glasses.transform.parent = glassesSlot;
		}
	}

	/// <summary>
	/// Also reapplies the stored skin and eye textures together with the new costume decal, because
	/// the whole materials array is replaced.
	/// </summary>
	public void WearCostume() {
		costumeString = PlayerPrefs.GetString("CostumeString");
		wearableObjects[2] = Resources.Load(costumePath + costumeString) as GameObject;

		if (wearableObjects[2] != null) {
			costumes = (GameObject)Instantiate(wearableObjects[2], transform.position, transform.rotation);
			costumes.transform.parent = transform;
			/* Getting costume props */
			costProps = costumes.GetComponent<CostumeProps>();

			/* Getting and setting the materials */
			petTex[2] = costProps.costume as Texture2D;
			
			playerMats = playerMesh.materials;
			playerMats[1].SetTexture("_MainTex", petTex[1]);
			playerMats[0].SetTexture("_MainTex", petTex[0]);
			playerMats[0].SetTexture("_DecalTex", petTex[2]);
			
			playerMesh.materials = playerMats;
		}
	}


} // End of Player Init
