// The prefabs, textures and sprites the scripts load, registered under their Resources paths. Art is blank.
using UnityEngine;

static class Prefabs
{
	/// <summary>
	/// Animals and Characters pair by index; Pet, TownPet and the spawners rely on the same order.
	/// </summary>
	public static readonly string[] Animals = { "bear", "cat", "dog", "fox", "panda", "peng", "rabbit" };
	public static readonly string[] Characters = { "Player_Bear", "Player_Cat", "Player_Dog", "Player_Fox", "Player_Panda", "Player_Peng", "Player_Rabbit" };

	public static void Register()
	{
		// Each animal except the panda has 3 skins with 23 faces each; the panda has 1 skin with 3
		// faces. With a body texture per skin, that makes 6 × 3 × 24 + 4 = 436 textures.
		foreach (string a in Animals)
			for (int skin = 0; skin < (a == "panda" ? 1 : 3); skin++)
			{
				Resources.Register("PetsTextures/PetsSkins/animal_ch_" + a + "_body_" + skin, new Texture2D("animal_ch_" + a + "_body_" + skin));
				for (int eye = 0; eye < (a == "panda" ? 3 : 23); eye++)
					Resources.Register("PetsTextures/PetsEyes/animal_ch_" + a + "_face_" + skin + "_" + eye, new Texture2D("animal_ch_" + a + "_face_" + skin + "_" + eye));
			}
		// Thirteen costumes: Costume_4 costs 60 with style multiplier 1.4.
		for (int i = 0; i <= 12; i++)
		{
			GameObject costume = Engine.Asset(new GameObject("Costume_" + i));
			CostumeProps props = costume.AddComponent<CostumeProps>();
			props.itemPrice = i * 15;
			props.itemSM = 1 + i * 0.1f;
			props.costume = new Texture2D("costume_" + i);
			Resources.Register("PetsObjects/PetsCostumes/Costume_" + i, costume);
		}
		// Headwear_3 costs 60 with multiplier 0.6; Glasses_3 costs 30 with 0.3.
		for (int i = 1; i <= 4; i++)
		{
			Resources.Register("PetsObjects/PetsHeadwear/Headwear_" + i, Item("Headwear_" + i, i * 20, i * 0.2f));
			Resources.Register("PetsObjects/PetsGlasses/Glasses_" + i, Item("Glasses_" + i, i * 10, i * 0.1f));
		}
		// Town pets load skin and face textures through Resources.Load, so they must come after
		// the texture loop above.
		for (int i = 0; i < Animals.Length; i++)
			Resources.Register("Characters/" + Characters[i], TownPet(i));
		// Five levels, 0 to 4, of each piece of furniture.
		for (int i = 0; i <= 4; i++)
		{
			Resources.Register("HouseObjects/Fridges/Fridge_" + i, Fridge(i));
			Resources.Register("HouseObjects/Beds/Bed_" + i, Bed(i));
			Resources.Register("HouseObjects/Toilets/Toilet_" + i, Toilet(i));
		}
		for (int i = 0; i <= 5; i++) Resources.Register("MinigamesImages/Minigame_" + i, new Sprite("Minigame_" + i));
		for (int i = 0; i <= 1; i++) Resources.Register("OnlineMinigamesImages/Minigame_" + i, new Sprite("OnlineMinigame_" + i));
	}

	// A piece of furniture: its tag, a collider, its price and usage speed (the better, the faster).
	static GameObject Furniture(string name, string tag, int level, Vector3 size)
	{
		GameObject f = Build.Obj(name, null, Vector3.zero, tag);
		// Centring the box at half its height puts its bottom at the object's origin.
		Build.Box<BoxCollider>(f, size, false, new Vector3(0, size.y / 2, 0));
		FurnitureProps props = f.AddComponent<FurnitureProps>();
		// Level 0 costs nothing; level 4 costs 120 and gives usage time 30.
		props.fPrice = level * 30;
		props.fUsageTime = 10 + level * 5;
		return f;
	}

	static GameObject Fridge(int level)
	{
		GameObject f = Furniture("Fridge_" + level, "Fridge", level, new Vector3(1, 2, 1));
		f.AddComponent<Animator>();
		global::Fridge fridge = f.AddComponent<global::Fridge>();
		// Usage speed uses the same 10 + 5 × level formula as usage time.
		fridge.usageSpeed = 10 + level * 5;
		fridge.fridgeEnter = Build.Obj("FridgeEnter", f, new Vector3(0, 0, -1)).transform;
		return Engine.Asset(f);
	}

