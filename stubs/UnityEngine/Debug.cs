// Stand-in for the game engine: Debug, the log; lines go to standard output and to Application.logMessageReceived.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	/// <summary>
	/// Prints "[Log] msg", "[Warning] msg", "[Error] msg" or "[Exception] Type: msg" + stack trace to Console.Out
	/// (as it is at the call) and raises Application.logMessageReceived.
	/// </summary>
	public static class Debug
	{
		/// <summary>True, as in a development build; settable (stand-in only) to run as a release build.</summary>
		public static bool isDebugBuild { get; set; } = true;

		/// <summary>The engine would pause its editor here; prints "[Break]".</summary>
		public static void Break()
		{
			Console.Out.WriteLine("[Break]");
		}

		public static void Log(object message) { Write(LogType.Log, message); }

		public static void Log(object message, Object context) { Write(LogType.Log, message); }

		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }

		public static void LogWarning(object message) { Write(LogType.Warning, message); }

		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }

		public static void LogError(object message) { Write(LogType.Error, message); }

		public static void LogError(object message, Object context) { Write(LogType.Error, message); }

		public static void LogException(Exception exception)
		{
			string condition = exception.GetType().Name + ": " + exception.Message;
			string stack = string.Join("\n", Array.FindAll((exception.StackTrace ?? "").Split('\n'),
				line => !line.Contains("InvokeStub_") && !line.TrimStart().StartsWith("at System.Reflection.")));
			Console.Out.WriteLine("[Exception] " + condition + (stack.Length > 0 ? "\n" + stack : ""));
			Raise(condition, stack, LogType.Exception);
		}

		public static void LogException(Exception exception, Object context) { LogException(exception); }

		private static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine("[" + type + "] " + text);
			Raise(text, new StackTrace(2, false).ToString(), type);
		}

		/// <summary>Calls each handler; an exception from a handler is printed, not thrown back.</summary>
		private static void Raise(string condition, string stackTrace, LogType type)
		{
			Application.LogCallback handlers = Application.handlers;
			if (handlers == null) return;
			foreach (Application.LogCallback handler in handlers.GetInvocationList()) {
				try {
					handler(condition, stackTrace, type);
				} catch (Exception e) {
					Console.Out.WriteLine("[Exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				}
			}
		}
	}
}
