// Stand-in for the game engine: Engine is not part of the engine's API; it is the loop the host and the tests
// drive (frames, scenes, prefab recipes, input) in place of the engine's own player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	/// <summary>
	/// Runs frames: Start, Update, due Invokes, coroutines, LateUpdate, end-of-frame coroutines, then Destroy and
	/// a pending scene load. Holds the registered scene and prefab recipes.
	/// </summary>
	public static class Engine
	{
		private sealed class Timer
		{
			public float due;
			public MonoBehaviour owner;
			public Action action;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<Timer> timers = new List<Timer>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		private static readonly Dictionary<string, Type> behaviourTypes = new Dictionary<string, Type>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static bool inFrame;
		internal static bool endOfFrame;
		internal static bool templateMode;
		internal static string sceneName = "";
		private static string pendingScene;
		private static bool tapPending;

		/// <summary>Destroys every object and forgets scenes, prefabs, assets, timers and log handlers; time starts
		/// again at 0; re-reads GAME_DATA_DIR and GAME_SEED and clears the PlayerPrefs cache.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			timers.Clear();
			scenes.Clear();
			prefabs.Clear();
			assets.Clear();
			inFrame = endOfFrame = templateMode = tapPending = false;
			pendingScene = null;
			sceneName = "";
			Input.fire1 = false;
			Time.time = Time.deltaTime = 0f;
			Time.frameCount = 0;
			Application.Reset();
			PlayerPrefs.Reset();
			Random.Reset();
		}

		/// <summary>One frame of dt seconds.</summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			Time.time += dt;
			Time.frameCount++;
			Input.fire1 = tapPending;
			tapPending = false;
			inFrame = true;
			endOfFrame = false;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live) {
				if (mb.awoken && !mb.started && mb.isActiveAndEnabled && !mb.destroyed) {
					mb.started = true;
					mb.Send("Start");
				}
			}
			foreach (MonoBehaviour mb in live) {
				if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) mb.Send("Update");
			}
			RunTimers();
			RunCoroutines(false);
			foreach (MonoBehaviour mb in live) {
				if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) mb.Send("LateUpdate");
			}
			endOfFrame = true;
			RunCoroutines(true);
			while (destroyQueue.Count > 0) {
				List<Object> batch = new List<Object>(destroyQueue);
				destroyQueue.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			inFrame = endOfFrame = false;
			Input.fire1 = false;
			if (pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				LoadScene(next);
			}
		}

		public static void RegisterScene(string name, Action recipe)
		{
			scenes[name] = recipe;
		}

		/// <summary>Resources.Load&lt;GameObject&gt;(path) gives a template of this recipe; Instantiate runs it.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> recipe)
		{
			prefabs[path] = recipe;
			assets.Remove(typeof(GameObject).Name + ":" + path);
		}

		/// <summary>Input.GetButtonDown("Fire1") is true during the next frame.</summary>
		public static void Tap()
		{
			tapPending = true;
		}

		/// <summary>Begin-drag at from, a frame, drag to to, a frame, end-drag, on the first object from target up
		/// that has the handlers.</summary>
		public static void Drag(GameObject target, Vector2 from, Vector2 to)
		{
			PointerEventData data = new PointerEventData();
			data.position = from;
			Handle<IBeginDragHandler>(target, h => h.OnBeginDrag(data));
			Frame(1f / 60f);
			data.position = to;
			data.delta = to - from;
			Handle<IDragHandler>(target, h => h.OnDrag(data));
			Frame(1f / 60f);
			data.delta = Vector2.zero;
			Handle<IEndDragHandler>(target, h => h.OnEndDrag(data));
		}

		/// <summary>Every active object by path, one a line, with what its Text, Image, Button and Slider show.</summary>
		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in AllObjects()) {
				if (!go.activeInHierarchy) continue;
				sb.Append(PathOf(go));
				foreach (Component c in go.components) {
					if (c is Text text) sb.Append(" | Text \"").Append(text.text.Replace("\n", "\\n")).Append('"');
					if (c is Image image) sb.Append(" | Image ").Append(image.sprite != null ? image.sprite.name : "(none)").Append(' ').Append(image.color);
					if (c is Button button) sb.Append(" | Button interactable=").Append(button.interactable ? "true" : "false");
					if (c is Slider slider) sb.Append(" | Slider ").Append(slider.value.ToString(CultureInfo.InvariantCulture)).Append('/').Append(slider.maxValue.ToString(CultureInfo.InvariantCulture));
				}
				sb.Append('\n');
			}
			return sb.ToString();
		}

		/// <summary>Fills the null serialized references (public or [SerializeField] fields of GameObject or
		/// component type, arrays and lists of them with one element) with blank child objects, as blank prefabs do.</summary>
		public static void FillReferences(MonoBehaviour behaviour)
		{
			Fill(behaviour, new List<Type>());
		}

		private static void Fill(MonoBehaviour behaviour, List<Type> path)
		{
			path.Add(behaviour.GetType());
			foreach (FieldInfo f in SerializedFields(behaviour.GetType())) {
				Type type = f.FieldType;
				object value = f.GetValue(behaviour);
				if (type.IsArray && Fillable(type.GetElementType())) {
					if (value != null && ((Array)value).Length > 0) continue;
					Array array = Array.CreateInstance(type.GetElementType(), 1);
					array.SetValue(Blank(behaviour, f.Name, type.GetElementType(), path), 0);
					f.SetValue(behaviour, array);
				} else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && Fillable(type.GetGenericArguments()[0])) {
					if (value != null && ((IList)value).Count > 0) continue;
					IList list = (IList)Activator.CreateInstance(type);
					list.Add(Blank(behaviour, f.Name, type.GetGenericArguments()[0], path));
					f.SetValue(behaviour, list);
				} else if (Fillable(type) && (Object)value == null) {
					f.SetValue(behaviour, Blank(behaviour, f.Name, type, path));
				}
			}
			path.RemoveAt(path.Count - 1);
		}

		private static bool Fillable(Type t)
		{
			return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour));
		}

		/// <summary>A child of owner named name carrying a component of type t (and an Image, as art), filled in turn.</summary>
		private static Object Blank(MonoBehaviour owner, string name, Type t, List<Type> path)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.transform.SetParent(owner.transform, false);
			Object result = go;
			if (typeof(Transform).IsAssignableFrom(t)) {
				result = go.transform;
			} else {
				if (!typeof(Graphic).IsAssignableFrom(t)) go.AddComponent<Image>();
				if (t != typeof(GameObject)) result = go.GetComponent(t) ?? go.AddComponent(t);
				if (result is MonoBehaviour mb && !path.Contains(t)) Fill(mb, path);
			}
			go.SetActive(true);
			return result;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
				}
			}
		}

		// ---- prefabs and scenes ----

		/// <summary>The template for path: its registered recipe, else a blank prefab, built without running Awake.</summary>
		internal static GameObject LoadPrefab(string path)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (!prefabs.TryGetValue(path, out Func<GameObject> recipe)) recipe = () => BlankPrefab(last);
			bool was = templateMode;
			templateMode = true;
			GameObject template;
			try {
				template = recipe();
			} finally {
				templateMode = was;
			}
			template.recipe = recipe;
			return template;
		}

		/// <summary>A GameObject named name with an Image and, if a MonoBehaviour class of that name exists, that
		/// component with its references filled.</summary>
		private static GameObject BlankPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			go.AddComponent<Image>();
			Type type = BehaviourType(name);
			if (type != null) Fill((MonoBehaviour)go.AddComponent(type), new List<Type>());
			go.SetActive(true);
			return go;
		}

		/// <summary>A MonoBehaviour class named name in any loaded assembly (global namespace first).</summary>
		private static Type BehaviourType(string name)
		{
			if (behaviourTypes.TryGetValue(name, out Type found)) return found;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in assemblies) {
				Type t = a.GetType(name);
				if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract) found = t;
			}
			foreach (Assembly a in assemblies) {
				if (found != null) break;
				Type[] types;
				try {
					types = a.GetTypes();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types;
				}
				found = Array.Find(types, t => t != null && t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType);
			}
			if (found != null) behaviourTypes[name] = found;
			return found;
		}

		internal static GameObject InstantiateObject(GameObject original)
		{
			GameObject clone;
			if (original.recipe != null) {
				clone = original.recipe();
				clone.recipe = original.recipe;
			} else {
				clone = Copy(original);
			}
			clone.m_name = original.m_name + "(Clone)";
			return clone;
		}

		/// <summary>A copy of an object made without a recipe: same hierarchy and component types, serialized fields
		/// copied, references inside the copied hierarchy pointing to the copies.</summary>
		private static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyNode(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component source) || source is Transform) continue;
				for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
					bool engineType = t.Assembly == typeof(Engine).Assembly;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType)) continue;
						if (engineType || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) f.SetValue(pair.Value, Remap(f.GetValue(source), map));
					}
				}
			}
			root.SetActive(original.m_active);
			return root;
		}

		private static GameObject CopyNode(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.m_name);
			go.m_active = (object)parent != null && source.m_active;
			if ((object)parent != null) go.transform.SetParent(parent, false);
			RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
			to.m_position = from.m_position;
			to.m_scale = from.m_scale;
			to.m_euler = from.m_euler;
			to.sizeDelta = from.sizeDelta;
			to.pivot = from.pivot;
			map[source] = go;
			map[from] = to;
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component copy = go.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CopyNode(child.go, go.transform, map);
			return go;
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad, then runs the scene's recipe. During a
		/// frame the load happens at its end.</summary>
		internal static void LoadScene(string name)
		{
			if (inFrame) {
				pendingScene = name;
				return;
			}
			foreach (GameObject go in Roots()) {
				if (!go.keep) DestroyNow(go);
			}
			sceneName = name;
			if (scenes.TryGetValue(name, out Action recipe)) recipe();
		}

		// ---- hierarchy and lifecycle ----

		internal static List<GameObject> Roots()
		{
			return objects.FindAll(go => (object)go.transform.parent == null);
		}

		/// <summary>Every live scene object, depth first from the roots in creation order.</summary>
		internal static List<GameObject> AllObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in Roots()) list.AddRange(Subtree(root));
			return list;
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject>();
			AddSubtree(go, list);
			return list;
		}

		private static void AddSubtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children) AddSubtree(child.go, list);
		}

		private static string PathOf(GameObject go)
		{
			Transform parent = go.transform.parent;
			return (object)parent == null ? go.m_name : PathOf(parent.go) + "/" + go.m_name;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is MonoBehaviour mb) list.Add(mb);
				}
			}
			return list;
		}

		/// <summary>After go's activeSelf or parent changed: wakes what became active (an enabled Animation plays its
		/// clip, as one set to play automatically does), or calls OnDisable and OnBecameInvisible (and stops
		/// coroutines) on what became inactive.</summary>
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			foreach (GameObject o in Subtree(go)) {
				if (o != go && !IsActiveBelow(o, go)) continue;
				foreach (Component c in o.components.ToArray()) {
					if (now && c is Animation anim && anim.enabled) anim.Play();
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (now) {
						if (!mb.awoken) mb.Wake();
						else if (mb.m_enabled) mb.Send("OnEnable");
					} else if (mb.awoken) {
						if (mb.m_enabled) mb.Send("OnDisable");
						mb.Send("OnBecameInvisible");
						mb.StopAllCoroutines();
					}
				}
			}
		}

		private static bool IsActiveBelow(GameObject o, GameObject top)
		{
			for (Transform t = o.transform; (object)t != top.transform; t = t.parent) {
				if ((object)t == null || !t.go.m_active) return false;
			}
			return true;
		}

		/// <summary>Destroys a GameObject (with its children) or a component now, calling OnDisable and OnDestroy.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				List<GameObject> all = Subtree(go);
				foreach (GameObject o in all) {
					bool active = o.activeInHierarchy;
					foreach (Component c in o.components.ToArray()) {
						if (c is MonoBehaviour mb && mb.awoken) {
							if (active && mb.m_enabled) mb.Send("OnDisable");
							mb.Send("OnDestroy");
						}
					}
				}
				Transform parent = go.transform.parent;
				if ((object)parent != null) parent.children.Remove(go.transform);
				foreach (GameObject o in all) {
					o.destroyed = true;
					foreach (Component c in o.components) c.destroyed = true;
					objects.Remove(o);
				}
			} else if (obj is Component component) {
				if (component is Transform) return;
				if (component is MonoBehaviour mb && mb.awoken) {
					if (mb.isActiveAndEnabled) mb.Send("OnDisable");
					mb.Send("OnDestroy");
				}
				component.go.components.Remove(component);
				component.destroyed = true;
			} else {
				obj.destroyed = true;
			}
		}

		internal static void AddTimer(float due, MonoBehaviour owner, Action action)
		{
			timers.Add(new Timer { due = due, owner = owner, action = action });
		}

		private static void RunTimers()
		{
			List<Timer> due = timers.FindAll(t => t.due <= Time.time);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Timer t in due) {
				timers.Remove(t);
				if ((object)t.owner == null || !t.owner.destroyed) t.action();
			}
		}

		private static void RunCoroutines(bool atEnd)
		{
			foreach (Coroutine c in coroutines.ToArray()) {
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.done = true;
				else if (c.Ready(atEnd)) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
		}

		private static void Handle<T>(GameObject target, Action<T> call)
		{
			for (Transform t = target.transform; (object)t != null; t = t.parent) {
				List<T> handlers = new List<T>(t.go.GetComponents<T>());
				handlers.RemoveAll(h => h is Behaviour b && !b.isActiveAndEnabled);
				if (handlers.Count == 0) continue;
				foreach (T h in handlers) {
					try {
						call(h);
					} catch (Exception e) {
						Debug.LogException(e);
					}
				}
				return;
			}
		}
	}
}
