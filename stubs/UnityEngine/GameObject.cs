// Stand-in for the game engine: GameObject, a named node holding components; its transform is a RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// A scene object. Created active at the root; objects made while a prefab template is built are templates
	/// (never active, not in the scene).
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_active = true;
		internal bool template;
		internal bool keep;
		internal Func<GameObject> recipe;
		private readonly RectTransform m_transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			m_name = name;
			template = Engine.templateMode;
			m_transform = new RectTransform();
			m_transform.go = this;
			components.Add(m_transform);
			if (!template) Engine.objects.Add(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform {
			get { return m_transform; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return m_active; }
		}

		public bool activeInHierarchy {
			get {
				if (!m_active || template || destroyed) return false;
				Transform p = m_transform.parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Activation runs pending Awake calls; deactivation calls OnDisable and OnBecameInvisible.</summary>
		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>Awake runs at once when the object is active in the hierarchy.</summary>
		public Component AddComponent(Type componentType)
		{
			if (typeof(UI.Graphic).IsAssignableFrom(componentType) && GetComponent<CanvasRenderer>() == null) {
				AddComponent(typeof(CanvasRenderer));
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
			return c;
		}

		/// <summary>The first component that is (or derives from / implements) T.</summary>
		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) {
				if (c is T t) list.Add(t);
			}
			return list.ToArray();
		}

		/// <summary>Depth first over this object and its children; only active objects unless includeInactive.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Subtree(this)) {
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is T t) list.Add(t);
				}
			}
			return list.ToArray();
		}

		/// <summary>An active object by name, or by path ("A/B", "/Root/A") matched from its end.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.AllObjects()) {
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && (object)t != null && t.gameObject.m_name == parts[i]) {
					t = t.parent;
					i--;
				}
				if (i < 0 && (!name.StartsWith("/") || (object)t == null)) return go;
			}
			return null;
		}
	}
}
