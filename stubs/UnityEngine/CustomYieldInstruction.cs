// Stand-in for the game engine: CustomYieldInstruction, a coroutine yield that waits while keepWaiting.
namespace UnityEngine
{
	/// <summary>Yielded from a coroutine: resumes on the first frame keepWaiting is false.</summary>
	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}
}
