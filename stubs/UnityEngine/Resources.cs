// Stand-in for the game engine: Resources, loading assets by path.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// GameObject: the registered prefab recipe or a blank prefab (a template, not in the scene; Instantiate it).
	/// Sprite / AudioClip: a blank asset named after the path's last segment. TextAsset: Resources/&lt;path&gt;.txt,
	/// .json or .bytes under the program's folder, else null.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset)) return LoadText(path);
			string key = type.Name + ":" + path;
			if (Engine.assets.TryGetValue(key, out Object asset)) return asset;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject)) asset = Engine.LoadPrefab(path);
			else if (type == typeof(Sprite)) asset = new Sprite(last);
			else if (type == typeof(AudioClip)) asset = new AudioClip(last);
			if (asset != null) Engine.assets[key] = asset;
			return asset;
		}

		private static TextAsset LoadText(string path)
		{
			string basePath = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in new[] { ".txt", ".json", ".bytes" }) {
				if (File.Exists(basePath + ext)) {
					TextAsset text = new TextAsset(File.ReadAllText(basePath + ext));
					text.name = Path.GetFileName(path);
					return text;
				}
			}
			return null;
		}
	}
}
