/*
 * Forwards log, warning, error and break calls to UnityEngine.Debug only while the running build
 * is a debug build, so release builds drop them. Each static forwarder asks IsEnable on every
 * call, and isDebugBuild exposes the same flag to callers.
 */
using UnityEngine;

public class Debug
{		
		public Debug ()
		{
		}
		
		public static void Break ()
		{
				if (IsEnable ()) {
						UnityEngine.Debug.Break ();
				}
		}
	
		public static void Log (object message)
		{
				if (IsEnable ()) {
						UnityEngine.Debug.Log (message);
				}
		}
	
		/// <summary>
		/// Object here resolves to UnityEngine.Object through the using directive, since this file
		/// does not import System.
		/// </summary>
		public static void Log (object message, Object context)
		{
				if (IsEnable ()) {
						UnityEngine.Debug.Log (message, context);
				}
		}
	
		public static void LogFormat (string format, params object[] args)
		{
				if (IsEnable ()) {
						UnityEngine.Debug.LogFormat (format, args);
				}
		}
	
		public static void LogWarning (object message)
		{
				if (IsEnable ()) {
						UnityEngine.Debug.LogWarning (message);
				}
		}
	
		public static void LogWarning (object message, Object context)
		{	
				if (IsEnable ()) {
						UnityEngine.Debug.LogWarning (message, context);
				}
		}

		public static void LogError (object message)
		{
				if (IsEnable ()) {
						UnityEngine.Debug.LogError (message);
				}
		}
	
		public static void LogError (object message, Object context)
		{
				if (IsEnable ()) {
						UnityEngine.Debug.LogError (message, context);
				}
		}
	
		/// <summary>
		/// Reads Unity's flag on every access and holds no state of its own, so nothing has to be
		/// set up before any member is called.
		/// </summary>
		public static bool isDebugBuild {
				get{
						return UnityEngine.Debug.isDebugBuild;
				}
		}

		/// <summary>
		/// Single gate shared by every forwarder, so changing this condition changes all of them at
		/// once.
		/// </summary>
		private static bool IsEnable ()
		{
				return UnityEngine.Debug.isDebugBuild;
		}		
}
