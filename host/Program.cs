// The start: runs the game from level 0 (or the level given) and turns typed commands, one a
// line on standard input, into taps, clicks and keys, printing the screen after each.
using System;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int level = 0, seed = Environment.TickCount;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
				else level = int.Parse(args[i]);
			}
			GameHost host = new GameHost(seed);
			Console.WriteLine(host.Start(level));
			string line;
			while (!host.Ended && (line = Console.ReadLine()) != null)
			{
				if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				Console.WriteLine(host.Do(line));
			}
			return 0;
		}
	}
}
