// Runs the game's server stand-in on its own: port from the first argument or GAME_SERVER_PORT
// (0 or unset: any free port). It prints its URL and serves until standard input closes or it is killed.
using System;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			int port = string.IsNullOrEmpty(portText) ? 0 : int.Parse(portText);
			StandInServer server = StandInServer.Start(port);
			Console.WriteLine("[Server] listening on " + server.Url);
			while (Console.In.ReadLine() != null)
			{
			}
			server.Stop();
		}
	}
}
