/*
 * Lets the player preview and buy the pet's headwear, glasses and costumes, keeping the chosen
 * numbers and owned flags in PlayerPrefs. Start must run first, since it sets the Resources
 * folders and reads the current numbers and owned flags. Opening swaps pInit's worn items for
 * preview copies loaded by kind and number. Each change step reloads one kind and records it in
 * itemID, so buying acts on the kind shown last and charges pInit.myMoney only for an item not yet
 * owned; every action ends by rewriting the four labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wardrobe : MonoBehaviour {

	public PlayerInit			pInit;
	public SkinnedMeshRenderer	SMR;
	public Text[]				wLabels;
	public int[]				boughtHeadwear;
	public int[]				boughtGlasses;
	public int[]				boughtCostumes;
	[HideInInspector]
	public int					headwearNum, glassesNum, costumeNum;
	[HideInInspector]
	public GameObject			tempHeadwear, tempGlasses, tempCostume;
	string						headwearPath, glassesPath, costumePath;
	int							itemID;
	int							newGame;

	void Start()
	{
		// GetInt gives 0 for a missing key, so when there is no NewGame flag the saved owned flags
		// are read; any other value wipes them to 0 instead.
		newGame = PlayerPrefs.GetInt("NewGame");

		headwearPath = "PetsObjects/PetsHeadwear/";
		glassesPath = "PetsObjects/PetsGlasses/";
		costumePath = "PetsObjects/PetsCostumes/";

		headwearNum = PlayerPrefs.GetInt("HeadwearNum");
		glassesNum = PlayerPrefs.GetInt("GlassesNum");
		costumeNum = PlayerPrefs.GetInt("CostumeNum");

		for(int x = 1; x <= boughtHeadwear.Length - 1; x++)
		{
			if(newGame == 0) boughtHeadwear[x] = PlayerPrefs.GetInt("BoughtHeadwear" + x);
			else PlayerPrefs.SetInt("BoughtHeadwear" + x, 0);
		}

		for(int y = 1; y <= boughtGlasses.Length - 1; y++)
		{
			if(newGame == 0) boughtGlasses[y] = PlayerPrefs.GetInt("BoughtGlasses" + y);
			else PlayerPrefs.SetInt("BoughtGlasses" + y, 0);
		}

		for(int z = 1; z <= boughtCostumes.Length - 1; z++)
		{
			if(newGame == 0) boughtCostumes[z] = PlayerPrefs.GetInt("BoughtCostume" + z);
			else PlayerPrefs.SetInt("BoughtCostume" + z, 0);
		}
	}

	/// <summary>
	/// The worn items are destroyed and replaced by previews of the current numbers, and itemID 0
	/// makes the labels describe the headwear first.
	/// </summary>
	public void OpenWardrobe()
	{
		Destroy(pInit.headwear);
		Destroy(pInit.glasses);
		Destroy(pInit.costumes);

		tempHeadwear = WearItem(headwearPath + "Headwear_" + headwearNum, pInit.headwearSlot);
		tempGlasses = WearItem(glassesPath + "Glasses_" + glassesNum, pInit.glassesSlot);
		tempCostume = WearItem(costumePath + "Costume_" + costumeNum, pInit.transform);
		ShowCostumeTexture();

		itemID = 0;
		ShowLabels();
	}

	public void ChangeHeadwear(int step)
	{
		itemID = 0;
		// The number is clamped to the array: with five headwear entries and number 4, a step of
		// +1 gives Clamp(5, 0, 4) = 4, so the last item is reloaded unchanged.
		headwearNum = Mathf.Clamp(headwearNum + step, 0, boughtHeadwear.Length - 1);
		Destroy(tempHeadwear);
		tempHeadwear = WearItem(headwearPath + "Headwear_" + headwearNum, pInit.headwearSlot);
		ShowLabels();
	}

	public void ChangeGlasses(int step)
	{
		itemID = 1;
		glassesNum = Mathf.Clamp(glassesNum + step, 0, boughtGlasses.Length - 1);
		Destroy(tempGlasses);
		tempGlasses = WearItem(glassesPath + "Glasses_" + glassesNum, pInit.glassesSlot);
		ShowLabels();
	}

	public void ChangeCostume(int step)
	{
		itemID = 2;
		costumeNum = Mathf.Clamp(costumeNum + step, 0, boughtCostumes.Length - 1);
		Destroy(tempCostume);
		tempCostume = WearItem(costumePath + "Costume_" + costumeNum, pInit.transform);
		ShowCostumeTexture();
		ShowLabels();
	}

	public void BuyItem()
	{
		if(itemID == 0)
		{
			Buy(boughtHeadwear, headwearNum, tempHeadwear, "Headwear");
		}
		else if(itemID == 1)
		{
			Buy(boughtGlasses, glassesNum, tempGlasses, "Glasses");
		}
		else
		{
			Buy(boughtCostumes, costumeNum, tempCostume, "Costume");
		}
		ShowLabels();
	}

	void Buy(int[] bought, int itemNum, GameObject item, string kind)
	{
		if(bought[itemNum] == 0)
		{
			if(pInit.myMoney >= ItemPrice(item))
			{
				pInit.myMoney -= ItemPrice(item);
				bought[itemNum] = 1;
				// Keys follow kind and number: buying costume 3 saves BoughtCostume3 = 1,
				// CostumeNum = 3 and CostumeString = Costume_3, and BoughtCostume is the same key
				// that Start reads.
				PlayerPrefs.SetInt("Bought" + kind + itemNum, 1);
				PlayerPrefs.SetInt(kind + "Num", itemNum);
				PlayerPrefs.SetString(kind + "String", kind + "_" + itemNum);
				PlayerPrefs.SetInt("MyMoney", pInit.myMoney);
			}
		}
		else
		{
			// An owned item is not charged again; it only becomes the saved choice.
			PlayerPrefs.SetInt(kind + "Num", itemNum);
			PlayerPrefs.SetString(kind + "String", kind + "_" + itemNum);
		}
	}

	GameObject WearItem(string path, Transform slot)
	{
		Object item = Resources.Load(path);
		if(item == null)
		{
			return null;
		}
		GameObject wornItem = Instantiate(item, slot.position, slot.rotation) as GameObject;
		wornItem.transform.parent = slot;
		return wornItem;
	}

	void ShowCostumeTexture()
	{
		if(tempCostume != null)
		{
			Material[] playerMats = SMR.materials;
			// The changed copy is put back through materials so that the renderer holds it; the
			// costume's texture goes into the _DecalTex slot of the first material.
			playerMats[0].SetTexture("_DecalTex", tempCostume.GetComponent<CostumeProps>().costume);
			SMR.materials = playerMats;
		}
	}

	int ItemPrice(GameObject item)
	{
		if(item == null) return 0;
		ItemProps iProps = item.GetComponent<ItemProps>();
		return iProps != null ? iProps.itemPrice : item.GetComponent<CostumeProps>().itemPrice;
	}

	float ItemSM(GameObject item)
	{
		if(item == null) return 0;
		ItemProps iProps = item.GetComponent<ItemProps>();
		return iProps != null ? iProps.itemSM : item.GetComponent<CostumeProps>().itemSM;
	}

	void ShowLabels()
	{
		if(itemID == 0)
		{
			// LManager's name arrays are indexed by the same number, so each must be at least as
			// long as the matching owned-array.
			ShowLabels(LManager.wHeadwear[headwearNum], boughtHeadwear[headwearNum], tempHeadwear);
		}
		else if(itemID == 1)
		{
			ShowLabels(LManager.wGlasses[glassesNum], boughtGlasses[glassesNum], tempGlasses);
		}
		else
		{
			ShowLabels(LManager.wCostumes[costumeNum], boughtCostumes[costumeNum], tempCostume);
		}
	}

	void ShowLabels(string itemName, int bought, GameObject item)
	{
		wLabels[0].text = itemName;
		if(bought == 0)
		{
			wLabels[1].text = LManager.gLabels[4] + ItemPrice(item);
		}
		else
		{
			wLabels[1].text = LManager.gLabels[6];
		}
		wLabels[2].text = LManager.gLabels[5] + ItemSM(item);
		wLabels[3].text = LManager.gLabels[8] + pInit.myMoney;
	}
}
