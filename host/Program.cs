// The start: reads the options, loads the first scene and runs the typed commands, one a line.
using System;
using System.IO;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			var options = Options.Parse(args);
			if (options == null)
			{
				Console.Error.WriteLine("usage: Host [--data DIR] [--screen WxH] [--platform NAME] [--seed N] < commands");
				return 2;
			}
			var game = new Game(options, new RepeatCollapsingWriter(Console.Out));
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				if (!game.Do(line)) return 0;
			}
			game.Do("quit");
			return 0;
		}
	}
}
