using UnityEngine;
using Xunit;

public class TownTests
{
	[Fact]
	public void ThePetAppearsDressedWithItsNameTutorialThenBanner()
	{
		Play.NewPet("Tom", 2);
		PlayerInit pet = Play.Pet;
		// The door, where every new pet appears.
		Assert.Equal(new Vector3(0, 0, -7), pet.transform.position);
		Material[] mats = pet.playerMesh.materials;
		Assert.Equal("animal_ch_dog_body_0", mats[0].GetTexture("_MainTex").name);
		Assert.Equal("costume_0", mats[0].GetTexture("_DecalTex").name);
		Assert.Contains("UseHint", Play.Look());
		Play.Do("click GUIManager.TutorialOk", "wait 6.1");
		string look = Play.Look();
		Assert.Contains("PlayerName: Tom", look);
		Assert.Contains("GuildName: No Guild", look);
		Assert.Contains("Level: 1", look);
		Assert.Contains("Ad: banner", look);
		Play.Do("click GUIManager.HideAds");
		Assert.DoesNotContain("Ad: banner", Play.Look());
		// A hidden banner comes back after 45 seconds.
		Play.Do("wait 45");
		Assert.Contains("Ad: banner", Play.Look());
	}

	[Fact]
	public void ALaterVisitWearsTheSavedItemsAndLevelsUp()
	{
		Play.NewPet();
		PlayerPrefs.SetString("HeadwearString", "Headwear_2");
		PlayerPrefs.SetFloat("CurExp", 120);
		// Prefs are kept, so the values set above are what the next run loads.
		Play.NewRun(clearPrefs: false);
		Play.Do("wait 2", "click MainMenu.ContinueGame", "wait 1");
		Assert.Equal("Headwear_2(Clone)", Play.Pet.headwear.name);
		Assert.Equal(Play.Pet.headwearSlot, Play.Pet.headwear.transform.parent);
		Assert.Contains("Level: 2", Play.Look());
		// With CurExp 120 the pet reaches level 2, and the next threshold is 140.
		Assert.Equal(140, PlayerPrefs.GetFloat("NextExp"));
		Assert.DoesNotContain("UseHint", Play.Look());
	}

	[Fact]
	public void TheJoystickWalksThePetAndTheCameraFollows()
	{
		Play.NewPet();
		Play.Walk("Vertical", 3);
		Play.Walk("Horizontal", -24);
		// From the door at (0, 0, -7): 3 up gives z = -4, then 24 left gives x = -24.
		Assert.InRange(Vector3.Distance(new Vector3(-24, 0, -4), Play.Pet.transform.position), 0, 0.001f);
		Play.Do("wait 3");
		Vector3 camera = Camera.main.transform.position;
		// After 3 seconds the camera rests 7 above and 6 behind the pet: -4 - 6 = -10.
		Assert.Equal(new Vector3(-24, 7, -10), new Vector3(Mathf.RoundToInt(camera.x), Mathf.RoundToInt(camera.y), Mathf.RoundToInt(camera.z)));
	}

	[Fact]
	public void NeedsFallOverTime()
	{
		Play.NewPet();
		Play.Do("click GUIManager.TutorialOk");
		float food = Play.Pet.foodParam, toilet = Play.Pet.toiletParam;
		Play.Do("wait 10");
		// Over 10 seconds food falls by about 3 and toilet by about 4, that is 0.3 and 0.4 a
		// second.
		Assert.InRange(food - Play.Pet.foodParam, 2.9f, 3.1f);
		Assert.InRange(toilet - Play.Pet.toiletParam, 3.9f, 4.1f);
		// The bar fill is the need divided by 100, e.g. 97 shows "0.97".
		Assert.Contains("FoodBar: image fill " + (Play.Pet.foodParam * 0.01f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), Play.Look());
	}

