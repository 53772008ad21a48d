// Stand-in for Unity's PlayerPrefs: kept in a key=value file named by the environment variable PLAYERPREFS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
				// With PLAYERPREFS unset or naming no file, prefs start empty. If the variable is
				// unset, Save writes nothing, so values last only for the run, while Unity keeps
				// them on disk.
				if (string.IsNullOrEmpty(path) || !File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.IndexOf('=');
					if (eq < 0 || line.Length < eq + 3) continue;
					string key = line.Substring(0, eq), type = line.Substring(eq + 1, 2), raw = line.Substring(eq + 3);
					if (type == "i:") values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
					else if (type == "f:") values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
					else values[key] = raw.Replace("\\n", "\n");
				}
				return values;
			}
		}

		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		public static void DeleteAll() { Values.Clear(); }

		// Forgets what is in memory, so that the next read loads the file again.
		public static void Reload() { values = null; }

		public static string Format(string key, object v)
		{
			if (v is int) return key + "=i:" + ((int)v).ToString(CultureInfo.InvariantCulture);
			if (v is float) return key + "=f:" + ((float)v).ToString("R", CultureInfo.InvariantCulture);
			return key + "=s:" + ((string)v).Replace("\n", "\\n");
		}

		public static IEnumerable<string> Lines() { return Values.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => Format(p.Key, p.Value)); }

		public static void Save()
		{
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
			if (!string.IsNullOrEmpty(path)) File.WriteAllLines(path, Lines());
		}
	}
}
