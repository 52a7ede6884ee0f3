// Stand-in for the game engine: UnityEngine.SceneManagement.SceneManager; scenes are recipes registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
	/// <summary>LoadScene destroys what DontDestroyOnLoad does not keep and runs the scene's recipe (none: an
	/// empty scene). Called during a frame, the load happens at the frame's end.</summary>
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene(Engine.sceneName);
		}
	}
}
