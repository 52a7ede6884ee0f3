using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 戦闘結果に出る獲得アップ効果のアイコン。効果の種類のアイコンと、その効果を持つユニット数を表示する。
/// </summary>
public class AcquisitionEffect : MonoBehaviour
{
	public enum ImageType
	{
		COIN_SMALL_UP,
		COIN_MEDIUM_UP,
		COIN_LARGE_UP,
		POINT_SMALL_UP,
		POINT_MEDIUM_UP,
		POINT_LARGE_UP,
	}

	public Image image;

	public Text count;

	/// <summary>
	/// Uses the ability icon of the effect, numbered from 1 in ImageType order, e.g. COIN_LARGE_UP
	/// with 2 units shows "ability_icon_3" and "x2".
	/// </summary>
	public void AcquisitionEffectCreate(int imageType, int unitCount)
	{
		image.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.None, "ability_icon_" + (imageType + 1), "team/ability_icon");
		count.text = "x" + unitCount;
	}
}
