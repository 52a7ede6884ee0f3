// Stand-in for the game engine: CanvasRenderer, the drawing colour of a UI element (added with each Graphic).
namespace UnityEngine
{
	/// <summary>A colour multiplied into the element's own when drawn.</summary>
	public sealed class CanvasRenderer : Component
	{
		private Color m_color = Color.white;

		public void SetColor(Color color) { m_color = color; }

		public Color GetColor() { return m_color; }

		public void SetAlpha(float alpha) { m_color.a = alpha; }

		public float GetAlpha() { return m_color.a; }
	}
}
