// The host: plays the Unity player's part. Loads scene 0, then reads one command a line from standard input.
using System;
using System.IO;

static class Program
{
	static void Main()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS")))
			Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cutepocketpets_prefs"));
		Game.Start();
		string line;
		while (!Game.Ended && (line = Console.ReadLine()) != null) Game.Run(line);
		Game.End();
	}
}
