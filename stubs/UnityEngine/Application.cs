// Stand-in for the game engine: Application, the data folder and the log event.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>persistentDataPath is the GAME_DATA_DIR setting (default ./data), read at start and at Engine.Reset.</summary>
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback handlers;

		/// <summary>Raised for every Debug message. Engine.Reset removes the handlers.</summary>
		public static event LogCallback logMessageReceived {
			add { handlers += value; }
			remove { handlers -= value; }
		}

		public static string persistentDataPath { get; private set; } = DataPath();

		internal static void Reset()
		{
			handlers = null;
			persistentDataPath = DataPath();
		}

		private static string DataPath()
		{
			string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			return Path.GetFullPath(string.IsNullOrEmpty(dir) ? "./data" : dir);
		}
	}
}