	[Fact]
	public void FridgeBedAndToiletRefillTheNeeds()
	{
		Play.NewPet();
		Play.WalkFromTheDoor(-4, 5.9f);
		Play.Pet.foodParam = 50;
		Play.Do("click GUIManager.UseButton", "wait 1");
		// Using the fridge moves the pet to its spot at z = 6.
		Assert.Equal(new Vector3(-4, 0, 6), Play.Pet.transform.position);
		Assert.True(Play.Pet.GetComponent<PlayerController>().busyState[0]);
		Assert.InRange(Play.Pet.foodParam, 55, 60);
		Play.Do("click GUIManager.UseButton", "wait 0.1");
		Assert.False(Play.Pet.GetComponent<PlayerController>().busyState[0]);
		float food = Play.Pet.foodParam;
		Play.Do("wait 1");
		Assert.True(Play.Pet.foodParam < food);

		// From the fridge at (-4, 6) to (3.5, 4.4), beside the bed.
		Play.Walk("Horizontal", 7.5f);
		Play.Walk("Vertical", -1.6f);
		Play.Pet.sleepParam = 70;
		Play.Do("click GUIManager.UseButton", "wait 1.5");
		Assert.Equal(new Vector3(3.5f, 0.5f, 6), Play.Pet.transform.position);
		Play.Do("wait 2");
		Assert.InRange(Play.Pet.sleepParam, 99.9f, 100);
		Assert.Equal(new Vector3(2.2f, 0, 6), Play.Pet.transform.position);

		// From the bed exit at (2.2, 6) to (4, -1), the toilet.
		Play.Walk("Horizontal", 1.8f);
		Play.Walk("Vertical", -7);
		Play.Pet.toiletParam = 20;
		Play.Do("click GUIManager.UseButton", "wait 1", "key Escape", "wait 0.1");
		Assert.Equal(new Vector3(4, 0, -1), Play.Pet.transform.position);
		Assert.InRange(Play.Pet.toiletParam, 25, 35);
		// Escape while on the toilet must not open the save question it opens in town.
		Assert.DoesNotContain("SaveQuestion", Play.Look());
	}

	[Fact]
	public void TheWardrobeTriesBuysAndKeepsOnlyWhatWasBought()
	{
		Play.NewPet();
		Play.WalkFromTheDoor(-4, -0.1f);
		Play.Pet.myMoney = 30;
		Play.Do("click GUIManager.UseButton");
		Assert.Contains("ItemName: Without headgear", Play.Look());
		Assert.Contains("ItemPrice: Equip", Play.Look());
		// A price of 40 is more than the 30 held, so nothing is bought.
		Play.Do("click Wardrobe.ChangeHeadwear 2", "click Wardrobe.BuyItem");
		Assert.Contains("ItemName: Sorcerer's capp", Play.Look());
		Assert.Contains("ItemPrice: Buy for: 40", Play.Look());
		Assert.Equal(0, PlayerPrefs.GetInt("BoughtHeadwear2"));
		// This item costs 20, leaving 10 of the 30.
		Play.Do("click Wardrobe.ChangeHeadwear -1", "click Wardrobe.BuyItem");
		Assert.Contains("ItemPrice: Equip", Play.Look());
		Assert.Contains("WardrobeMoney: Money: 10", Play.Look());
		Assert.Equal(10, PlayerPrefs.GetInt("MyMoney"));
		Assert.Equal("Headwear_1", PlayerPrefs.GetString("HeadwearString"));
		Play.Do("click Wardrobe.ChangeCostume 3");
		Assert.Contains("ItemStyle: Style multiplier: x1.3", Play.Look());
		Assert.Equal("costume_3", Play.Pet.playerMesh.materials[0].GetTexture("_DecalTex").name);
		// Closing keeps only what was bought. The costume that was only tried goes back to
		// costume_0.
		Play.Do("click GUIManager.CloseWardrobe", "wait 0.1");
		Assert.Equal("Headwear_1(Clone)", Play.Pet.headwear.name);
		Assert.Equal("costume_0", Play.Pet.playerMesh.materials[0].GetTexture("_DecalTex").name);
		Assert.Single(GameObject.FindGameObjectWithTag("Player").GetComponentsInChildren<CostumeProps>());
		Assert.DoesNotContain("ItemName", Play.Look());
	}

	[Fact]
	public void FurnitureIsBrowsedBoughtAndKeptOnlyWhenBought()
	{
		Play.NewPet();
		Play.Pet.myMoney = 50;
		Play.Do("click GUIManager.TutorialOk", "click GUIManager.OpenMenu", "click GUIManager.ShowBuildMenu", "click GUIManager.ChangeFurniture 0");
		Assert.Contains("FurnitureName: Little old fridge", Play.Look());
		Assert.Contains("FurniturePrice: Apply", Play.Look());
		// This fridge costs 30 of the 50. The next one costs 60, more than the 20 left, so the
		// slot still holds one fridge.
		Play.Do("click BuildWindow.ChangeFurniture 1", "click BuildWindow.BuyFurniture");
		Assert.Contains("FurniturePrice: Apply", Play.Look());
		Assert.Contains("BuilderMoney: Money: 20", Play.Look());
		Assert.Equal(1, PlayerPrefs.GetInt("FridgeNum"));
		Play.Do("click BuildWindow.ChangeFurniture 1", "click BuildWindow.BuyFurniture");
		Assert.Contains("FurniturePrice: Buy for: 60", Play.Look());
		Play.Do("key Escape");
		Assert.Equal("Fridge_1(Clone)", GameObject.Find("FridgeSlot").transform.GetChild(0).name);
		Assert.Equal(1, GameObject.Find("FridgeSlot").transform.childCount);
		// The toilet is browsed but not bought, so the slot and the walls keep their old items.
		Play.Do("click GUIManager.ChangeFurniture 2", "click BuildWindow.ChangeFurniture 3", "click GUIManager.CloseBuild");
		Assert.Equal("Toilet_0(Clone)", GameObject.Find("ToiletSlot").transform.GetChild(0).name);
		Assert.Equal("wall_0", GameObject.Find("House").GetComponent<MeshRenderer>().materials[0].name);
	}

