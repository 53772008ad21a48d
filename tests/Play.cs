// Starts the game as the host does, with PlayerPrefs cleared and a fixed Random seed, and plays typed commands.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	/// <summary>
	/// One prefs file per test process, so parallel test processes never read each other's saved
	/// pets.
	/// </summary>
	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "cutepocketpets-test-prefs-" + Environment.ProcessId);

	public static void NewRun(bool clearPrefs = true, string language = "en_US.UTF-8")
	{
		Environment.SetEnvironmentVariable("LANG", language);
		// Numbers then print and parse with a dot, whatever the machine's culture, which the wait
		// commands and the asserted texts depend on.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		// A kept run ends the previous game before the same prefs file is reloaded.
		if (!clearPrefs) Game.End();
		PlayerPrefs.Reload();
		// Deleting after the reload also wipes what an earlier test left in the file.
		if (clearPrefs) PlayerPrefs.DeleteAll();
		// A fixed seed makes every random roll repeat, so positions and values can be asserted
		// exactly.
		UnityEngine.Random.InitState(7);
		StanAdmobAgent.banner = null;
		Do("");
		Capture(Game.Start);
	}

	// Runs the commands, one a line, and returns what they printed.
	public static string Do(params string[] lines)
	{
		return Capture(() => { foreach (string line in lines) Game.Run(line); });
	}

	static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// Console.Out is restored even when a command throws, otherwise later tests would print
		// into this writer.
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}

	public static string Look() { return Game.Look(); }

	public static PlayerInit Pet { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerInit>(); } }
	public static GUIManager Hud { get { return GameObject.FindGameObjectWithTag("HUD").GetComponent<GUIManager>(); } }

	// Holds the joystick until the pet has walked that far along the axis (0.1 a frame), then lets go.
	public static void Walk(string axis, float distance)
	{
		// At 30 frames a second: distance -24 gives 240 frames, "axis … -1" and "wait 8". Zero
		// distance sets the axis to 0 and waits 0.
		int frames = Mathf.RoundToInt(Math.Abs(distance) * 10);
		Do("axis " + axis + " " + Math.Sign(distance), "wait " + (frames / 30f).ToString(System.Globalization.CultureInfo.InvariantCulture), "axis " + axis + " 0");
	}

	// From the door, where a new pet appears, to a place beside a prop.
	public static void WalkFromTheDoor(float x, float z)
	{
		Walk("Horizontal", x);
		// A new pet appears at z = -7 and x = 0, so the +7 turns the target z into a distance; z =
		// 5.9 means a walk of 12.9.
		Walk("Vertical", z + 7);
	}

	/// <summary>
	/// Throws FormatException when nothing matches. The pattern is used as a regex, so special
	/// characters in it must be escaped.
	/// </summary>
	public static int Number(string text, string pattern) { return int.Parse(Regex.Match(text, pattern + @"(\d+)").Groups[1].Value); }

	// A new pet made in the main menu, the town then loading.
	public static void NewPet(string name = "Tom", int model = 0)
	{
		NewRun();
		Do("wait 2", "click MainMenu.TakeDailyReward", "click MainMenu.NewGame", "click MainMenu.ModelSelect " + model, "type NameInput " + name, "click MainMenu.PlayButton", "wait 1.5");
	}
}
