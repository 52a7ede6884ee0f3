using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// スクリーンショットを PNG で保存する。
/// </summary>
public static class SavePNG
{
	/// <summary>
	/// Starts saving the screen to persistentDataPath/name.png and returns that path. The file is
	/// written later, so wait for it with FileSaveCheck. An older file of that name is deleted
	/// first so the wait is for the new one.
	/// </summary>
	public static string SaveScreenShot(string name)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		string path = Path.Combine(Application.persistentDataPath, name + ".png");
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		ScreenCapture.CaptureScreenshot(path);
		return path;
	}

	/// <summary>
	/// Waits frame by frame until the file exists.
	/// </summary>
	public static IEnumerator FileSaveCheck(string path)
	{
		while (!File.Exists(path))
		{
			yield return null;
		}
	}
}
