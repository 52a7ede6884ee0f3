// Stand-in for the game engine: UnityEngine.SceneManagement.Scene, a loaded scene by name.
namespace UnityEngine.SceneManagement
{
	/// <summary>A scene's name.</summary>
	public struct Scene
	{
		internal Scene(string name)
		{
			this.name = name;
		}

		public string name { get; }
	}
}
