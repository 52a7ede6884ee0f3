/*
 * Dispatch-scene unit that adds knockback and death to UnitBaseSimple. Entering the knockback
 * state plays a voice and sets a target x one weight away from its facing; UpdateAnimation then
 * eases toward that target, and once it is within one unit the state switches to dead, which
 * spawns a death effect and destroys the object.
 */
using UnityEngine;

public class UnitDispatch : UnitBaseSimple
{
    public const int ANIME_KNOCK_BACK = 6;
    public const int STATE_KNOCK_BACK = 6;
    public const int STATE_DEAD = 7;

    private float knockBackTargetX = 0.0f;

    /// <summary>
    /// Builds a unit on the object from CreateObject, copies the sprite, emotion and pivot
    /// references from its UnitBaseSimple component onto its UnitDispatch component, and destroys
    /// the base component before setting the data and initialising.
    /// </summary>
    public static UnitDispatch CreateObjectInit(Vector2 _v, Transform _parent, UnitData _data, bool _isReverse = true)
    {
        var obj = CreateObject(_v, _parent);
        var unit_base = obj.SafeGetComponent<UnitBaseSimple>();
        var unit = obj.SafeGetComponent<UnitDispatch>();
        unit.animeSprite = unit_base.animeSprite;
        unit.emotion = unit_base.emotion;
        unit.texturer_pivot_attacher_ = unit_base.texturer_pivot_attacher_;
        Destroy(unit_base);

        unit.SetData(_data, _isReverse);
        unit.Init();

        return unit;
    }

    protected override void UpdateAnimation()
    {
        base.UpdateAnimation();

        if (state == STATE_KNOCK_BACK)
        {
            Vector2 pos = unitTrans.anchoredPosition;
            // Each frame covers a fixed fraction of the remaining gap, 0.1 at game_speed 1, so a
            // unit 50 away moves 5 and the approach slows until the gap drops below 1.
            pos.x = Mathf.Lerp(pos.x, knockBackTargetX, 0.1f / GlobalData.Get().game_speed);
            unitTrans.anchoredPosition = pos;
            if (Mathf.Abs(pos.x - knockBackTargetX) < 1.0f)
            {
                SetState(STATE_DEAD);
            }
        }
    }

    public override void SetState(int _state)
    {
        base.SetState(_state);
        if (_state == STATE_KNOCK_BACK)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBattleVoice(unitData.kind, unitData.id, BattleVoices.Pattern.KNOCK_BACK, false);
            AnimeStart(4);
            animeTime.startTime(10f);
            Vector2 knock_back_vec = GetKnockBackRange();
            knockBackTargetX = unitTrans.anchoredPosition.x + knock_back_vec.x;
        }
        else if (_state == STATE_DEAD)
        {
            SingletonMonoBehaviour<SoundManager>.Instance.PlayBattleVoice(unitData.kind, unitData.id, BattleVoices.Pattern.DEAD, false);
            RectTransform animeSpriteTrans = animeSprite.transform as RectTransform;
            Vector2 pos = unitTrans.anchoredPosition;
            // The effect sits at the unit's horizontal middle and three quarters of the sprite
            // height up, lowered by the pivot offset for move types that FloatingData marks.
            pos.x = pos.x + unitTrans.sizeDelta.x / 2;
            pos.y = pos.y + animeSpriteTrans.sizeDelta.y * 0.75f;
            if (FloatingData.GetInstance().GetData((int)unitData.move_type))
            {
                pos.y = pos.y - (animeSpriteTrans.sizeDelta.y * animeSpriteTrans.pivot.y);
            }
            DeadObject.createObject(pos, GlobalData.Get().effectPanel.transform, unitData.kind==2 ? 1 : 0);
            Destroy(this.gameObject);
        }
    }

    private Vector2 GetKnockBackRange()
    {
        Vector2 knock_back_vec = Vector2.zero;

        // Knockback pushes against the facing: a unit moving left (negative x) gets +weight, any
        // other gets -weight; with weight 50, a left-moving unit at x 400 targets x 450.
        knock_back_vec.x = moveVec.x < 0 ? (float)unitData.weight : -(float)unitData.weight;

        return knock_back_vec;
    }
}
