// Stand-in for the game engine: UnityEngine.UI.Image, a UI element showing a sprite.
namespace UnityEngine.UI
{
	/// <summary>Shows sprite; SetNativeSize sizes the rect to the sprite.</summary>
	public class Image : Graphic
	{
		private Sprite m_sprite;
		private float m_fillAmount = 1f;

		public Sprite sprite {
			get { return m_sprite; }
			set { m_sprite = value; }
		}

		/// <summary>Clamped to [0, 1].</summary>
		public float fillAmount {
			get { return m_fillAmount; }
			set { m_fillAmount = Mathf.Clamp01(value); }
		}

		public void SetNativeSize()
		{
			if (m_sprite != null) rectTransform.sizeDelta = m_sprite.rect.size;
		}
	}
}
