// The host's command loop: what a player's taps, clicks and keys would do, sent to the engine
// stand-in, and the screen printed after each command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Hosting;

namespace Host
{
	public class GameHost
	{
		/// <summary>Frames run after each command, so its effects (a level load included) show.</summary>
		const int SettleFrames = 3;

		public GameHost(int seed)
		{
			Engine.Reset();
			Engine.Seed(seed);
			Levels.Register();
		}

		public bool Ended { get { return Engine.QuitRequested; } }

		public string Start(int level)
		{
			Engine.LoadLevel(level);
			Frames(SettleFrames);
			return Screen();
		}

		/// <summary>Runs one command and returns the screen after it.</summary>
		public string Do(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
			string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length).Trim() : "";
			if (words[0] == "objects") return Objects();
			string error;
			try { error = Run(words, rest); }
			catch (FormatException) { error = "bad number in: " + line.Trim(); }
			if (error != null) return error;
			Frames(SettleFrames);
			return Screen();
		}

		/// <summary>Carries out one command: null when it went to the game, else what was wrong
		/// with it.</summary>
		string Run(string[] words, string rest)
		{
			string error = null;
			switch (words[0])
			{
				case "click": error = Control(rest, id => Engine.SetControl(id, true)); break;
				case "pick": error = Arg(words, 3) ?? Control(words[1], id => Engine.SetControl(id, int.Parse(words[2]))); break;
				case "type": error = Arg(words, 2) ?? Control(words[1], id => Engine.SetControl(id, words.Length > 2 ? words[2] : "")); break;
				case "slide": error = Arg(words, 3) ?? Control(words[1], id => Engine.SetControl(id, float.Parse(words[2], CultureInfo.InvariantCulture))); break;
				case "key":
					foreach (string k in rest.Split(new[] { ' ', '+' }, StringSplitOptions.RemoveEmptyEntries))
					{
						KeyCode code;
						if (Enum.TryParse(k, out code)) Engine.HoldKey(code); else error = "unknown key " + k;
					}
					break;
				case "tap": error = Tap(rest); break;
				case "hold": error = Hold(rest); break;
				case "wait":
					float s;
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out s)) error = "wait takes seconds";
					else Frames((int)Math.Round(s / Engine.FrameLength));
					break;
				case "quit": Engine.QuitRequested = true; return "bye";
				default: error = "unknown command " + words[0]; break;
			}
			return error;
		}

		static string Arg(string[] words, int count) { return words.Length < count ? "missing arguments" : null; }

		/// <summary>Finds a numbered control by its number or its text and sets what it returns.</summary>
		static string Control(string which, Action<int> set)
		{
			int id;
			if (!int.TryParse(which, out id))
			{
				GUIRecord r = Engine.Drawn.FirstOrDefault(c => c.Id > 0 && c.Text == which) ?? Engine.Drawn.FirstOrDefault(c => c.Id > 0 && c.Text != null && c.Text.Contains(which));
				if (r == null) return "no control \"" + which + "\" on the screen";
				id = r.Id;
			}
			else if (!Engine.Drawn.Any(c => c.Id == id)) return "no control #" + id + " on the screen";
			set(id);
			return null;
		}

		/// <summary>The middle of the enabled GUITexture of that name on the screen, if there is one.</summary>
		static Vector3? OnScreen(string name)
		{
			foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
				if (t.name == name && t.enabled)
				{
					Vector3 p = t.transform.position;
					return new Vector3(p.x * UnityEngine.Screen.width + t.pixelInset.x + t.pixelInset.width / 2, p.y * UnityEngine.Screen.height + t.pixelInset.y + t.pixelInset.height / 2, 0);
				}
			return null;
		}

		/// <summary>"hold name seconds dx dy": a touch kept on the GUITexture of that name (a stick),
		/// dx and dy pixels from its middle, for that long, then lifted.</summary>
		string Hold(string args)
		{
			string[] a = args.Split(' ');
			string name = a[0];
			float seconds, dx = 0, dy = 0;
			if (a.Length < 2 || !float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) return "hold takes a name, seconds, and an offset dx dy";
			if (a.Length > 3) { dx = float.Parse(a[2], CultureInfo.InvariantCulture); dy = float.Parse(a[3], CultureInfo.InvariantCulture); }
			Vector3? at = OnScreen(name);
			if (at == null) return "no \"" + name + "\" on the screen to hold";
			int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameLength));
			for (int i = 0; i <= frames && !Engine.QuitRequested; i++)
			{
				Engine.Touch(at.Value + new Vector3(dx, dy, 0), i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Stationary);
				Frames(1);
			}
			return null;
		}

		/// <summary>A touch that begins, with mouse button 0, where the camera sees the object or
		/// on the GUITexture of that name.</summary>
		static string Tap(string name)
		{
			Vector3? at = OnScreen(name);
			if (at == null)
			{
				GameObject go = GameObject.Find(name);
				if (go == null) return "nothing called \"" + name + "\" to tap";
				Camera cam = Camera.main;
				Collider c = go.GetComponent<Collider>();
				Vector3 p = cam.WorldToScreenPoint(c != null ? go.transform.TransformPoint(c.center) : go.transform.position);
				if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > UnityEngine.Screen.width || p.y > UnityEngine.Screen.height) return name + " is not in view";
				at = p;
			}
			Engine.Touch(at.Value, TouchPhase.Began);
			return null;
		}

		public void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.QuitRequested; i++)
			{
				Engine.AwaitDownloads(100);
				Engine.Step();
			}
		}

		public string Screen()
		{
			StringBuilder b = new StringBuilder();
			b.AppendLine("== level " + Engine.LoadedLevel + " " + Levels.Name(Engine.LoadedLevel) + string.Format(CultureInfo.InvariantCulture, "  time {0:0.0}s", Time.time));
			foreach (GUIRecord r in Engine.Drawn) b.AppendLine(Clip(r.ToString()));
			foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType(typeof(GUITexture)))
				if (t.enabled) b.AppendLine("   hotkey " + t.name);
			Drain(b, "log", Engine.Log);
			Drain(b, "sound", Engine.Sounds);
			Drain(b, "opened", Engine.OpenedUrls);
			if (Engine.QuitRequested) b.AppendLine("(the game quit)");
			return b.ToString().TrimEnd();
		}

		static string Clip(string s)
		{
			s = s.Replace("\n", "\\n");
			return s.Length > 160 ? s.Substring(0, 157) + "..." : s;
		}

		static void Drain(StringBuilder b, string label, List<string> lines)
		{
			foreach (string l in lines) b.AppendLine(label + ": " + Clip(l));
			lines.Clear();
		}

		string Objects()
		{
			StringBuilder b = new StringBuilder();
			foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Select(t => ((Transform)t).gameObject))
				b.AppendLine(go.name + " [" + go.tag + "] " + go.transform.position);
			return b.ToString().TrimEnd();
		}
	}
}
