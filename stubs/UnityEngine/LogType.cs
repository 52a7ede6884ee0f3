// Stand-in for the game engine: LogType, the kind of a log message.
namespace UnityEngine
{
	/// <summary>Kind of message passed to Application.logMessageReceived.</summary>
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}
}
