// Stand-in for the game engine: Animator, which prints the states it is told to play.
using System;

namespace UnityEngine
{
	/// <summary>Play prints "[Anim] &lt;object&gt;: &lt;state&gt;".</summary>
	public sealed class Animator : Behaviour
	{
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Console.Out.WriteLine("[Anim] " + name + ": " + stateName);
		}
	}
}
