// Stand-in for the game engine: AudioClip, a named sound with no data.
namespace UnityEngine
{
	/// <summary>A sound asset; only its name is kept.</summary>
	public sealed class AudioClip : Object
	{
		internal AudioClip(string name)
		{
			m_name = name;
		}
	}
}
