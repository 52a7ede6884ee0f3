/*
 * Logs the scene name, then loads that scene by name, replacing the open scenes.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// シーン遷移。
/// </summary>
public class SceneTransition : SingletonMonoBehaviour<SceneTransition>
{
	public void LoadLevel(string sceneName)
	{
		Debug.Log("LoadLevel: " + sceneName);
		SceneManager.LoadScene(sceneName);
	}
}
