using UnityEngine;
using UnityEngine.UI;

namespace Rides
{
	/// <summary>
	/// 同じ GameObject の Image の RectTransform の pivot を、表示中のスプライトの pivot に合わせる。
	/// </summary>
	public class TextureAtlasPivotAttach : MonoBehaviour
	{
		/// <summary>
		/// Sprite.pivot is in pixels and RectTransform.pivot is a fraction of the rect, so a
		/// 128x256 sprite with its pivot at (64, 32) gives (0.5, 0.125). Call it after
		/// SetNativeSize, when the rect is the sprite's size. An image without a sprite is left as
		/// it is.
		/// </summary>
		public void AttachPivot()
		{
			Image image = GetComponent<Image>();
			if (image == null || image.sprite == null)
			{
				return;
			}
			RectTransform rect = image.rectTransform;
			Vector2 size = rect.sizeDelta;
			Vector2 spritePivot = image.sprite.pivot;
			rect.pivot = new Vector2(spritePivot.x / size.x, spritePivot.y / size.y);
		}
	}
}
