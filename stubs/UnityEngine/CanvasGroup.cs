// Stand-in for the game engine: CanvasGroup, a shared alpha for a UI subtree.
namespace UnityEngine
{
	/// <summary>Alpha applied to the object and its children when drawn.</summary>
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}
}
