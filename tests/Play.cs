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

		public Play(int level = -1, int seed = 7)
		{
			PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "destiny-test-" + Guid.NewGuid() + ".txt");
			Host = new GameHost(seed);
			if (level >= 0) Screen = Host.Start(level);
		}

		public Play Do(params string[] commands)
		{
			foreach (string c in commands) Screen = Host.Do(c);
			return this;
		}

		public int Level { get { return Engine.LoadedLevel; } }
		public T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
		public Player Player { get { return Find<Player>("PlayerScript"); } }
	}
}
