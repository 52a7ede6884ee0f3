// Stand-in for the game engine: UnityEngine.Object, the base of every engine object.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Base of engine objects. A destroyed object compares equal to null and converts to false.
	/// </summary>
	public class Object
	{
		internal string m_name = "";
		internal bool destroyed;

		public string name {
			get { return this is Component c ? c.gameObject.m_name : m_name; }
			set { if (this is Component c) c.gameObject.m_name = value; else m_name = value; }
		}

		/// <summary>Takes effect at the end of the current (or next) frame.</summary>
		public static void Destroy(Object obj)
		{
			if ((object)obj != null) Engine.destroyQueue.Add(obj);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.AddTimer(Time.time + t, null, () => Destroy(obj));
		}

		/// <summary>Keeps a root object (and its children) through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			if (go.transform.parent != null) {
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			go.keep = true;
		}

		/// <summary>A GameObject is built again from its prefab recipe, or copied when it has none.</summary>
		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Engine.InstantiateObject(go);
			if (original is Component c) {
				return Engine.InstantiateObject(c.gameObject).GetComponent(c.GetType());
			}
			Object copy = (Object)original.MemberwiseClone();
			copy.m_name = original.m_name + "(Clone)";
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			T copy = Instantiate(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) go.transform.SetParent(parent, false);
			return copy;
		}

		/// <summary>The first live, active component of the type in the scene.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				if (typeof(T) == typeof(GameObject)) return go as T;
				foreach (Component c in go.components) {
					if (c is T t) return t;
				}
			}
			return null;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null, yNull = (object)y == null;
			if (xNull && yNull) return true;
			if (yNull) return x.destroyed;
			if (xNull) return y.destroyed;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return (object)exists != null && !exists.destroyed;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null) return false;
			return this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}
}
