// Stand-in for the game engine: UnityEngine.EventSystems.PointerEventData, a pointer event (see Engine.Drag).
namespace UnityEngine.EventSystems
{
	/// <summary>Screen position of the pointer and its move since the last event.</summary>
	public class PointerEventData
	{
		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }
	}
}
