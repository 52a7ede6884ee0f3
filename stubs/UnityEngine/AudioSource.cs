// Stand-in for the game engine: AudioSource, which prints what it plays.
using System;

namespace UnityEngine
{
	/// <summary>Play / PlayOneShot print "[Audio] &lt;object&gt;: &lt;clip&gt;"; isPlaying is true from Play to Stop.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Console.Out.WriteLine("[Audio] " + name + ": " + clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip == null) return;
			Console.Out.WriteLine("[Audio] " + name + ": " + clip.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
