// Stand-in for the Unity engine's Application, Screen, PlayerPrefs, QualitySettings and Gizmos.
// The licence check here always refuses: genuineCheckAvailable is true and genuine is false.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static bool genuineCheckAvailable { get { return true; } }
		public static bool genuine { get { return false; } }
		/// <summary>
		/// Unity reports the platform the player runs on, but this stub always gives Android.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static int levelCount { get { return Engine.LevelCount; } }
		/// <summary>Swaps levels at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void LoadLevel(string name)
		{
			int i = Engine.LevelIndex(name);
			if (i < 0) Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the build settings.");
			else Engine.RequestLoad(i);
		}
		/// <summary>
		/// Unity opens the address in the device's browser. This stub only adds it to
		/// Engine.OpenedUrls, which GameHost's Screen prints and clears.
		/// </summary>
		public static void OpenURL(string url) { Engine.OpenedUrls.Add(url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public static class Screen
	{
		/// <summary>
		/// Unity gives the current screen size in pixels. This stub always gives 800 by 480, and
		/// SetResolution ignores its arguments.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
		public static int masterTextureLimit;
	}

	/// <summary>Editor-only drawing: nothing is drawn in a player.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	/// <summary>Saved preferences, kept in memory and written to one file (DESTINY_PREFS, or
	/// ~/.destiny/playerprefs.txt) by Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;

		/// <summary>The file that holds the preferences; setting it reloads them from there.</summary>
		internal static string FilePath
		{
			get
			{
				if (path == null)
					path = Environment.GetEnvironmentVariable("DESTINY_PREFS") ??
						System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".destiny", "playerprefs.txt");
				return path;
			}
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return values;
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string key = Unescape(f[1]);
					if (f[0] == "i") values[key] = int.Parse(f[2], CultureInfo.InvariantCulture);
					else if (f[0] == "f") values[key] = float.Parse(f[2], CultureInfo.InvariantCulture);
					else values[key] = Unescape(f[2]);
				}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char n = s[++i];
				b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
			}
			return b.ToString();
		}

		public static void Save()
		{
			StringBuilder b = new StringBuilder();
			foreach (var kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : kv.Value is int ? ((int)kv.Value).ToString(CultureInfo.InvariantCulture) : Escape((string)kv.Value);
				b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(v).Append('\n');
			}
			string dir = System.IO.Path.GetDirectoryName(FilePath);
			if (dir != "") Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, b.ToString());
		}
		public static void DeleteAll() { Values.Clear(); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }
		/// <summary>A key that is missing, or holds another type, reads as 0 or "".</summary>
		public static int GetInt(string key) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
	}
}
