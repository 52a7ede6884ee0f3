using System;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: does the engine's part of starting the game. Starts the server stand-in (unless GAME_SERVER_URL is
/// set), registers the scene and prefab recipes, loads the Title scene (the game's own start), then runs the
/// commands read from standard input (see Host) until quit or the end of input.
/// </summary>
public static class Program
{
	public static int Main()
	{
		StandInServer server = null;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL"))) {
			int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out int port);
			server = StandInServer.Start(port);
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
			Console.WriteLine("[Host] server stand-in at " + server.Url);
		}

		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene("Title");
		for (int i = 0; i < 3; i++) Engine.Frame(1f / 60f);

		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			string output = Host.Run(line);
			if (output == null) break;
			if (output.Length > 0) Console.WriteLine(output);
		}

		server?.Stop();
		return 0;
	}
}
