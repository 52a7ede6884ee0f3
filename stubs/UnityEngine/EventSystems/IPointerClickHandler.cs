// Stand-in for the game engine: UnityEngine.EventSystems.IPointerClickHandler, called when the object is clicked.
namespace UnityEngine.EventSystems
{
	/// <summary>Implemented by components that react when the object is clicked.</summary>
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
