// Stand-in for the game engine: UnityEngine.EventSystems.IBeginDragHandler, called when a drag starts on the object.
namespace UnityEngine.EventSystems
{
	/// <summary>Implemented by components that react when a drag starts on the object.</summary>
	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
