// Stand-in for the game engine: UnityEngine.UI.Graphic, the base of drawn UI elements (Image, Text).
namespace UnityEngine.UI
{
	/// <summary>A drawn UI element: its colour (white by default) and rect. Adding one adds a CanvasRenderer.</summary>
	public abstract class Graphic : MonoBehaviour
	{
		private Color m_color = Color.white;
		private bool m_raycastTarget = true;

		public Color color {
			get { return m_color; }
			set { m_color = value; }
		}

		public bool raycastTarget {
			get { return m_raycastTarget; }
			set { m_raycastTarget = value; }
		}

		public RectTransform rectTransform {
			get { return (RectTransform)transform; }
		}
	}
}
