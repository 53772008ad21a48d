// Scenes 04_Minigame_0..5: each minigame's GUI, game object, player spawner with one character prefab per animal,
// and what the game instantiates, placed so that the game plays.
using System;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	// The GUI every minigame shares: 0 the HUD, 1 the controls, 3 pause, 4 the end window, 5 the warning,
	// 6 loading, 7 the countdown; Rock, Paper, Scissors adds 8 its buttons, 9 and 10 the choices, 11 the result.
	static T MinigameGui<T>(MonoBehaviour game, bool choices = false) where T : MonoBehaviour, new()
	{
		// Slots 2 and 3 of l, plus 4, 10, 11 and 18, are handled below: l[3] becomes Result with
		// choices and ControlLabel without them, while l[4], l[10], l[11] and l[18] stay null.
		// Images hold 3 entries with choices and 1 without.
		GameObject canvas = Build.Obj("Canvas");
		var p = new GameObject[choices ? 12 : 8];
		var l = new Text[21];
		var images = new Image[choices ? 3 : 1];
		p[0] = Build.Panel("HudPanel", canvas);
		images[0] = Build.Picture("ExpBar", p[0]);
		l[0] = Build.Label("Level", p[0]);
		l[1] = Build.Label("PlayerName", p[0]);
		l[2] = Build.Label("GuildName", p[0]);
		l[5] = Build.Label("Money", p[0]);
		l[6] = Build.Label("Score", p[0]);
		l[7] = Build.Label("Experience", p[0]);
		// The same slot 8 reads Health for the choice game and Time for the others.
		l[8] = Build.Label(choices ? "Health" : "Time", p[0]);
		p[1] = Build.Panel("ControlsPanel", canvas);
		// Slot 2, skipped by the comment above, holds a spare panel built with false.
		p[2] = Build.Panel("SparePanel", canvas, false);
		l[9] = Build.Label("QuitQuestion", p[3] = Build.Panel("PausePanel", canvas, false));
		p[4] = Build.Panel("EndPanel", canvas, false);
		l[16] = Build.Label("ResultCaption", p[4]);
		l[12] = Build.Label("YourScore", p[4]);
		l[13] = Build.Label("BestScore", p[4]);
		l[14] = Build.Label("MoneyReward", p[4]);
		l[15] = Build.Label("ExpReward", p[4]);
		l[17] = Build.Label("Warning", p[5] = Build.Panel("WarningPanel", canvas, false));
		l[19] = Build.Label("LoadingLabel", p[6] = Build.Panel("LoadingPanel", canvas, false));
		// The countdown label starts at "3".
		l[20] = Build.Label("Countdown", p[7] = Build.Panel("CountdownPanel", canvas), "3");
		if (choices)
		{
			p[8] = Build.Panel("ChoicePanel", canvas, false);
			images[1] = Build.Picture("MyChoice", p[9] = Build.Panel("MyChoicePanel", canvas, false));
			images[2] = Build.Picture("EnemyChoice", p[10] = Build.Panel("EnemyChoicePanel", canvas, false));
			l[3] = Build.Label("Result", p[11] = Build.Panel("ResultPanel", canvas, false));
		}
		else l[3] = Build.Label("ControlLabel", p[1]);
		T gui = Build.Obj("MinigameGUI").AddComponent<T>();
		Build.Set(gui, "panels", p);
		Build.Set(gui, "gLabels", l);
		Build.Set(gui, "gImages", images);
		// The GUI and the game are linked both ways: the GUI's minigameObject is the game, and the
		// game's mGUI is the GUI.
		Build.Set(gui, "minigameObject", game);
		Build.Set(game, "mGUI", gui);
		return gui;
	}

	// The spawner and its seven character prefabs: the pet with the minigame's scripts.
	static void MinigameSpawner<TSpawner, TInit>(MonoBehaviour gui, Vector3 position, Action<GameObject> addScripts)
		where TSpawner : MonoBehaviour, new() where TInit : MonoBehaviour, new()
	{
		var players = new GameObject[Prefabs.Animals.Length];
		for (int i = 0; i < players.Length; i++)
		{
			// Prefab i is named after Characters[i] and dressed as Animals[i], so the spawner's
			// array follows that shared index.
			GameObject pet = players[i] = Prefabs.Pet(Prefabs.Characters[i], i);
			Prefabs.Body(pet);
			pet.AddComponent<AudioSource>();
			// The minigame scripts, and any children they add such as the sack, come after the two
			// slots, so the slots stay at child indexes 1 and 2 where Init looks for them.
			addScripts(pet);
			// Init is added last, after the body, audio and minigame scripts.
			Prefabs.Init<TInit>(pet);
			Engine.Asset(pet);
		}
		TSpawner spawner = Build.Obj("PlayerSpawner", null, position).AddComponent<TSpawner>();
		Build.Set(spawner, "miniGUI", gui);
		Build.Set(spawner, "playerObject", players);
	}

	// A star effect that vanishes after its time.
	static GameObject Star(string name)
	{
		GameObject star = Engine.Asset(Build.Obj(name));
		// The star is given a lifetime of 1.
		star.AddComponent<SelfDestroy>().newTime = 1;
		return star;
	}

	/// <summary>
	/// Always ordered good then bad, and each call builds new stars, so no two scripts share them.
	/// </summary>
	static GameObject[] Stars() { return new[] { Star("StarGood"), Star("StarBad") }; }
	/// <summary>
	/// Ordered win then lose, and each call builds new clips.
	/// </summary>
	static AudioClip[] Sounds() { return new[] { new AudioClip("win"), new AudioClip("lose") }; }

	static GameObject Floor()
	{
		GameObject floor = Build.Obj("Floor");
		// A 40 by 1 by 40 box centred 0.5 below the origin puts the floor's top at y = 0.
		Build.Box<BoxCollider>(floor, new Vector3(40, 1, 40), false, new Vector3(0, -0.5f, 0));
		return floor;
	}

	static T Sounding<T>(GameObject go) where T : MonoBehaviour, new()
	{
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	// Evade-A-Ball: balls fly from z = -10 at the pet; a wall behind it counts the dodged ones.
	static void EvadeABall()
	{
		Floor();
		GameObject ball = Build.Obj("Ball");
		Build.Box<BoxCollider>(ball, new Vector3(0.6f, 0.6f, 0.6f), true);
		// The shadow is a child of the ball, so it comes along with each copy.
		ball.AddComponent<Minigame_01_Ball>().blobShadow = Build.Obj("Shadow", ball);
		Engine.Asset(ball);
		GameObject shooterObject = Build.Obj("Minigame_01_BallShooter");
		Minigame_01_BallShooter shooter = shooterObject.AddComponent<Minigame_01_BallShooter>();
		shooter.ballToShoot = ball;
		GameObject wall = Build.Obj("Wall", null, new Vector3(0, 1, 6));
		// Spans x from -7 to 7 and y from -0.5 to 2.5 at z = 6, across the whole lane.
		Build.Box<BoxCollider>(wall, new Vector3(14, 3, 1), true);
		Minigame_01_WallCollider wallCollider = Sounding<Minigame_01_WallCollider>(wall);
		// Given the shooter's GameObject, not its component.
		wallCollider.m_01_bs = shooterObject;
		wallCollider.starGood = Star("StarGood");
		MonoBehaviour gui = MinigameGui<Minigame_01_GUI>(shooter);
		MinigameSpawner<Minigame_01_Player_Spawner, Minigame_01_Player_Init>(gui, Vector3.zero,
			pet => pet.AddComponent<Minigame_01_Player>().starBad = Star("StarBad"));
	}

	// Sure Throw: the bullseye at z = 12, four obstacles moving between two borders at z = 6.
	static void SureThrow()
	{
		Floor();
		GameObject bullseyeObject = Build.Obj("Bullseye", null, new Vector3(0, 1, 12));
		Build.Box<BoxCollider>(bullseyeObject, new Vector3(2, 2, 1), true);
		Minigame_02_Bullseye bullseye = Sounding<Minigame_02_Bullseye>(bullseyeObject);
		bullseye.starGood = Star("StarGood");
		var obstacles = new Minigame_02_ObstacleController[4];
		for (int i = 0; i < 4; i++)
		{
			// Obstacle centres sit at x = -4.5, -1.5, 1.5 and 4.5; speeds run 1.5, 2, 2.5 and 3;
			// obstacles 0 and 2 start moving right.
			GameObject o = Build.Obj("Obstacle", null, new Vector3(-4.5f + 3 * i, 1, 6));
			Build.Box<BoxCollider>(o, new Vector3(1, 2, 0.5f), true);
			obstacles[i] = Sounding<Minigame_02_ObstacleController>(o);
			// Built disabled.
			obstacles[i].enabled = false;
			obstacles[i].starBad = Star("StarBad");
			Build.Set(obstacles[i], "moveSpeed", 1.5f + 0.5f * i);
			Build.Set(obstacles[i], "moveRight", i % 2 == 0);
			Build.Set(obstacles[i], "core", bullseye);
		}
		Build.Set(bullseye, "obstacles", obstacles);
		foreach (int x in new[] { -6, 6 })
			Build.Box<BoxCollider>(Build.Obj("Border", null, new Vector3(x, 1, 6)), new Vector3(0.5f, 2, 2), true);
		// The apple prefab is handed to each pet's player script to throw.
		GameObject apple = Engine.Asset(Build.Obj("Apple"));
		Build.Box<BoxCollider>(apple, new Vector3(0.3f, 0.3f, 0.3f), true);
		apple.AddComponent<Minigame_02_Apple>();
		MonoBehaviour gui = MinigameGui<Minigame_02_GUI>(bullseye);
		MinigameSpawner<Minigame_02_Player_Spawner, Minigame_02_Player_Init>(gui, Vector3.zero,
			pet => pet.AddComponent<Minigame_02_Player>().apple = apple);
	}

	// Catch-A-Coin: coins fall from y = 10; the sack the pet holds up catches them, the ground counts the rest.
	static void CatchACoin()
	{
		Floor();
		GameObject coin = Build.Obj("Coin");
		Build.Box<BoxCollider>(coin, new Vector3(0.4f, 0.4f, 0.4f), true);
		coin.AddComponent<Rigidbody>();
		// The coin's script is the drop script, and it gets the coin's shadow child.
		coin.AddComponent<Minigame_03_Waterdrop>().blobShadow = Build.Obj("Shadow", coin);
		Engine.Asset(coin);
		Minigame_03_DropSpawner drops = Build.Obj("Minigame_03_DropSpawner").AddComponent<Minigame_03_DropSpawner>();
		drops.wDrop = coin;
		GameObject ground = Build.Obj("Ground");
		// Centred at y = -0.2 and 0.5 tall, the trigger spans -0.45 to 0.05, so its top rises just
		// above the floor's top at 0.
		Build.Box<BoxCollider>(ground, new Vector3(40, 0.5f, 40), true, new Vector3(0, -0.2f, 0));
		Minigame_03_GroundCollider groundCollider = Sounding<Minigame_03_GroundCollider>(ground);
		groundCollider.ds = drops;
		groundCollider.starBad = Star("StarBad");
		MonoBehaviour gui = MinigameGui<Minigame_03_GUI>(drops);
		MinigameSpawner<Minigame_03_Player_Spawner, Minigame_03_Player_Init>(gui, Vector3.zero, pet =>
		{
			pet.AddComponent<Minigame_03_Player>().starBad = Star("StarBad");
			// The sack rides 1.6 above the pet's origin, so it moves with the pet.
			GameObject sack = Build.Obj("Sack", pet, new Vector3(0, 1.6f, 0));
			Build.Box<BoxCollider>(sack, new Vector3(1, 0.3f, 1), true);
			Sounding<Minigame_03_Sack>(sack).starGood = Star("StarGood");
		});
	}

	// Rock, Paper, Scissors against the computer.
	static void RockPaperScissors()
	{
		Floor();
		Minigame_04_Referee referee = Build.Obj("Referee").AddComponent<Minigame_04_Referee>();
		// Sprite order is Rock, Paper, Scissors.
		referee.choiceSpr = new[] { new Sprite("Rock"), new Sprite("Paper"), new Sprite("Scissors") };
		// With choices, the GUI gets the three extra panels, the two choice images, the Result
		// label and a Health label.
		MonoBehaviour gui = MinigameGui<Minigame_04_GUI>(referee, true);
		MinigameSpawner<Minigame_04_Player_Spawner, Minigame_04_Player_Init>(gui, Vector3.zero, pet =>
		{
			Minigame_04_Player player = pet.AddComponent<Minigame_04_Player>();
			player.stars = Stars();
			player.sounds = Sounds();
		});
	}

	// Log Jumper: a log spinning round (0, 0, 0) sweeps the circle of radius 2.5 the pet stands on;
	// its success trigger rides above it.
	static void LogJumper()
	{
		Floor();
		GameObject logObject = Build.Obj("Log");
		// The box is offset 2.5 along z from a log object at the origin, so turning the object
		// carries the collider round a circle of radius 2.5, spanning y from 0 to 0.5.
		Build.Box<BoxCollider>(logObject, new Vector3(0.6f, 0.5f, 0.6f), true, new Vector3(0, 0.25f, 2.5f));
		Minigame_05_Log log = Sounding<Minigame_05_Log>(logObject);
		log.stars = Stars();
		log.sounds = Sounds();
		GameObject success = Build.Obj("LogSuccess", logObject);
		// As a child of the log, the success box turns with it; centred at 1.35, it spans y from
		// 1.05 to 1.65, just above the log.
		Build.Box<BoxCollider>(success, new Vector3(0.6f, 0.6f, 0.6f), true, new Vector3(0, 1.35f, 2.5f));
		Sounding<Minigame_05_Log_Success>(success).mg_05_l = log;
		MonoBehaviour gui = MinigameGui<Minigame_05_GUI>(log);
		// The spawn point (0, 0, -2.5) lies on the log's circle.
		MinigameSpawner<Minigame_05_Player_Spawner, Minigame_05_Player_Init>(gui, new Vector3(0, 0, -2.5f), pet =>
		{
			Minigame_05_Player player = pet.AddComponent<Minigame_05_Player>();
			// The same threshold of 50 applies to both swipe axes.
			player.minSwipeDistY = player.minSwipeDistX = 50;
			player.stars = Stars();
			player.sounds = Sounds();
		});
	}

	// Magic Squares: nine squares over a trigger that ends the game; each shows a digit that counts down.
	static void MagicSquares()
	{
		// This scene has no Floor. The 40 by 1 by 40 trigger spans y from -3 to -2 below the
		// squares, so a pet that falls off reaches it.
		GameObject managerObject = Build.Obj("DigitManager", null, new Vector3(0, -2.5f, 0));
		Build.Box<BoxCollider>(managerObject, new Vector3(40, 1, 40), true);
		Minigame_06_DigitManager digits = managerObject.AddComponent<Minigame_06_DigitManager>();
		var squares = new GameObject[9];
		for (int i = 0; i < 9; i++)
		{
			// i % 3 gives x and i / 3 gives z, each -3, 0 or 3: square 5 sits at (3, 0, 0). The
			// 2.8-wide tops leave 0.2 gaps.
			squares[i] = Build.Obj("Square_" + i, null, new Vector3(3 * (i % 3) - 3, 0, 3 * (i / 3) - 3));
			// Each square gets a single material slot, left empty here.
			squares[i].AddComponent<MeshRenderer>().sharedMaterials = new Material[1];
			Build.Box<BoxCollider>(squares[i], new Vector3(2.8f, 0.2f, 2.8f), false, new Vector3(0, -0.1f, 0));
		}
		var mats = new Material[11];
		// There are eleven digit materials, digit_0 to digit_10.
		for (int i = 0; i < 11; i++) mats[i] = new Material("digit_" + i);
		Build.Set(digits, "digitObjects", squares);
		Build.Set(digits, "digitMats", mats);
		// One number per square, all starting at 0.
		Build.Set(digits, "matNum", new int[9]);
		digits.stars = Stars();
		digits.sounds = Sounds();
		MonoBehaviour gui = MinigameGui<Minigame_06_GUI>(digits);
		// The pet spawns at y = 0.5, over the centre square.
		MinigameSpawner<Minigame_06_Player_Spawner, Minigame_06_Player_Init>(gui, new Vector3(0, 0.5f, 0), pet =>
		{
			Minigame_06_Player player = pet.AddComponent<Minigame_06_Player>();
			player.stars = Stars();
			player.sounds = Sounds();
		});
	}
}
