// Stand-in for the game engine: WaitForSeconds, a coroutine yield that resumes after game time passes.
namespace UnityEngine
{
	/// <summary>Yielded from a coroutine: resumes once Time.time has advanced by seconds.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
