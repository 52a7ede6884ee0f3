using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 戦闘ユニットの管理。Registers itself as GlobalData.uManager when created.
/// </summary>
public class UnitManager : MonoBehaviour
{
    /// <summary>
    /// Most allies that may be sent out in one battle.
    /// </summary>
    public const int ALLY_COUNTER_MAX = 30;

    /** 出撃上限のお知らせ */
    public GameObject textSortieLimit;
    /** 味方ユニットの親 */
    public Transform allyParent;
    /** 出撃させた味方の数 */
    public int ally_counter;
    /** 敵拠点 */
    public UnitBase homeObjectEnemy;
    public StageSet sData = new StageSet();

    void Awake()
    {
        GlobalData.Get().uManager = this;
    }

    /// <summary>
    /// Whether the move type floats above the ground (shown with a foot shadow).
    /// </summary>
    public static bool IsFloatingUnit(int moveType)
    {
        return FloatingData.GetInstance().GetData(moveType);
    }

    public bool IsAllyCounterLimit()
    {
        return ally_counter >= ALLY_COUNTER_MAX;
    }

    /// <summary>
    /// Puts one ally on the field under allyParent, shown by its first motion frame. The counter
    /// is raised by the caller.
    /// </summary>
    public void addUnitAlly(int unitId, int kind, int sortieId)
    {
        GameObject obj = new GameObject("UnitAlly" + sortieId);
        obj.transform.SetParent(allyParent);
        UnitBase unit = obj.AddComponent<UnitBase>();
        unit.unitData = GlobalData.Get().GetUnitData(unitId, kind);

        // For example, kind 0 and id 11 give "chara_1012_301" in motion "1012".
        string motion = (kind + 1) + (unitId + 1).ToString("D3");
        Image image = obj.SafeGetComponent<Image>();
        image.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaMotion, "chara_" + motion + "_301", motion);
        image.SetNativeSize();
    }
}
