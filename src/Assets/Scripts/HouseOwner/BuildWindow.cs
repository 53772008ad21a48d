/*
 * Lets the player browse, buy and place three kinds of house furniture (fridge, bed, toilet). Each
 * item is picked by an index that selects a prefab under Resources, a localized name and a slot in
 * a bought-flag array. Start restores or resets the ownership saved in PlayerPrefs and places the
 * saved models in their slots. OpenBuilder chooses a category and swaps the placed model for a
 * preview. ChangeFurniture steps through that category's previews, BuyFurniture spends money and
 * saves the choice, and ApplyFurniture rebuilds the placed model from the saved index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildWindow : MonoBehaviour {

	public GUIManager		gManager;
	/// <summary>
	/// These paths are serialized, but Start overwrites all three with fixed Resources folders, so
	/// values set in the inspector have no effect.
	/// </summary>
	[SerializeField]
	string					fridgePath;
	[SerializeField]
	string					bedPath;
	[SerializeField]
	string					toiletPath;	
	public PlayerInit		pInit;
	/// <summary>
	/// Current index for each category. The same number builds the prefab name (e.g. Fridge_3),
	/// selects the bought flag and selects the localized name.
	/// </summary>
	[HideInInspector]
	public int				fridgeNum;
	[HideInInspector]
	public int				bedNum;
	[HideInInspector]
	public int				toiletNum;
	/// <summary>
	/// Ownership flags by index, where 0 means not bought. The array length sets how many variants
	/// can be selected, so Length-1 is the highest index and each index needs a matching prefab.
	/// </summary>
	public int[]			boughtFridge;
	public int[]			boughtBed;
	public int[]			boughtToilet;
	/// <summary>
	/// Preview models shown while browsing; they take the place of the placed h models.
	/// </summary>
	[HideInInspector]
	public GameObject		tempFridge, tempBed, tempToilet;
	FurnitureProps			fridgeProps, bedProps, toiletProps;
	/// <summary>
	/// Models placed in the house. OpenBuilder destroys one and ApplyFurniture recreates it.
	/// </summary>
	GameObject				hFridge, hBed, hToilet;
	public Transform		hFridgeSlot, hBedSlot, hToiletSlot;
	/// <summary>
	/// Category chosen by the last OpenBuilder call (0 fridge, 1 bed, 2 toilet); ChangeFurniture,
	/// BuyFurniture and ApplyFurniture branch on it.
	/// </summary>
	int						furnitureID;
	/// <summary>
	/// Value of the NewGame preference: 0 restores saved ownership, while any other value wipes it.
	/// </summary>
	int						newGame;

	void  Start() 
	{
		newGame = PlayerPrefs.GetInt("NewGame");
		
		fridgePath = "HouseObjects/Fridges/";
		bedPath = "HouseObjects/Beds/";
		toiletPath = "HouseObjects/Toilets/";
		
		// A missing key reads as 0, so a fresh save starts on variant 0 of each category.
		fridgeNum = PlayerPrefs.GetInt("FridgeNum");
		bedNum = PlayerPrefs.GetInt("BedNum");
		toiletNum = PlayerPrefs.GetInt("ToiletNum");

		if(newGame == 0)
		{		
			// Index 0 is never read from or written to PlayerPrefs, so its flag keeps the value
			// set in the inspector.
			for(int x = 1; x <= boughtFridge.Length - 1; x++)
			{
				boughtFridge[x] = PlayerPrefs.GetInt("BoughtFridge" + x);
			}
			
			for(int y = 1; y <= boughtBed.Length - 1; y++)
			{
				boughtBed[y] = PlayerPrefs.GetInt("BoughtBed" + y);
			}
			
			for(int z = 1; z <= boughtToilet.Length - 1; z++)
			{
				boughtToilet[z] = PlayerPrefs.GetInt("BoughtToilet" + z);
			}
		}
		else
		{
			// Only the saved keys are zeroed here; the arrays in memory keep their inspector
			// values for this session.
			for(int x = 1; x <= boughtFridge.Length - 1; x++)
			{
				PlayerPrefs.SetInt("BoughtFridge" + x, 0);
			}
			
			for(int y = 1; y <= boughtBed.Length - 1; y++)
			{
				PlayerPrefs.SetInt("BoughtBed" + y, 0);
			}
			
			for(int z = 1; z <= boughtToilet.Length - 1; z++)
			{
				PlayerPrefs.SetInt("BoughtToilet" + z, 0);
			}
		}

		// The path is the folder plus the index, e.g. fridgeNum 2 loads
		// HouseObjects/Fridges/Fridge_2. The model is spawned at the slot and parented to it.
		hFridge = Instantiate(Resources.Load(fridgePath + "Fridge_" + fridgeNum), hFridgeSlot.position, hFridgeSlot.rotation) as GameObject;
		hFridge.transform.parent = hFridgeSlot;
		hBed = Instantiate(Resources.Load(bedPath + "Bed_" + bedNum), hBedSlot.position, hBedSlot.rotation) as GameObject;
		hBed.transform.parent = hBedSlot;
		hToilet = Instantiate(Resources.Load(toiletPath + "Toilet_" + toiletNum), hToiletSlot.position, hToiletSlot.rotation) as GameObject;
		hToilet.transform.parent = hToiletSlot;

		gManager.guiLabels[23].text = LManager.gLabels[7];
	}

	/// <summary>
	/// fNum picks the category. The placed model is destroyed and a preview of the same index is
	/// spawned, and the labels show its name, usage time and either its price or the owned text.
	/// Any other fNum spawns nothing but still sets furnitureID.
	/// </summary>
	public void  OpenBuilder(int fNum) 
	{
		if(fNum == 0)
		{
			Destroy(hFridge);		
			tempFridge = Instantiate(Resources.Load(fridgePath + "Fridge_" + fridgeNum), hFridgeSlot.position, hFridgeSlot.rotation) as GameObject;
			tempFridge.transform.parent = hFridgeSlot;
			fridgeProps = tempFridge.GetComponent<FurnitureProps>();

			if(boughtFridge[fridgeNum] == 0)
			{
				gManager.guiLabels[21].text = LManager.gLabels[4] + fridgeProps.fPrice;
			}
			else
			{
				gManager.guiLabels[21].text = LManager.gLabels[29];
			}

			gManager.guiLabels[19].text = LManager.wFridge[fridgeNum];
			gManager.guiLabels[20].text = LManager.gLabels[30] + fridgeProps.fUsageTime;
		}
		else if(fNum == 1)
		{
			Destroy(hBed);
			tempBed = Instantiate(Resources.Load(bedPath + "Bed_" + bedNum), hBedSlot.position, hBedSlot.rotation) as GameObject;
			tempBed.transform.parent = hBedSlot;
			bedProps = tempBed.GetComponent<FurnitureProps>();

			if(boughtBed[bedNum] == 0)
			{
				gManager.guiLabels[21].text = LManager.gLabels[4] + bedProps.fPrice;
			}
			else
			{
				gManager.guiLabels[21].text = LManager.gLabels[29];
			}

			gManager.guiLabels[19].text = LManager.wBed[bedNum];
			gManager.guiLabels[20].text = LManager.gLabels[30] + bedProps.fUsageTime;
		}
		else if(fNum == 2)
		{
			Destroy(hToilet);
			tempToilet = Instantiate(Resources.Load(toiletPath + "Toilet_" + toiletNum), hToiletSlot.position, hToiletSlot.rotation) as GameObject;
			tempToilet.transform.parent = hToiletSlot;
			toiletProps = tempToilet.GetComponent<FurnitureProps>();

			if(boughtToilet[toiletNum] == 0)
			{
				gManager.guiLabels[21].text = LManager.gLabels[4] + toiletProps.fPrice;
			}
			else
			{
				gManager.guiLabels[21].text = LManager.gLabels[29];
			}

			gManager.guiLabels[19].text = LManager.wToilet[toiletNum];
			gManager.guiLabels[20].text = LManager.gLabels[30] + toiletProps.fUsageTime;
		}

		furnitureID = fNum;
		gManager.guiLabels[22].text = LManager.gLabels[8] + pInit.myMoney;
	}

	/// <summary>
	/// fNum is a step added to the current index of the category set by OpenBuilder, and the result
	/// is clamped. With 4 fridges at index 3, +1 gives 4, which clamps to 3; index 0 with -1 clamps
	/// to 0.
	/// </summary>
	public void  ChangeFurniture(int fNum) 
	{
		if(furnitureID == 0)
		{
			fridgeNum += fNum;
			
			if(fridgeNum <= 0)
			{
				fridgeNum = 0;
			}
			
			if(fridgeNum >= boughtFridge.Length - 1)
			{
				fridgeNum = boughtFridge.Length - 1;
			}
			
			// The old preview is destroyed first so only one preview occupies the slot.
			Destroy(tempFridge);
			
			tempFridge = Instantiate(Resources.Load(fridgePath + "Fridge_" + fridgeNum), hFridgeSlot.position, hFridgeSlot.rotation) as GameObject;
			tempFridge.transform.parent = hFridgeSlot;
			fridgeProps = tempFridge.GetComponent<FurnitureProps>();

			gManager.guiLabels[19].text = LManager.wFridge[fridgeNum];
			gManager.guiLabels[20].text = LManager.gLabels[30] + fridgeProps.fUsageTime;

			if(boughtFridge[fridgeNum] == 0)
			{
				gManager.guiLabels[21].text = LManager.gLabels[4] + fridgeProps.fPrice;
			}
			else
			{
				gManager.guiLabels[21].text = LManager.gLabels[29];
			}
		}
		else if(furnitureID == 1)
		{
			bedNum += fNum;
			
			if(bedNum <= 0)
			{
				bedNum = 0;
			}
			
			if(bedNum >= boughtBed.Length - 1)
			{
				bedNum = boughtBed.Length - 1;
			}
			
			Destroy(tempBed);
			
			tempBed = Instantiate(Resources.Load(bedPath + "Bed_" + bedNum), hBedSlot.position, hBedSlot.rotation) as GameObject;
			tempBed.transform.parent = hBedSlot;
			bedProps = tempBed.GetComponent<FurnitureProps>();

			gManager.guiLabels[19].text = LManager.wBed[bedNum];
			gManager.guiLabels[20].text = LManager.gLabels[30] + bedProps.fUsageTime;
		
			if(boughtBed[bedNum] == 0)
			{
				gManager.guiLabels[21].text = LManager.gLabels[4] + bedProps.fPrice;
			}
			else
			{
				gManager.guiLabels[21].text = LManager.gLabels[29];
			}
		}
		else if(furnitureID == 2)
		{
			toiletNum += fNum;
			
			if(toiletNum <= 0)
			{
				toiletNum = 0;
			}
			
			if(toiletNum >= boughtToilet.Length - 1)
			{
				toiletNum = boughtToilet.Length - 1;
			}
			
			
			Destroy(tempToilet);
			
			tempToilet = Instantiate(Resources.Load(toiletPath + "Toilet_" + toiletNum), hToiletSlot.position, hToiletSlot.rotation) as GameObject;
			tempToilet.transform.parent = hToiletSlot;
			toiletProps = tempToilet.GetComponent<FurnitureProps>();

			gManager.guiLabels[19].text = LManager.wToilet[toiletNum];
			gManager.guiLabels[20].text = LManager.gLabels[30] + toiletProps.fUsageTime;

			if(boughtToilet[toiletNum] == 0)
			{
				gManager.guiLabels[21].text = LManager.gLabels[4] + toiletProps.fPrice;
			}
			else
			{
				gManager.guiLabels[21].text = LManager.gLabels[29];
			}
		}
	}
	
	/// <summary>
	/// Acts on the previewed index of the current category. An unowned item is bought only if money
	/// covers the price: money is deducted, the flag is set, the labels refresh and the flag, index
	/// and money are saved. With too little money nothing changes. An owned item is just saved as
	/// the current choice, at no cost.
	/// </summary>
	public void  BuyFurniture() 
	{
		if(furnitureID == 0)
		{		
			if(boughtFridge[fridgeNum] == 0)
			{
				if(pInit.myMoney >= fridgeProps.fPrice)
				{
					pInit.myMoney -= fridgeProps.fPrice;				
					boughtFridge[fridgeNum] = 1;
					gManager.guiLabels[21].text = LManager.gLabels[29];
					gManager.guiLabels[22].text = LManager.gLabels[8] + pInit.myMoney;
					PlayerPrefs.SetInt("BoughtFridge" + fridgeNum, 1);
					PlayerPrefs.SetString("FridgeString", "Fridge_" + fridgeNum);
					PlayerPrefs.SetInt("FridgeNum", fridgeNum);
					PlayerPrefs.SetInt("MyMoney", pInit.myMoney);
				}
			}
			else
			{
				PlayerPrefs.SetString("FridgeString", "Fridge_" + fridgeNum);
				PlayerPrefs.SetInt("FridgeNum", fridgeNum);
			}
		}
		else if(furnitureID == 1)
		{		
			if(boughtBed[bedNum] == 0)
			{
				if(pInit.myMoney >= bedProps.fPrice)
				{
					pInit.myMoney -= bedProps.fPrice;				
					boughtBed[bedNum] = 1;
					gManager.guiLabels[21].text = LManager.gLabels[29];
					gManager.guiLabels[22].text = LManager.gLabels[8] + pInit.myMoney;
					PlayerPrefs.SetInt("BoughtBed" + bedNum, 1);
					PlayerPrefs.SetString("BedString", "Bed_" + bedNum);
					PlayerPrefs.SetInt("BedNum", bedNum);
					PlayerPrefs.SetInt("MyMoney", pInit.myMoney);
				}
			}
			else
			{
				PlayerPrefs.SetString("BedString", "Bed_" + bedNum);
				PlayerPrefs.SetInt("BedNum", bedNum);
			}
		}
		else if(furnitureID == 2)
		{		
			if(boughtToilet[toiletNum] == 0)
			{
				if(pInit.myMoney >= toiletProps.fPrice)
				{
					pInit.myMoney -= toiletProps.fPrice;	
					boughtToilet[toiletNum] = 1;
					gManager.guiLabels[21].text = LManager.gLabels[29];
					gManager.guiLabels[22].text = LManager.gLabels[8] + pInit.myMoney;
					PlayerPrefs.SetInt("BoughtToilet" + toiletNum, 1);
					PlayerPrefs.SetString("ToiletString", "Toilet_" + toiletNum);
					PlayerPrefs.SetInt("ToiletNum", toiletNum);
					PlayerPrefs.SetInt("MyMoney", pInit.myMoney);
				}
			}
			else
			{
				PlayerPrefs.SetString("ToiletString", "Toilet_" + toiletNum);
				PlayerPrefs.SetInt("ToiletNum", toiletNum);
			}
		}
	}

	/// <summary>
	/// Rebuilds the placed model from the index saved in PlayerPrefs rather than the browsed one.
	/// This means an unbought preview reverts to the last bought or chosen item.
	/// </summary>
	public void  ApplyFurniture() 
	{
		if(furnitureID == 0)
		{
			// Replacing the browsed index means the next OpenBuilder starts from the saved item.
			fridgeNum = PlayerPrefs.GetInt("FridgeNum");
			hFridge = Instantiate(Resources.Load(fridgePath + "Fridge_" + fridgeNum), hFridgeSlot.position, hFridgeSlot.rotation) as GameObject;
			hFridge.transform.parent = hFridgeSlot;
		}
		else if(furnitureID == 1)
		{
			bedNum = PlayerPrefs.GetInt("BedNum");
			hBed = Instantiate(Resources.Load(bedPath + "Bed_" + bedNum), hBedSlot.position, hBedSlot.rotation) as GameObject;
			hBed.transform.parent = hBedSlot;
		}
		else if(furnitureID == 2)
		{
			toiletNum = PlayerPrefs.GetInt("ToiletNum");
			hToilet = Instantiate(Resources.Load(toiletPath + "Toilet_" + toiletNum), hToiletSlot.position, hToiletSlot.rotation) as GameObject;
			hToilet.transform.parent = hToiletSlot;
		}
	}
}