	[Fact]
	public void MenusShowMinigamesAndWarnWhenANeedIsLow()
	{
		Play.NewPet();
		Play.Do("click GUIManager.TutorialOk", "click GUIManager.OpenMenu");
		Assert.Contains("MinigamesLabel: Singleplayer / Minigames", Play.Look());
		Play.Do("click GUIManager.ShowMinigames", "click GUIManager.ChooseMinigame 2");
		Assert.Contains("Minigame5: Magic Squares", Play.Look());
		Assert.Contains("Description: Game rules: /  Catch the coins into a box. Use joystick for moving", Play.Look());
		Assert.Contains("MinigameImage: image Minigame_2", Play.Look());
		// Food 9 blocks the launch, while food 50 passes.
		Play.Pet.foodParam = 9;
		Play.Do("click GUIManager.LaunchMinigame");
		Assert.Contains("Warning: Your character is hungry", Play.Look());
		Play.Do("click GUIManager.CloseWarning");
		Assert.DoesNotContain("Warning:", Play.Look());
		Play.Pet.foodParam = 50;
		Play.Do("click GUIManager.LaunchMinigame");
		Assert.Equal("04_Minigame_2", Application.loadedLevelName);
	}

	[Fact]
	public void TheTvAndTheGlobeOpenTheMinigameLists()
	{
		Play.NewPet();
		Play.WalkFromTheDoor(0, 6.8f);
		Play.Do("click GUIManager.UseButton");
		Assert.Contains("Minigame0: Evade-A-Ball", Play.Look());
		Play.Do("key Escape", "key Escape");
		// From the TV at z = -0.2 to z = -13, then x = 2.2, beside the globe.
		Play.Walk("Vertical", -12.8f);
		Play.Walk("Horizontal", 2.2f);
		Play.Do("click GUIManager.UseButton");
		Assert.Contains("OnlineMinigame0: Rolling Balls", Play.Look());
		Assert.Contains("Description: Game rules: /  Roll up the ball", Play.Look());
	}

	[Fact]
	public void ExitAndPauseSaveThePetWhereItWas()
	{
		Play.NewPet();
		Play.Do("click GUIManager.TutorialOk");
		Play.Walk("Horizontal", 2);
		Play.Do("pause");
		// Pausing saves the position, checked to 3 decimal places.
		Assert.Equal(2, PlayerPrefs.GetFloat("PlayerPosX"), 3);
		Play.Do("key Escape");
		Assert.Contains("SaveQuestion: Are you sure you want to save and exit?", Play.Look());
		Play.Do("click GUIManager.Unpause");
		Assert.DoesNotContain("SaveQuestion", Play.Look());
		Play.Walk("Vertical", 1);
		Play.Do("click GUIManager.ExitGame");
		Assert.Equal("02_MainMenu", Application.loadedLevelName);
		// Starting from the door, 1 up gives z = -6.
		Assert.Equal(-6, PlayerPrefs.GetFloat("PlayerPosZ"), 3);
		Play.Do("wait 1", "click MainMenu.ContinueGame", "wait 1");
		Assert.Equal(new Vector3(2, 0, -6), Play.Pet.transform.position);
	}

	[Fact]
	public void EnteringTheHouseHidesTheRoofAndClearsTheWalls()
	{
		Play.NewPet();
		// Six up from the door puts the pet inside the house at z = -1.
		Play.Walk("Vertical", 6);
		Assert.False(GameObject.Find("Roof").GetComponent<Renderer>().enabled);
		Assert.Equal("transparent", GameObject.Find("House").GetComponent<MeshRenderer>().materials[3].name);
		Play.Walk("Vertical", -6);
		Assert.True(GameObject.Find("Roof").GetComponent<Renderer>().enabled);
		Assert.Equal("wall_3", GameObject.Find("House").GetComponent<MeshRenderer>().materials[3].name);
	}
}
