// Stand-in for the game engine: RectTransform, the UI transform (every GameObject here has one).
namespace UnityEngine
{
	/// <summary>
	/// anchoredPosition is the x/y of localPosition; sizeDelta is the size; pivot defaults to the centre.
	/// </summary>
	public sealed class RectTransform : Transform
	{
		private Vector2 m_size = new Vector2(100f, 100f);
		private Vector2 m_pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform()
		{
		}

		public Vector2 anchoredPosition {
			get { return new Vector2(m_position.x, m_position.y); }
			set { m_position = new Vector3(value.x, value.y, m_position.z); }
		}

		public Vector2 sizeDelta {
			get { return m_size; }
			set { m_size = value; }
		}

		public Vector2 pivot {
			get { return m_pivot; }
			set { m_pivot = value; }
		}

		public Rect rect {
			get { return new Rect(-m_pivot.x * m_size.x, -m_pivot.y * m_size.y, m_size.x, m_size.y); }
		}
	}
}
