// Stand-in for the game engine: UnityEngine.EventSystems.IEndDragHandler, called when a drag ends.
namespace UnityEngine.EventSystems
{
	/// <summary>Implemented by components that react when a drag ends.</summary>
	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
