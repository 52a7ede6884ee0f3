// Stand-in for the game engine: Input; a tap (Engine.Tap) is the only input.
namespace UnityEngine
{
	/// <summary>"Fire1" (and mouse button 0) is down during the frame after Engine.Tap().</summary>
	public static class Input
	{
		internal static bool fire1;

		public static bool GetButtonDown(string buttonName)
		{
			return buttonName == "Fire1" && fire1;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && fire1;
		}
	}
}
