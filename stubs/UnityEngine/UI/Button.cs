// Stand-in for the game engine: UnityEngine.UI.Button, a control with a click event.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	/// <summary>onClick holds the listeners a press calls.</summary>
	public class Button : Selectable
	{
		/// <summary>The click event type.</summary>
		public class ButtonClickedEvent : UnityEvent
		{
		}

		private readonly ButtonClickedEvent m_onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick {
			get { return m_onClick; }
		}
	}
}
