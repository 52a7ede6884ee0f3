/*
 * Fills a character portrait and an attack-type icon from a UnitData, building the portrait's
 * sprite name from kind and id. Both images are tinted gray when GlobalData reports the unit as
 * not open.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaImage : MonoBehaviour {

    [SerializeField] private Image chara_Image;

    [SerializeField] private Image move_Type_Image;

    public void CharaImageCreate(UnitData unit)
    {
        int id = unit.id;
        int kind = unit.kind;

        move_Type_Image.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.None, "AttackTypeIcon" + (int)unit.attack_type, "common_icon");

        chara_Image.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaCircle,
        "chara_" + (kind + 1) + (id + 1).ToString("D3") + "_c", "_" + (kind + 1) + "_" + (id / 100 + 1));

        if (!GlobalData.Get().UnitOpenFlag(id, kind))
        {
            chara_Image.color = Color.gray;
            move_Type_Image.color = Color.gray;
        }

    }
}
