// Stand-in for the game engine: WaitForEndOfFrame, a coroutine yield that resumes at the end of the frame.
namespace UnityEngine
{
	/// <summary>Yielded from a coroutine: resumes after this frame's updates.</summary>
	public sealed class WaitForEndOfFrame
	{
	}
}
