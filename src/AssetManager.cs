using System.IO;
using UnityEngine;

/// <summary>
/// Hands out assets and keeps the downloaded master data on local storage. Assets come from
/// Resources; master data is written to persistentDataPath/MasterData/&lt;name&gt;.json.
/// </summary>
public class AssetManager {

	/// <summary>The one shared instance (asset lookups go through it).</summary>
	public static AssetManager instance = new AssetManager();

	/// <summary>
	/// Loads the asset at path (for example "Prefabs/Battle/CoinEffect").
	/// </summary>
	public T GetAssetFromBundle<T>(string path) where T : Object {
		return Resources.Load<T>(path);
	}

	/// <summary>
	/// Saves raw master data bytes as persistentDataPath/MasterData/fileName.json, creating the
	/// folder when needed and replacing an older file.
	/// </summary>
	public static void SaveLocalMasterData(byte[] data, string fileName) {
		string dir = Application.persistentDataPath + "/MasterData/";
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(dir + fileName + ".json", data);
	}

	/// <summary>
	/// Reads back what SaveLocalMasterData wrote; null when nothing was saved under that name.
	/// </summary>
	public static string LoadLocalMasterData(string fileName) {
		string path = Application.persistentDataPath + "/MasterData/" + fileName + ".json";
		if (!File.Exists(path)) {
			return null;
		}
		return File.ReadAllText(path, System.Text.Encoding.UTF8);
	}
}
