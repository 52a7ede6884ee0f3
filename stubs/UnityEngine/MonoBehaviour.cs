// Stand-in for the game engine: MonoBehaviour, the base of scripts; engine messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Script base. Awake / OnEnable / Start / Update / LateUpdate / OnDisable / OnDestroy / OnBecameInvisible
	/// are called by name whatever their access; an exception from one is logged and the frame goes on.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal bool awoken;
		internal bool started;

		/// <summary>Calls methodName after time seconds (if this is not destroyed by then).</summary>
		public void Invoke(string methodName, float time)
		{
			if (FindMethod(GetType(), methodName) == null) {
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Engine.AddTimer(Time.time + time, this, () => Send(methodName));
		}

		/// <summary>Runs the routine to its first yield now; the rest runs with the frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.coroutines) {
				if (c.owner == this) c.done = true;
			}
		}

		internal void Wake()
		{
			if (awoken) return;
			awoken = true;
			Send("Awake");
			if (m_enabled && !destroyed) Send("OnEnable");
		}

		/// <summary>Calls the parameterless method of that name, if any; a returned IEnumerator runs as a coroutine.</summary>
		internal void Send(string message)
		{
			MethodInfo m = FindMethod(GetType(), message);
			if (m == null) return;
			try {
				object result = m.Invoke(this, null);
				if (result is IEnumerator routine) StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		private static MethodInfo FindMethod(Type type, string name)
		{
			lock (methods) {
				if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
					found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
					if (found != null) break;
				}
				methods[(type, name)] = found;
				return found;
			}
		}
	}
}
