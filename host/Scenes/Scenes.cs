// The scenes in build order, and the assets that Resources.Load finds.
using System;
using UnityEngine;

static partial class Scenes
{
	/// <summary>
	/// Position is the level index: LoadLevelAsync looks a name up here and stores its index, and
	/// loadedLevelName maps the index back, so 02_MainMenu is level 1.
	/// </summary>
	public static readonly string[] Names = {
		"01_Loading", "02_MainMenu", "03_PocketTown",
		"04_Minigame_0", "04_Minigame_1", "04_Minigame_2", "04_Minigame_3", "04_Minigame_4", "04_Minigame_5",
		"05_Online_0", "05_Online_1" };

	/// <summary>
	/// Both tables are cleared first, so calling this again replaces the entries rather than adding
	/// to them; a name without a builder only prints that it is not built when that scene loads.
	/// </summary>
	public static void Register()
	{
		Engine.sceneNames.Clear();
		Engine.sceneNames.AddRange(Names);
		Engine.sceneBuilders.Clear();
		Engine.sceneBuilders["01_Loading"] = Loading;
		Engine.sceneBuilders["02_MainMenu"] = MainMenuScene;
		Engine.sceneBuilders["03_PocketTown"] = TownScene;
		Engine.sceneBuilders["04_Minigame_0"] = EvadeABall;
		Engine.sceneBuilders["04_Minigame_1"] = SureThrow;
		Engine.sceneBuilders["04_Minigame_2"] = CatchACoin;
		Engine.sceneBuilders["04_Minigame_3"] = RockPaperScissors;
		Engine.sceneBuilders["04_Minigame_4"] = LogJumper;
		Engine.sceneBuilders["04_Minigame_5"] = MagicSquares;
		Engine.sceneBuilders["05_Online_0"] = RollingBalls;
		Engine.sceneBuilders["05_Online_1"] = RockPaperScissorsOnline;
		Prefabs.Register();
	}

	/// <summary>
	/// Of these, Loader is what moves on: its Start waits 1.5 s, then asks for 02_MainMenu.
	/// </summary>
	static void Loading()
	{
		Build.Obj("LManager").AddComponent<LManager>();
		Build.Obj("VersionManager").AddComponent<VersionManager>();
		Build.Obj("StanAdmobAgent").AddComponent<StanAdmobAgent>();
		Build.Obj("Loader").AddComponent<Loader>();
	}
}