	static GameObject Bed(int level)
	{
		GameObject f = Furniture("Bed_" + level, "Bed", level, new Vector3(1.5f, 0.5f, 2));
		global::Bed bed = f.AddComponent<global::Bed>();
		bed.usageSpeed = 10 + level * 5;
		bed.sleepPlace = Build.Obj("SleepPlace", f, new Vector3(0, 0.5f, 0)).transform;
		bed.exitPlace = Build.Obj("ExitPlace", f, new Vector3(-1.3f, 0, 0)).transform;
		return Engine.Asset(f);
	}

	static GameObject Toilet(int level)
	{
		GameObject f = Furniture("Toilet_" + level, "Toilet", level, new Vector3(0.8f, 0.8f, 0.8f));
		global::Toilet toilet = f.AddComponent<global::Toilet>();
		toilet.usageSpeed = 10 + level * 5;
		toilet.sitPlace = Build.Obj("SitPlace", f, new Vector3(0, 0.4f, 0)).transform;
		toilet.exitPlace = Build.Obj("ExitPlace", f, new Vector3(0, 0, -1)).transform;
		return Engine.Asset(f);
	}

	static GameObject Item(string name, int price, float styleMultiplier)
	{
		GameObject item = Engine.Asset(new GameObject(name));
		ItemProps props = item.AddComponent<ItemProps>();
		props.itemPrice = price;
		props.itemSM = styleMultiplier;
		return item;
	}

	// A pet's model: a skinned mesh with its body and face materials, and the slots for headwear and glasses.
	public static GameObject Pet(string name, int animal)
	{
		// Children are added in a fixed order (Mesh 0, HeadwearSlot 1, GlassesSlot 2), and Init
		// reads the slots by index.
		GameObject pet = Build.Obj(name, null, Vector3.zero, "Player");
		GameObject mesh = Build.Obj("Mesh", pet);
		SkinnedMeshRenderer smr = mesh.AddComponent<SkinnedMeshRenderer>();
		string a = Animals[animal];
		// Always starts dressed with skin 0 and face 0_0, which Register must already have added.
		smr.sharedMaterials = new[] {
			Build.Mat("body", Resources.Load<Texture2D>("PetsTextures/PetsSkins/animal_ch_" + a + "_body_0")),
			Build.Mat("face", Resources.Load<Texture2D>("PetsTextures/PetsEyes/animal_ch_" + a + "_face_0_0")) };
		Build.Obj("HeadwearSlot", pet, new Vector3(0, 1.2f, 0));
		Build.Obj("GlassesSlot", pet, new Vector3(0, 0.9f, 0.25f));
		Engine.Asset(pet);
		return pet;
	}

	// What moves a pet: its controller collider and its animator.
	public static void Body(GameObject pet)
	{
		// A 0.5 by 1 by 0.5 controller centred at 0.5 stands with its bottom at the pet's feet.
		Build.Box<CharacterController>(pet, new Vector3(0.5f, 1, 0.5f), false, new Vector3(0, 0.5f, 0));
		pet.AddComponent<Animator>();
	}

	// The script that dresses a pet (PlayerInit, or a minigame's or online game's own), wired to its mesh and slots.
	public static T Init<T>(GameObject pet) where T : MonoBehaviour, new()
	{
		T init = pet.AddComponent<T>();
		Build.Set(init, "playerMesh", pet.GetComponentInChildren<SkinnedMeshRenderer>());
		Build.Set(init, "headwearSlot", pet.transform.GetChild(1));
		Build.Set(init, "glassesSlot", pet.transform.GetChild(2));
		// Three empty wearable slots.
		Build.Set(init, "wearableObjects", new GameObject[3]);
		return init;
	}

	static GameObject TownPet(int animal)
	{
		GameObject pet = Pet(Characters[animal], animal);
		Body(pet);
		// Four busy flags, all false at start.
		pet.AddComponent<PlayerController>().busyState = new bool[4];
		Init<PlayerInit>(pet);
		return pet;
	}
}
