/*
 * Holds a networked pet's saved stats and looks. Start loads money, level, experience and needs
 * from PlayerPrefs and applies at most one level-up, and LateUpdate drains food, sleep and toilet
 * over time. SetupCharacter is sent by the spawner on the owning client. It reads the saved outfit
 * and broadcasts it through the buffered SetChar RPC, so every client, later joiners included,
 * puts the same items and textures on this pet and adds up its style bonus.
 */
using UnityEngine;

public class Online_01_PlayerInit : Photon.MonoBehaviour {
	
	public Online_01_GameManager oGM;

	[SerializeField]
	private TextMesh playerNameText;

	[HideInInspector]
	public int pLVL;

	public SkinnedMeshRenderer playerMesh;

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

	public Transform glassesSlot;

	public Transform headwearSlot;

	public int myMoney;

	[SerializeField]
	private Texture2D[] petTex;

	private string skinString;

	private string eyeString;

	private string glassesString;

	public string headwearString;

	private string costumeString;

	private Material[] playerMats;

	public GameObject[] wearableObjects;

	public GameObject headwear;

	public GameObject glasses;

	public GameObject costumes;
	
	public float foodParam;

	public float sleepParam;

	public float toiletParam;

	public float happinessParam;

	public float curExp;

	public float nextExp;

	public float styleM;
	
	private void Start()
	{
		// Ensures time runs at normal speed, since the need drains scale with Time.deltaTime.
		Time.timeScale = 1f;
		this.myMoney = PlayerPrefs.GetInt("MyMoney");
		this.pLVL = PlayerPrefs.GetInt("PlayerLVL");
		this.curExp = Mathf.RoundToInt(PlayerPrefs.GetFloat("CurExp"));
		this.nextExp = PlayerPrefs.GetFloat("NextExp");
		this.foodParam = PlayerPrefs.GetFloat("FoodParam");
		this.sleepParam = PlayerPrefs.GetFloat("SleepParam");
		this.toiletParam = PlayerPrefs.GetFloat("ToiletParam");
		this.happinessParam = PlayerPrefs.GetFloat("HappinessParam");
		// Level-up example: NextExp 100 and CurExp 120 raise the level, set CurExp to 0 and
		// NextExp to 140. Surplus experience is dropped, and at most one level is gained per load.
		if (this.curExp >= this.nextExp)
		{
			this.pLVL++;
			this.curExp = 0f;
			this.nextExp *= 1.4f;
			this.nextExp = Mathf.RoundToInt(this.nextExp);
			PlayerPrefs.SetInt("PlayerLVL", this.pLVL);
			PlayerPrefs.SetFloat("CurExp", this.curExp);
			PlayerPrefs.SetFloat("NextExp", this.nextExp);
			PlayerPrefs.SetInt("MyMoney", this.myMoney);
		}
	}

	private void LateUpdate()
	{
		// Runs on every copy of the pet in the scene, not only the owned one.
		this.DecreaseFood();
		this.DecreaseSleep();
		this.DecreaseToilet();
	}

	private void SetupCharacter()
	{
		// Only the owner reads its own prefs. The eight RPC arguments must stay in the same order
		// as SetChar's parameters.
		if (base.photonView.isMine)
		{
			this.eyeString = PlayerPrefs.GetString("EyeString");
			this.skinString = PlayerPrefs.GetString("SkinString");
			this.costumeString = PlayerPrefs.GetString("CostumeString");
			this.glassesString = PlayerPrefs.GetString("GlassesString");
			this.headwearString = PlayerPrefs.GetString("HeadwearString");
			string pName = PlayerPrefs.GetString("PlayerName");
			string gName = PlayerPrefs.GetString("GuildName");
			this.pLVL = PlayerPrefs.GetInt("PlayerLVL");
			object[] parameters = new object[]
			{
				this.headwearString,
				this.glassesString,
				this.costumeString,
				this.skinString,
				this.eyeString,
				pName,
				gName,
				this.pLVL
			};
			// AllBuffered keeps the call on the server, so clients that join later also dress this
			// pet.
			base.photonView.RPC("SetChar", PhotonTargets.AllBuffered, parameters);
			PhotonNetwork.playerName = pName;
			// Hands this pet's styleM to the game manager as the reward multiplier.
			this.oGM.sm = this.styleM;
		}
	}

