// Scenes 05_Online_0 (Rolling Balls) and 05_Online_1 (Rock, Paper, Scissors online), and their network prefabs.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	// What both online games share: the game manager with its scene PhotonView, the looping music, the camera.
	static T OnlineManager<T>() where T : MonoBehaviour, new()
	{
		// The MainCamera tag is what lets Camera.main find this camera in RollingBalls.
		GameObject camera = Build.Obj("Main Camera", null, new Vector3(0, 7, -10), "MainCamera");
		camera.AddComponent<Camera>();
		GameObject manager = Build.Obj("GameManager");
		manager.AddComponent<PhotonView>();
		GameObject music = Build.Obj("Music");
		music.AddComponent<AudioSource>().loop = true;
		// The manager gets its music script through Build.Set; both components were just added to
		// their objects.
		Build.Set(manager.AddComponent<T>(), "mm", music.AddComponent<MusicManager>());
		// Clip order is waiting, then gameplay.
		music.GetComponent<MusicManager>().music = new[] { new AudioClip("waiting"), new AudioClip("gameplay") };
		return manager.GetComponent<T>();
	}

	// A pet as the network instantiates it: a PhotonView, the game's init with its name tag, and the body.
	static GameObject OnlinePet<TInit>(int animal, string suffix) where TInit : MonoBehaviour, new()
	{
		// For example, animal 1 with suffix "_Online_02" gives Player_Cat_Online_02.
		GameObject pet = Prefabs.Pet(Prefabs.Characters[animal] + suffix, animal);
		Prefabs.Body(pet);
		pet.AddComponent<AudioSource>();
		pet.AddComponent<PhotonView>();
		TInit init = Prefabs.Init<TInit>(pet);
		// The name tag is a child added after the slots, so the slot indexes Init uses stay 1 and
		// 2; it hangs at height 2.
		Build.Set(init, "playerNameText", Build.Obj("NameTag", pet, new Vector3(0, 2, 0)).AddComponent<TextMesh>());
		// The path takes the suffix's last character: "_Online_01" gives
		// OnlineGames/OnlineGame01/Player_Bear_Online_01, the same folder as the ball.
		Resources.Register("OnlineGames/OnlineGame0" + suffix.Substring(suffix.Length - 1) + "/" + pet.name, Engine.Asset(pet));
		return pet;
	}

	// Rolling Balls: each pet pushes its ball up its lane (x = -5 for the master, 5 for the other) over its finish line.
	static void RollingBalls()
	{
		Floor();
		Online_01_GameManager manager = OnlineManager<Online_01_GameManager>();
		Camera.main.gameObject.AddComponent<Online_01_Camera>();
		GameObject canvas = Build.Obj("Canvas");
		// Eight panels, five value texts and six status texts.
		var p = new GameObject[8];
		var values = new Text[5];
		var status = new Text[6];
		p[0] = Build.Panel("ConnectionPanel", canvas);
		status[0] = Build.Label("ConnectionStatus", p[0]);
		status[1] = Build.Label("CancelLabel", p[0]);
		p[1] = Build.Panel("GamePanel", canvas, false);
		values[0] = Build.Label("MatchTime", p[1]);
		// The start countdown hangs on the canvas itself, not on a panel, and starts at "3".
		values[1] = Build.Label("StartCountdown", canvas, "3");
		p[2] = Build.Panel("ResultPanel", canvas, false);
		status[2] = Build.Label("Result", p[2]);
		status[3] = Build.Label("CoinsReward", p[2]);
		status[4] = Build.Label("ExpReward", p[2]);
		values[2] = Build.Label("LoadingLabel", p[3] = Build.Panel("LoadingPanel", canvas, false));
		values[3] = Build.Label("QuitQuestion", p[4] = Build.Panel("QuitPanel", canvas, false));
		p[5] = Build.Panel("ConfirmPanel", canvas, false);
		values[4] = Build.Label("ConfirmTime", p[5]);
		status[5] = Build.Label("ReadyQuestion", p[5]);
		// The two confirm buttons are built as panels inside ConfirmPanel, at indexes 6 and 7.
		p[6] = Build.Panel("ConfirmButton", p[5]);
		p[7] = Build.Panel("ConfirmCancelButton", p[5]);
		Online_01_GUI_Manager gui = Build.Obj("GUIManager").AddComponent<Online_01_GUI_Manager>();
		gui.o_01_gm = manager;
		gui.panels = p;
		gui.valueText = values;
		gui.connStatus = status;
		// The two confirm circles hold one image per player.
		gui.ConfCircle = new[] { Build.Picture("ConfirmCircle1", p[5]), Build.Picture("ConfirmCircle2", p[5]) };
		gui.ConfCircleSprite = new Sprite("Confirmed");
		manager.oGUI = gui;
		// Match time comes first, then the start countdown.
		manager.timerText = new[] { values[0], values[1] };
		manager.obstacles = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// Lane 0 sits at x = -5 and lane 1 at 5; obstacle i and finish i belong to lane i.
			float x = i == 0 ? -5 : 5;
			GameObject obstacle = manager.obstacles[i] = Build.Obj("Obstacle", null, new Vector3(x - 2, 0, 4));
			Build.Box<BoxCollider>(obstacle, Vector3.one, false, new Vector3(0, 0.5f, 0));
			// A 4 by 2 loop that starts at its first waypoint: for lane -5, (-7, 0, 4), (-3, 0,
			// 4), (-3, 0, 6), (-7, 0, 6).
			obstacle.AddComponent<Online_01_Obstacle_Controller>().waypoints = new[] {
				new Vector3(x - 2, 0, 4), new Vector3(x + 2, 0, 4), new Vector3(x + 2, 0, 6), new Vector3(x - 2, 0, 6) };
			// Finish1 and Finish2 sit at z = 10; each is 6 wide, covering x from -3 to 3 around
			// its lane.
			GameObject finish = Build.Obj("Finish" + (i + 1), null, new Vector3(x, 1, 10));
			Build.Box<BoxCollider>(finish, new Vector3(6, 2, 1), true);
			finish.AddComponent<Online_01_FinishLine>().ogm = manager;
		}

		// The chain wires status display to connector, and connector to spawner, each also knowing
		// the manager.
		Online_01_ShowConnectionStatus status01 = Build.Obj("ConnectionStatus").AddComponent<Online_01_ShowConnectionStatus>();
		status01.ogm = manager;
		status01.oGUI = gui;
		Online_01_ConnectAndJoin connect = Build.Obj("ConnectAndJoin").AddComponent<Online_01_ConnectAndJoin>();
		connect.showStatus = status01;
		connect.ogm = manager;
		Online_01_Spawn_Player spawner = Build.Obj("SpawnPlayer").AddComponent<Online_01_Spawn_Player>();
		spawner.o_caj_01 = connect;
		spawner.o_01_gm = manager;

		// The ball floats (no gravity here); its collider reaches down to the floor, where the pets push it.
		GameObject ball = Build.Obj("Online_01_Ball");
		ball.AddComponent<Rigidbody>().useGravity = false;
		Build.Box<BoxCollider>(ball, Vector3.one, false, new Vector3(0, -1, 0));
		ball.AddComponent<PhotonView>();
		ball.AddComponent<Online_01_Ball>();
		// The ball is registered under the same folder the pets use.
		Resources.Register("OnlineGames/OnlineGame01/Online_01_Ball", ball);
		// One online pet for each of the seven animals.
		for (int i = 0; i < Prefabs.Animals.Length; i++) OnlinePet<Online_01_PlayerInit>(i, "_Online_01");
	}

	// Rock, Paper, Scissors online: the pets face each other; both choose before the cooldown ends.
	static void RockPaperScissorsOnline()
	{
		Floor();
		Online_02_GameManager manager = OnlineManager<Online_02_GameManager>();
		GameObject canvas = Build.Obj("Canvas");
		// Twelve panels: connection, game, choices, enemy choice, own choice, round result,
		// result, loading, quit, confirm, and the two confirm buttons.
		var p = new GameObject[12];
		var values = new Text[7];
		var status = new Text[6];
		p[0] = Build.Panel("ConnectionPanel", canvas);
		status[0] = Build.Label("ConnectionStatus", p[0]);
		status[1] = Build.Label("CancelLabel", p[0]);
		p[1] = Build.Panel("GamePanel", canvas, false);
		// Slot 1 is the countdown, on the canvas itself and starting at "3".
		values[1] = Build.Label("Countdown", canvas, "3");
		values[2] = Build.Label("Player1Health", p[1]);
		values[5] = Build.Label("Player2Health", p[1]);
		p[2] = Build.Panel("ChoicePanel", canvas, false);
		var toggles = new Toggle[3];
		// Three choice toggles inside the choice panel.
		for (int i = 0; i < 3; i++) toggles[i] = Build.Obj("Choice" + i, p[2]).AddComponent<Toggle>();
		Image player2Choice = Build.Picture("Player2Choice", p[3] = Build.Panel("EnemyChoicePanel", canvas, false));
		Image player1Choice = Build.Picture("Player1Choice", p[4] = Build.Panel("MyChoicePanel", canvas, false));
		values[3] = Build.Label("RoundResult", p[5] = Build.Panel("RoundResultPanel", canvas, false));
		p[6] = Build.Panel("ResultPanel", canvas, false);
		status[2] = Build.Label("Result", p[6]);
		status[3] = Build.Label("CoinsReward", p[6]);
		status[4] = Build.Label("ExpReward", p[6]);
		values[0] = Build.Label("LoadingLabel", p[7] = Build.Panel("LoadingPanel", canvas, false));
		values[4] = Build.Label("QuitQuestion", p[8] = Build.Panel("QuitPanel", canvas, false));
		p[9] = Build.Panel("ConfirmPanel", canvas, false);
		values[6] = Build.Label("ConfirmTime", p[9]);
		status[5] = Build.Label("ReadyQuestion", p[9]);
		p[10] = Build.Panel("ConfirmButton", p[9]);
		p[11] = Build.Panel("ConfirmCancelButton", p[9]);
		Online_02_GUI_Manager gui = Build.Obj("GUIManager").AddComponent<Online_02_GUI_Manager>();
		gui.o_02_gm = manager;
		gui.panels = p;
		gui.valueText = values;
		gui.connStatus = status;
		// The enemy's image comes first and the own image second, the reverse of their panels'
		// creation.
		gui.gImages = new[] { player2Choice, player1Choice };
		// The fourth sprite, at index 3, shows that no choice was made.
		gui.imageSpr = new[] { new Sprite("Rock"), new Sprite("Paper"), new Sprite("Scissors"), new Sprite("NoChoice") };
		gui.toggleButtons = toggles;
		// The ToggleGroup is added to the panel that holds the toggles.
		gui.toggleGroup = p[2].AddComponent<ToggleGroup>();
		gui.ConfCircle = new[] { Build.Picture("ConfirmCircle1", p[9]), Build.Picture("ConfirmCircle2", p[9]) };
		gui.ConfCircleSprite = new Sprite("Confirmed");
		manager.oGUI = gui;

		Online_02_ShowConnectionStatus status02 = Build.Obj("ConnectionStatus").AddComponent<Online_02_ShowConnectionStatus>();
		status02.ogm = manager;
		status02.oGUI = gui;
		Online_02_ConnectAndJoin connect = Build.Obj("ConnectAndJoin").AddComponent<Online_02_ConnectAndJoin>();
		connect.showStatus = status02;
		connect.ogm = manager;
		Online_02_Spawn_Player spawner = Build.Obj("SpawnPlayer").AddComponent<Online_02_Spawn_Player>();
		spawner.o_caj_02 = connect;
		spawner.o_02_gm = manager;
		for (int i = 0; i < Prefabs.Animals.Length; i++)
		{
			Online_02_PlayerInit init = OnlinePet<Online_02_PlayerInit>(i, "_Online_02").GetComponent<Online_02_PlayerInit>();
			// Each pet's init gets its own stars and sounds.
			init.stars = Stars();
			init.sounds = Sounds();
		}
	}
}
