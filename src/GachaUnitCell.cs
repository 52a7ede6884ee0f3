/*
 * Shows one gacha result: SetData keeps the unit id and kind, sets the circle, rarity and
 * attack-type sprites and shows or hides the new badge, and tapping opens the level-up modal for
 * that unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaUnitCell : MonoBehaviour {

	public Image UnitImage;
	public Image RareImage;
	public Image TypeImage;
	public GameObject NewIcon;

	private int UnitId;
	private int Kind;

	public void SetData( int unit_id, int kind, int RareStar, bool iIsNew, int attack_type ){
		UnitId = unit_id;
		Kind = kind;
		string name = "chara_" + (kind + 1) + (unit_id + 1).ToString("D3") + "_c";
		UnitImage.sprite = SpriteManager.GetSprite (
			SpriteManager.Atlas.CharaCircle,
			name,
			"_" + (kind + 1) + "_" + (unit_id / 100 + 1)
		);
		// Rarity 3 loads "raritystar_03".
		RareImage.sprite = SpriteManager.GetSprite (SpriteManager.Atlas.Team, "raritystar_" + RareStar.ToString("D2"), null);
		TypeImage.sprite = SpriteManager.GetSprite (SpriteManager.Atlas.None, "AttackTypeIcon" + attack_type, "common_icon");
		NewIcon.SetActive (iIsNew);
	}

	public void OnTap_Button(){
		// Before SetData runs, both ids are still 0.
		ModalCharaLevelUp.OpenGachaResultMode (UnitId, Kind, null, null);
	}
}
