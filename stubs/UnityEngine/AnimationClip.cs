// Stand-in for the game engine: AnimationClip, a named animation with no data.
namespace UnityEngine
{
	/// <summary>An animation asset; only its name is kept.</summary>
	public sealed class AnimationClip : Object
	{
		internal AnimationClip(string name)
		{
			m_name = name;
		}
	}
}
