// Stand-in for the Unity player loop: scenes, frames, messages, coroutines and destruction.
// Not a Unity API: the host program (host/) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static List<string> sceneNames = new List<string>();
		public static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		internal static int pendingLevel = -1;
		public static int frameCount;
		public static double time, levelLoadTime;
		public static bool quitRequested;
		public static List<string> guiLabels = new List<string>();

		public static void Reset()
		{
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear();
			pendingLevel = -1; frameCount = 0; time = levelLoadTime = 0; quitRequested = false;
			Time.timeScale = 1; Application.loadedLevel = -1;
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.asset && !o.destroyed).ToList(); }

		public static IEnumerable<T> Active<T>() where T : Component
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is T t && !c.destroyed && (!(c is Behaviour b) || b.enabled)) yield return t;
		}

		public static void Frame()
		{
			frameCount++;
			// Every frame lasts a fixed 1/30 s of game time scaled by timeScale, unlike Unity,
			// where deltaTime measures the real time the frame took.
			Time.deltaTime = FrameTime * Time.timeScale;
			time += Time.deltaTime;
			Input.BeginFrame();
			// A requested scene is swapped in whole at the start of the next frame, unlike Unity,
			// whose LoadLevelAsync loads over several frames.
			if (pendingLevel >= 0) LoadPending();
			PhotonNetwork.Deliver();
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start"); }
			Physics.Step();
			Send("Update");
			RunCoroutines();
			Send("LateUpdate");
			guiLabels.Clear();
			Send("OnGUI");
			DestroyQueued();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.isActiveAndEnabled) Call(mb, message);
		}

		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.isActiveAndEnabled) Call(mb, message, args);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}

		// Calls a script's message by name, whatever its access; an exception is logged and the frame goes on.
		public static bool Call(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] actual = ps.Length == 0 ? new object[0] : ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : null).ToArray();
			try
			{
				object result = m.Invoke(target, actual);
				if (result is IEnumerator routine) StartCoroutine(target, name, routine);
			}
			catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException) { Console.Error.WriteLine(e.Message); }
			return true;
		}

		static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, methodName = name, routine = routine };
			if (Advance(c)) coroutines.Add(c);
			return c;
		}

		static bool Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) return false;
			}
			catch (Exception e) { Console.Error.WriteLine(e); return false; }
			c.resumeFrame = frameCount + 1;
			// Only WaitForSeconds delays a resume; anything else that is yielded, including an
			// AsyncOperation or another coroutine, resumes on the next frame, whereas Unity waits
			// for it to finish.
			c.resumeTime = c.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c) || c.resumeFrame > frameCount || c.resumeTime > time) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				coroutines.Remove(c);
				if (Advance(c)) coroutines.Add(c);
			}
		}

		static void DestroyQueued()
		{
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o.destroyed) continue;
				if (o is GameObject go) DestroyNow(go);
				else if (o is Component c && !(c is Transform))
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					if (c is MonoBehaviour mb) { behaviours.Remove(mb); coroutines.RemoveAll(r => r.owner == (object)mb); }
				}
				else o.destroyed = true;
			}
			destroyQueue.Clear();
		}

		static void DestroyNow(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			coroutines.RemoveAll(r => r.owner.gameObject == (object)go);
			objects.Remove(go);
		}

		static void LoadPending()
		{
			int index = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in SceneObjects().ToList())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			objects.RemoveAll(o => o.asset && !Resources.Holds(o.transform.root.gameObject));
			Physics.Clear();
			GoogleMobileAd.CloseInterstitial();
			Application.loadedLevel = index;
			levelLoadTime = time;
			Action build;
			if (sceneBuilders.TryGetValue(sceneNames[index], out build)) build();
			else Console.WriteLine("Scene " + sceneNames[index] + " is not built yet.");
		}

		// Marks a hierarchy as an asset (a prefab): it is in no scene and never updates.
		public static GameObject Asset(GameObject go)
		{
			go.asset = true;
			foreach (Transform child in go.transform.children) Asset(child.gameObject);
			return go;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation { }

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.time; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelLoadTime); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is a fixed 1280×720, unlike Unity, which reports the actual screen size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public enum SystemLanguage { English, Russian, Belarusian, Ukrainian }
	public enum RuntimePlatform { Android, IPhonePlayer, WP8Player }

	public static class Application
	{
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get { return loadedLevel < 0 ? "" : Engine.sceneNames[loadedLevel]; } }
		/// <summary>
		/// This is always Android here, unlike Unity, which reports the platform the player runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				// The language is read from the LANG environment variable rather than from the
				// device language that Unity reports; any value not starting with ru, be or uk
				// gives English.
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("ru")) return SystemLanguage.Russian;
				if (lang.StartsWith("be")) return SystemLanguage.Belarusian;
				if (lang.StartsWith("uk")) return SystemLanguage.Ukrainian;
				return SystemLanguage.English;
			}
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			int index = Engine.sceneNames.IndexOf(name);
			if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded");
			else Engine.pendingLevel = index;
			return new AsyncOperation();
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			// The index is stored without a range check, unlike Unity, which logs an error for a
			// scene index that is not in the build.
			Engine.pendingLevel = index;
			return new AsyncOperation();
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quitRequested = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}
}
