// Stand-in for the game engine: Screen, a fixed 1136x640 screen.
namespace UnityEngine
{
	/// <summary>The screen size in pixels.</summary>
	public static class Screen
	{
		public static int width {
			get { return 1136; }
		}

		public static int height {
			get { return 640; }
		}
	}
}
