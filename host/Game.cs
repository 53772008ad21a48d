// The host's commands: what the Unity player does for a phone's player (frames, touches, buttons, keys).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	public static bool Ended;

	/// <summary>
	/// Resets the engine, input, ads and network simulation before the scenes are registered and
	/// level 0 is requested, then runs one frame before Program reads the first command.
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		Input.Reset();
		GoogleMobileAd.Reset();
		PhotonNetwork.Reset();
		AudioListener.volume = 1;
		Ended = false;
		Scenes.Register();
		Application.LoadLevelAsync(0);
		Frame();
	}

	public static void End()
	{
		// Program.Main calls End again after its read loop, so after a quit command the prefs are
		// saved a second time.
		PlayerPrefs.Save();
		Ended = true;
	}

	static void Frame()
	{
		// Once the game has ended, no command advances the game any further.
		if (Ended) return;
		Engine.Frame();
		// A quit the game asks for during a frame ends the host too, which stops Program's read
		// loop.
		if (Engine.quitRequested) { Console.WriteLine("The game has quit."); End(); }
	}

	public static void Wait(float seconds)
	{
		// Converts seconds to a rounded frame count: with a frame time of 0.02, 1.5 s gives 75
		// frames, and 0.005 s gives 0 frames. It stops early if a frame ends the game.
		for (int i = Mathf.RoundToInt(seconds / Engine.FrameTime); i > 0 && !Ended; i--) Frame();
	}

	public static void Run(string line)
	{
		// Splitting with RemoveEmptyEntries makes runs of spaces count as one separator. Blank
		// lines and lines starting with # do nothing.
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string rest = string.Join(" ", w.Skip(1));
		switch (w[0])
		{
			case "look": Console.Write(Look()); break;
			// The target has the form Script.Method, and a third word, if present, is the
			// argument.
			case "click": Click(w[1], w.Length > 2 ? w[2] : null); break;
			// The text is every word after the object name, so it can hold spaces, though runs of
			// spaces collapse to one.
			case "type": TypeInto(w[1], string.Join(" ", w.Skip(2))); break;
			// The key name must match a KeyCode member name; a frame follows so scripts see the
			// press.
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Frame(); break;
			// Runs no frame, so the value is first seen by the next command that runs one.
			case "axis": Input.axes[w[1]] = Number(w[2]); break;
			case "button": Input.PressButton(w[1]); Frame(); break;
			case "swipe": Input.Swipe(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4]))); Frame(); Frame(); break;
			case "wait": Wait(Number(w[1])); break;
			// Delivered without a frame, like the offline and full flags below.
			case "pause": Engine.Broadcast("OnApplicationPause", true); break;
			case "prefs": foreach (string l in PlayerPrefs.Lines()) Console.WriteLine(l); break;
			case "offline": PhotonNetwork.serverOffline = true; break;
			case "full": PhotonNetwork.serverFull = true; break;
			case "opponent": Opponent(w); break;
			case "quit": End(); break;
			default: Console.WriteLine("Unknown command: " + w[0]); break;
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// What a UI button does: calls that public method of the active script, then one frame.
	public static void Click(string target, string arg)
	{
		// "MainMenu.Play" splits into the script's short type name and the method.
		string[] parts = target.Split('.');
		// Takes scripts on active objects only, enabled ones first, so a disabled match is used
		// only when no enabled one exists.
		MonoBehaviour script = Engine.SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>())
			.Where(b => b.GetType().Name == parts[0]).OrderBy(b => b.enabled ? 0 : 1).FirstOrDefault();
		// Only public instance methods are found; a target without a dot or with no matching
		// script prints the message.
		MethodInfo method = parts.Length < 2 ? null : script?.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
		if (method == null) { Console.WriteLine("Nothing to click: " + target); return; }
		ParameterInfo[] ps = method.GetParameters();
		// Only the first parameter gets the argument, converted from text: "click MainMenu.Pick 2"
		// passes the int 2, and a zero-parameter method ignores the argument.
		try { method.Invoke(script, ps.Length == 0 ? new object[0] : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) }); }
		catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException) { Console.WriteLine("Can't click " + target + ": " + e.Message); }
		// Runs even after a failed call, but not when nothing was found.
		Frame();
	}

	public static void TypeInto(string objectName, string text)
	{
		// Takes the first active input field whose GameObject name matches, then sets its text
		// directly.
		InputField field = Engine.Active<InputField>().FirstOrDefault(f => f.name == objectName);
		if (field == null) { Console.WriteLine("No input field " + objectName); return; }
		field.text = text;
		Frame();
	}

	static void Opponent(string[] w)
	{
		bool done = false;
		// The assignment's value is true, so "host" always succeeds.
		if (w[1] == "host") done = PhotonNetwork.remoteRoomOpen = true;
		else if (w[1] == "join") done = PhotonNetwork.RemoteJoins();
		else if (w[1] == "leave") done = PhotonNetwork.RemoteLeaves();
		else if (w[1] == "rpc") done = PhotonNetwork.RemoteRpc(w[2], w.Skip(3).Cast<object>().ToArray());
		// Reached for join, leave and rpc when the simulation refuses, and for any unknown
		// subcommand. For rpc, the words after the method name are passed as strings.
		if (!done) Console.WriteLine("The opponent can't do that now.");
		// Runs even when the opponent couldn't act.
		Frame();
	}

	// Every active text with something in it, the image fills, the GUI labels and the shown ads.
	public static string Look()
	{
		var s = new System.Text.StringBuilder();
		// Lines follow SceneObjects order, and one object can add several lines: text, playing
		// clip, text mesh and image.
		foreach (GameObject go in Engine.SceneObjects())
		{
			if (!go.activeInHierarchy) continue;
			Text text = go.GetComponent<Text>();
			// Empty texts are skipped, and newlines are flattened onto one line.
			if (text != null && text.enabled && text.text != "") s.AppendLine(go.name + ": " + Flat(text.text));
			AudioSource audio = go.GetComponent<AudioSource>();
			if (audio != null && audio.enabled && audio.isPlaying) s.AppendLine(go.name + ": " + audio.clip.name);
			TextMesh mesh = go.GetComponent<TextMesh>();
			// Unlike the other components here, the TextMesh is not checked for enabled.
			if (mesh != null && mesh.text != "") s.AppendLine(go.name + ": " + Flat(mesh.text));
			Image image = go.GetComponent<Image>();
			if (image != null && image.enabled)
				s.AppendLine(go.name + ": image " + (image.sprite == null ? "" : image.sprite.name + " ") + "fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
		}
		foreach (string label in Engine.guiLabels) s.AppendLine("GUI: " + label);
		foreach (string ad in GoogleMobileAd.Shown()) s.AppendLine("Ad: " + ad);
		// Shown only when the listener volume is exactly 0.
		if (AudioListener.volume == 0) s.AppendLine("Sound: off");
		return s.ToString();
	}

	/// <summary>
	/// "Best\nScore" becomes "Best / Score".
	/// </summary>
	static string Flat(string text) { return text.Replace("\n", " / "); }
}
