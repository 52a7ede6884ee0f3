using UnityEngine;

/// <summary>
/// シングルトンの MonoBehaviour。Instance は Awake で登録された生きている T を返し、無ければ T の名前の
/// GameObject を作って T を付け、シーンをまたいで残す。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T sInstance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a scene-owned one is replaced after
			// its scene unloads.
			if (sInstance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				sInstance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return sInstance;
		}
	}

	/// <summary>
	/// Registers an instance placed in a scene. Subclasses with their own Awake must call this.
	/// </summary>
	protected virtual void Awake()
	{
		if (sInstance == null)
		{
			sInstance = this as T;
		}
	}
}
