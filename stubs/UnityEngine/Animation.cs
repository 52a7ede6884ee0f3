// Stand-in for the game engine: Animation (legacy), which prints what it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Play prints "[Anim] &lt;object&gt;: &lt;clip&gt;". Every clip asked for by name exists (blank).</summary>
	public sealed class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public AnimationClip clip { get; set; }

		public AnimationClip GetClip(string name)
		{
			if (!clips.TryGetValue(name, out AnimationClip found)) clips[name] = found = new AnimationClip(name);
			return found;
		}

		/// <summary>Plays clip; false when there is none.</summary>
		public bool Play()
		{
			if (clip == null) return false;
			Console.Out.WriteLine("[Anim] " + name + ": " + clip.name);
			return true;
		}

		public bool Play(string animation)
		{
			clip = GetClip(animation);
			return Play();
		}
	}
}
