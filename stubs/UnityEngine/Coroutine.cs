// Stand-in for the game engine: Coroutine, a running routine started by MonoBehaviour.StartCoroutine.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Resumes after what it yielded: null (next frame), WaitForEndOfFrame, WaitForSeconds, a CustomYieldInstruction
	/// (e.g. WWW), a Coroutine or a nested IEnumerator (run as a coroutine and waited for).
	/// </summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		private readonly IEnumerator routine;
		internal bool done;
		private object wait;
		private int readyFrame;
		private float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Step()
		{
			try {
				if (!routine.MoveNext()) {
					Finish();
					return;
				}
			} catch (Exception e) {
				Debug.LogException(e);
				Finish();
				return;
			}
			wait = routine.Current;
			bool endPhase = Engine.inFrame && Engine.endOfFrame;
			readyFrame = wait is WaitForEndOfFrame && Engine.inFrame && !endPhase ? Time.frameCount : Time.frameCount + 1;
			if (wait is WaitForSeconds w) resumeTime = Time.time + w.seconds;
			if (wait is IEnumerator nested) wait = owner.StartCoroutine(nested);
		}

		/// <summary>Ends; a coroutine waiting for this one resumes at once.</summary>
		private void Finish()
		{
			done = true;
			foreach (Coroutine c in Engine.coroutines.ToArray()) {
				if (c.wait == this && !c.done) c.Step();
			}
		}

		/// <summary>Whether it may resume now, in the update part of the frame or at its end.</summary>
		internal bool Ready(bool endOfFrame)
		{
			if (Time.frameCount < readyFrame) return false;
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeTime;
			if (wait is CustomYieldInstruction custom) return !custom.keepWaiting;
			if (wait is Coroutine other) return other.done;
			return true;
		}
	}
}
