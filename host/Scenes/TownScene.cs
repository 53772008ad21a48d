// Scene 03_PocketTown: the pet's house with its furniture slots, wardrobe, TV and globe, the camera and the HUD.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// The pieces built here are passed on as the same instances: the slot transforms, camera
	/// manager and wall trigger go to the GUIManager, builder and spawner made near the end, so
	/// each one must exist before the line that hands it over.
	/// </summary>
	static void TownScene()
	{
		// The floor box is 1 thick and offset by -0.5, so its top face lies at y = 0, which is
		// where the furniture slots stand.
		Build.Box<BoxCollider>(Build.Obj("Floor"), new Vector3(200, 1, 200), false, new Vector3(0, -0.5f, 0));

		GameObject house = Build.Obj("House", null, new Vector3(0, 0, 3));
		MeshRenderer walls = house.AddComponent<MeshRenderer>();
		walls.sharedMaterials = new Material[8];
		// On this renderer sharedMaterials is a plain field, so filling the new array's elements
		// in place gives the walls eight materials, wall_0 to wall_7.
		for (int i = 0; i < 8; i++) walls.sharedMaterials[i] = new Material("wall_" + i);
		GameObject inside = Build.Obj("HouseInside", house);
		Build.Box<BoxCollider>(inside, new Vector3(10, 3, 10), true, new Vector3(0, 1.5f, 0));
		TranspWallTrigger wallTrigger = inside.AddComponent<TranspWallTrigger>();
		wallTrigger.transparentMat = new Material("transparent");
		GameObject roof = Build.Obj("Roof", house, new Vector3(0, 3, 0));
		roof.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material("roof") };
		// Roof sits 3 up and its box is offset by -1.5, which centres it at 1.5 like HouseInside's
		// box, so both triggers cover the same 10×3×10 space from the floor to the roof line.
		Build.Box<BoxCollider>(roof, new Vector3(10, 3, 10), true, new Vector3(0, -1.5f, 0));
		roof.AddComponent<RoofTrigger>();

		// CameraManager and BuildWindow both receive these very same three slot transforms.
		Transform fridgeSlot = Build.Obj("FridgeSlot", null, new Vector3(-4, 0, 7)).transform;
		Transform bedSlot = Build.Obj("BedSlot", null, new Vector3(3.5f, 0, 6)).transform;
		Transform toiletSlot = Build.Obj("ToiletSlot", null, new Vector3(4, 0, 0)).transform;
		Build.Box<BoxCollider>(Build.Obj("TV_Model", null, new Vector3(0, 0, 7.5f)), new Vector3(1.5f, 1, 0.3f), false, new Vector3(0, 0.5f, 0));
		Build.Box<BoxCollider>(Build.Obj("Globe", null, new Vector3(3, 0, -6)), new Vector3(0.6f, 1, 0.6f), false, new Vector3(0, 0.5f, 0));
		GameObject sign = Build.Obj("Sign", null, new Vector3(-3, 2, -6));
		sign.AddComponent<TextMesh>().text = "Pocket Town";
		sign.AddComponent<TextToCamera>();
		Build.Obj("FPSCounter").AddComponent<FPSCounter>();

		// The MainCamera tag is what Camera.main looks for.
		GameObject camera = Build.Obj("Main Camera", null, Vector3.zero, "MainCamera");
		camera.AddComponent<Camera>();
		CameraManager cameraManager = camera.AddComponent<CameraManager>();
		cameraManager.fridgeSlot = fridgeSlot;
		cameraManager.bedSlot = bedSlot;
		cameraManager.toiletSlot = toiletSlot;

		GameObject hud = Build.Obj("HUD", null, Vector3.zero, "HUD");
		// Each element goes to a fixed index, not in creation order (labels[16] is filled before
		// labels[0]); by the end, all 13 windows, 28 labels and 5 images are set and none is left
		// null.
		var w = new GameObject[13];
		var labels = new Text[28];
		var images = new Image[5];

		// Most panels get false as the third argument; only MenuButtonWindow and LoadingWindow are
		// built without it.
		w[0] = Build.Panel("MainWindow", hud, false);
		images[0] = Build.Picture("ExpBar", w[0]);
		images[1] = Build.Picture("FoodBar", w[0]);
		images[2] = Build.Picture("SleepBar", w[0]);
		images[3] = Build.Picture("ToiletBar", w[0]);
		images[4] = Build.Picture("HappinessBar", w[0]);
		labels[16] = Build.Label("Level", w[0]);
		labels[17] = Build.Label("PlayerName", w[0]);
		labels[18] = Build.Label("GuildName", w[0]);
		GameObject useButton = Build.Obj("UseButton", w[0]);
		labels[3] = Build.Label("UseLabel", useButton);

		// The window is stored in w[1] inside the call, so the same panel is both the array entry
		// and the label's parent; LoadingWindow and WarningWindow below are built the same way.
		labels[0] = Build.Label("SaveQuestion", w[1] = Build.Panel("SaveWindow", hud, false));
		w[2] = Build.Panel("TutorialWindow", hud, false);
		labels[26] = Build.Label("UseHint", w[2]);
		labels[27] = Build.Label("MenuHint", w[2]);

		w[3] = Build.Panel("WardrobeWindow", hud, false);
		labels[4] = Build.Label("WardrobeCloseLabel", w[3]);
		// These four go to the wardrobe in the order in which it writes its labels: name, then
		// price or owned note, then style, then money.
		Text[] wardrobeLabels = { Build.Label("ItemName", w[3]), Build.Label("ItemPrice", w[3]), Build.Label("ItemStyle", w[3]), Build.Label("WardrobeMoney", w[3]) };

		w[4] = Build.Panel("MenuButtonWindow", hud);
		GameObject menuButton = Build.Obj("MenuButton", w[4]);
		labels[10] = Build.Label("MenuLabel", menuButton);

		w[5] = Build.Panel("MenuWindow", hud, false);
		labels[5] = Build.Label("CloseMenuLabel", w[5]);
		labels[6] = Build.Label("ExitLabel", w[5]);
		labels[7] = Build.Label("MinigamesLabel", w[5]);
		labels[8] = Build.Label("FurnitureLabel", w[5]);
		labels[1] = Build.Label("OnlineMinigamesLabel", w[5]);

		w[6] = Build.Panel("MinigamesWindow", hud, false);
		var minigames = new Text[6];
		// There are six labels, one for each 04_Minigame scene in Scenes.Names; the online window
		// below has two, one for each 05_Online scene.
		for (int i = 0; i < 6; i++) minigames[i] = Build.Label("Minigame" + i, w[6]);
		labels[12] = Build.Label("MinigamesBackLabel", w[6]);

		labels[11] = Build.Label("LoadingLabel", w[7] = Build.Panel("LoadingWindow", hud));

		w[8] = Build.Panel("BuildMenuWindow", hud, false);
		labels[13] = Build.Label("ChooseFridgeLabel", w[8]);
		labels[14] = Build.Label("ChooseBedLabel", w[8]);
		labels[15] = Build.Label("ChooseToiletLabel", w[8]);
		labels[9] = Build.Label("BuildBackLabel", w[8]);

		w[9] = Build.Panel("BuilderWindow", hud, false);
		labels[19] = Build.Label("FurnitureName", w[9]);
		labels[20] = Build.Label("UsageSpeed", w[9]);
		labels[21] = Build.Label("FurniturePrice", w[9]);
		labels[22] = Build.Label("BuilderMoney", w[9]);
		labels[23] = Build.Label("BuilderCloseLabel", w[9]);

		w[10] = Build.Panel("DescriptionWindow", hud, false);
		labels[2] = Build.Label("Description", w[10]);
		Image descriptionImage = Build.Picture("MinigameImage", w[10]);

		w[11] = Build.Panel("OnlineMinigamesWindow", hud, false);
		var onlineMinigames = new Text[2];
		for (int i = 0; i < 2; i++) onlineMinigames[i] = Build.Label("OnlineMinigame" + i, w[11]);
		labels[24] = Build.Label("OnlineBackLabel", w[11]);

		labels[25] = Build.Label("Warning", w[12] = Build.Panel("WarningWindow", hud, false));
		GameObject adsClose = Build.Panel("AdsCloseButton", hud, false);

		GUIManager gui = hud.AddComponent<GUIManager>();
		gui.windows = w;
		gui.guiLabels = labels;
		gui.guiImages = images;
		gui.minigamesText = minigames;
		gui.onlineMinigamesText = onlineMinigames;
		gui.minigameDescriptionImage = descriptionImage;
		gui.menuButton = menuButton;
		gui.TWT = wallTrigger;
		gui.cManager = cameraManager;
		// These two are set by member name through Build.Set, unlike the fields assigned directly
		// above.
		Build.Set(gui, "useButton", useButton);
		Build.Set(gui, "xButton", adsClose);

		GameObject wardrobeObject = Build.Obj("Wardrobe", null, new Vector3(-4, 0, 1), "Wardrobe");
		Build.Box<BoxCollider>(wardrobeObject, new Vector3(1, 2, 1), false, new Vector3(0, 1, 0));
		Wardrobe wardrobe = gui.wardrobe = wardrobeObject.AddComponent<Wardrobe>();
		wardrobe.wLabels = wardrobeLabels;
		// Index 0 of each owned-array is 1, and Wardrobe.Start only rewrites entries from 1 up, so
		// the first item of each kind stays owned; the lengths (5, 5, 13) also cap how far the
		// wardrobe can step.
		wardrobe.boughtHeadwear = new[] { 1, 0, 0, 0, 0 };
		wardrobe.boughtGlasses = new[] { 1, 0, 0, 0, 0 };
		wardrobe.boughtCostumes = new int[13];
		wardrobe.boughtCostumes[0] = 1;

		// The builder points back to the same GUIManager that holds it as buildManager.
		BuildWindow builder = gui.buildManager = Build.Obj("BuildManager").AddComponent<BuildWindow>();
		builder.gManager = gui;
		builder.hFridgeSlot = fridgeSlot;
		builder.hBedSlot = bedSlot;
		builder.hToiletSlot = toiletSlot;
		builder.boughtFridge = new[] { 1, 0, 0, 0, 0 };
		builder.boughtBed = new[] { 1, 0, 0, 0, 0 };
		builder.boughtToilet = new[] { 1, 0, 0, 0, 0 };

		SP_Spawner spawner = Build.Obj("SP_Spawner").AddComponent<SP_Spawner>();
		spawner.cManager = cameraManager;
		spawner.guiManager = gui;
		spawner.builderWindow = builder;
	}
}
