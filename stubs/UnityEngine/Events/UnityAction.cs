// Stand-in for the game engine: UnityEngine.Events.UnityAction, a listener of a UnityEvent.
namespace UnityEngine.Events
{
	/// <summary>A parameterless callback.</summary>
	public delegate void UnityAction();
}
