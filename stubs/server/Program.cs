// Starts the web service stand-in: dotnet run --project stubs/server -- [--port 8080]
// Point the game at it with http_proxy=http://127.0.0.1:PORT; Ctrl+C or kill stops it.
using System;

namespace Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8080;
			int at = Array.IndexOf(args, "--port");
			if (at >= 0 && (at + 1 >= args.Length || !int.TryParse(args[at + 1], out port)))
			{
				Console.Error.WriteLine("usage: Server [--port N]");
				return 2;
			}
			using (GameServer server = GameServer.Start(port))
			{
				Console.WriteLine("web service stand-in on " + server.Url + " (start the game with http_proxy=" + server.Url + ")");
				server.WaitForShutdown();
			}
			return 0;
		}
	}
}
