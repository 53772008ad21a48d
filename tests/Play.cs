// Starts the game as the host does, with PlayerPrefs cleared and a fixed Random seed, and plays typed commands.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "cutepocketpets-test-prefs-" + Environment.ProcessId);

	public static void NewRun(bool clearPrefs = true)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		if (!clearPrefs) Game.End();
		PlayerPrefs.Reload();
		if (clearPrefs) PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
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
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}

	public static string Look() { return Game.Look(); }

	public static int Number(string text, string pattern) { return int.Parse(Regex.Match(text, pattern + @"(\d+)").Groups[1].Value); }

	// A new pet made in the main menu, the town then loading.
	public static void NewPet(string name = "Tom", int model = 0)
	{
		NewRun();
		Do("wait 2", "click MainMenu.TakeDailyReward", "click MainMenu.NewGame", "click MainMenu.ModelSelect " + model, "type NameInput " + name, "click MainMenu.PlayButton", "wait 1");
	}
}
