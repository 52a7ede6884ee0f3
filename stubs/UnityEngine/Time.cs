// Stand-in for the game engine: Time, set by Engine.Frame.
namespace UnityEngine
{
	/// <summary>deltaTime of the current frame, game time since Engine.Reset, and the frame number.</summary>
	public static class Time
	{
		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static int frameCount { get; internal set; }
	}
}