	[RPC]
	private void SetChar(string hString, string gString, string cString, string sString, string eString, string pName, string gName, int lvl)
	{
		this.skinPath = "PetsTextures/PetsSkins/";
		this.eyePath = "PetsTextures/PetsEyes/";
		this.costumePath = "PetsObjects/PetsCostumes/";
		this.glassesPath = "PetsObjects/PetsGlasses/";
		this.headwearPath = "PetsObjects/PetsHeadwear/";
		this.petTex = new Texture2D[3];
		this.wearableObjects[0] = (Resources.Load(this.headwearPath + hString) as GameObject);
		this.wearableObjects[1] = (Resources.Load(this.glassesPath + gString) as GameObject);
		this.wearableObjects[2] = (Resources.Load(this.costumePath + cString) as GameObject);
		if (this.wearableObjects[0] != null)
		{
			this.headwear = (UnityEngine.Object.Instantiate(this.wearableObjects[0], this.headwearSlot.position, this.headwearSlot.rotation) as GameObject);
			this.headwear.transform.parent = this.headwearSlot;
			ItemProps itemProps = this.headwear.GetComponent<ItemProps>();
			this.styleM += itemProps.itemSM;
		}
		if (this.wearableObjects[1] != null)
		{
			this.glasses = (UnityEngine.Object.Instantiate(this.wearableObjects[1], this.glassesSlot.position, this.glassesSlot.rotation) as GameObject);
			this.glasses.transform.parent = this.glassesSlot;
			ItemProps itemProps = this.glasses.GetComponent<ItemProps>();
			this.styleM += itemProps.itemSM;
		}
		CostumeProps costumeProps = null;
		if (this.wearableObjects[2] != null)
		{
			this.costumes = (UnityEngine.Object.Instantiate(this.wearableObjects[2], base.transform.position, base.transform.rotation) as GameObject);
			this.costumes.transform.parent = base.transform;
			costumeProps = this.costumes.GetComponent<CostumeProps>();
			this.styleM += costumeProps.itemSM;
		}
		this.petTex[0] = (Resources.Load(this.skinPath + sString) as Texture2D);
		this.petTex[1] = (Resources.Load(this.eyePath + eString) as Texture2D);
		// With no costume the decal texture is set to null, which clears any earlier decal.
		this.petTex[2] = (costumeProps != null ? costumeProps.costume as Texture2D : null);
		// The edited materials array is assigned back so the renderer uses it. Index 0 takes the
		// skin plus the costume decal, and index 1 takes the eyes.
		this.playerMats = this.playerMesh.materials;
		this.playerMats[1].SetTexture("_MainTex", this.petTex[1]);
		this.playerMats[0].SetTexture("_MainTex", this.petTex[0]);
		this.playerMats[0].SetTexture("_DecalTex", this.petTex[2]);
		this.playerMesh.materials = this.playerMats;
		// Label reads name, onlineLabels[3] and the level on one line, then the guild name on the
		// next.
		this.playerNameText.text = pName + LManager.onlineLabels[3] + lvl + "\n" + gName;
	}

	private void DecreaseFood()
	{
		// Drains 0.3 per second, kept within 0 to 100; for example, 50 becomes 47 after 10 s.
		this.foodParam -= 0.3f * Time.deltaTime;
		this.foodParam = Mathf.Clamp(this.foodParam, 0f, 100f);
	}

	private void DecreaseSleep()
	{
		// Drains 0.15 per second, kept within 0 to 100.
		this.sleepParam -= 0.15f * Time.deltaTime;
		this.sleepParam = Mathf.Clamp(this.sleepParam, 0f, 100f);
	}

	private void DecreaseToilet()
	{
		// Drains 0.4 per second, the fastest of the three, kept within 0 to 100.
		this.toiletParam -= 0.4f * Time.deltaTime;
		this.toiletParam = Mathf.Clamp(this.toiletParam, 0f, 100f);
	}
}
