// Test helper: a fresh game on the host with its own save file, played by typed commands.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class Play
	{
		public readonly GameHost Host;
		public string Screen;

		public readonly string Prefs;

		/// <summary>A new start of the game at a level (none for -1), on a new save file or on
		/// the one given.</summary>
		public Play(int level = -1, string prefs = null, int seed = 7)
		{
			Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "destiny-test-" + Guid.NewGuid() + ".txt");
			Engine.PrefsFile = Prefs;
			Host = new GameHost(seed);
			if (level >= 0) Screen = Host.Start(level);
		}

		public Play Do(params string[] commands)
		{
			foreach (string c in commands) Screen = Host.Do(c);
			return this;
		}

		/// <summary>A hero made on the creation screen, now in the town.</summary>
		public static Play NewHero(string name = "Aria")
		{
			return new Play(3).Do("type 6 " + name, "click Continue", "wait 0.5");
		}

		/// <summary>A new hero in the town, past the rating prompt if it came up.</summary>
		public static Play InTown()
		{
			Play play = NewHero();
			return play.Screen.Contains("Maybe later") ? play.Do("click Maybe later") : play;
		}

		/// <summary>A line typed into the developer console (F6 with Escape).</summary>
		public Play Console(string line)
		{
			return Do("key F6 Escape", "type 1 " + line, "click Submit");
		}

		public Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

		public int Level { get { return Engine.LoadedLevel; } }
		public T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
		public Player Player { get { return Find<Player>("PlayerScript"); } }
	}
}
