/*
 * Opens the character dialog in gacha-result mode and fills its name, rarity star and attack-type
 * icon from the unit master data looked up by kind and unitId.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// キャラクター詳細ダイアログ。ガチャ結果モードでは引いたユニットの名前・レア度・攻撃タイプを表示する。
/// </summary>
public class ModalCharaLevelUp : ModalBase
{
	public Text unitName;

	public Image rarity;

	public Image attackType;

	/// <summary>
	/// Shows the unit from the master data, e.g. rare 3 shows "raritystar_03".
	/// </summary>
	public static ModalCharaLevelUp OpenGachaResultMode(int unitId, int kind, Action onClose, GameObject other)
	{
		ModalCharaLevelUp modal = OpenOnce<ModalCharaLevelUp>("ModalCharaLevelUp", other);
		// OpenOnce gives null while another such dialog is open and not closing, so a second
		// result is not stacked on the first.
		if (modal == null)
		{
			return null;
		}
		UnitBaseData.Data data = UnitBaseData.Get(kind, unitId);
		modal.unitName.text = data.name;
		modal.rarity.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.Team, "raritystar_" + data.rare_id.ToString("D2"), null);
		modal.attackType.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.None, "AttackTypeIcon" + (int)data.attack_type, "common_icon");
		modal.onClose = onClose;
		return modal;
	}
}
