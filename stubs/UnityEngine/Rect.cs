// Stand-in for the game engine: Rect, a 2D rectangle (sprite and RectTransform sizes).
namespace UnityEngine
{
	/// <summary>Rectangle from (x, y) with width and height.</summary>
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size {
			get { return new Vector2(width, height); }
		}
	}
}
