// Stand-in for the game engine: UnityEngine.EventSystems.IDragHandler, called when the pointer moves during a drag.
namespace UnityEngine.EventSystems
{
	/// <summary>Implemented by components that react when the pointer moves during a drag.</summary>
	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
