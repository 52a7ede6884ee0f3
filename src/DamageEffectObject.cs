/*
 * Plays a short hit effect on a UI Image. createObject instantiates the prefab and sets kind and
 * auto-destroy mode before Start shows the first frame. Each time the game-time timer's 0.1 wait
 * elapses, Update swaps in the next sprite until four swaps have run, then destroys or only hides
 * the object. An optional knockback eases the image toward a target x, and outside position nudges
 * are ignored while it runs. The interrupt-data pair saves and restores the transform, frame
 * counter, flags and timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageEffectObject : MonoBehaviour
{
    /// <summary>
    /// Frame counts per effect type. The sprite index cycles through them as animeCounter modulo
    /// the count.
    /// </summary>
    public int effect_normal_count = 2;
    public int effect_boss_count = 2;
    public int effect_base_count = 2;

    WaitGameTimeObject animeTime = new WaitGameTimeObject();
    private int animeCounter;
    [SerializeField]
    private Image animeSprite;
    private int kind;//위치, 0:통상 1:보스 2:기지
    int autoDead;
    /// <summary>
    /// Becomes nonzero when the animation has finished, whether the object was destroyed or only
    /// hidden.
    /// </summary>
    int deadFlag;

    float knock_back_target_x_;

    bool is_knock_back_;

    public Vector2 GetEffectSize()
    {
        return animeSprite.rectTransform.sizeDelta;
    }

    /// <summary>
    /// Only the x offset is used, and the target is fixed relative to the current position.
    /// </summary>
    public void SetKnockBackVector(Vector2 vec)
    {
        knock_back_target_x_ = animeSprite.rectTransform.anchoredPosition.x + vec.x;
        is_knock_back_ = true;
    }

    public void AddEffectPosition(Vector2 vec)
    {
        if (is_knock_back_)
        {
            return;
        }
        Vector2 v2 = animeSprite.rectTransform.anchoredPosition;
        v2 += vec;

        animeSprite.rectTransform.anchoredPosition = v2;
    }
    void Start ()
    {
        animeSprite = GetComponent<Image>();
        animeCounter = 0;
        animeTime.startTime(0.1f);
        animeSprite.sprite = GetEffectSprite();
        animeSprite.SetNativeSize();
    }
    void Update()
    {
        if (GlobalData.Get().BattlePause)
        {
            return;
        }
        // Trace: Start shows frame 0, successive elapsed waits show counters 0, 1, 2 and 3, and
        // the fifth sees 4 and ends the effect. With two normal frames that is effect_01, 01, 02,
        // 01, 02.
        if (animeTime != null && animeTime.checkWaitTime())
        {
            if (animeSprite != null)
            {
                if (4 <= animeCounter)
                {
                    deadFlag = 1;
                    // autoDead 0 keeps the object alive but inactive, so setAutoDeat can destroy
                    // it later.
                    if (autoDead != 0)
                    {
                        Destroy(this.gameObject);
                    }
                    else
                    {
                        gameObject.SetActive(false);
                    }
                }
                else
                {
                    animeSprite.sprite = GetEffectSprite();
                    animeSprite.SetNativeSize();
                    animeCounter++;
                }
            }
            animeTime.reset();
        }

        if (is_knock_back_)
        {
            var pos = animeSprite.rectTransform.anchoredPosition;

            // Each frame covers a fixed share of the remaining distance. From 0 toward 100 at
            // game_speed 1, x goes to 10, then 19, and the knockback stops once it is within 1
            // unit.
            pos.x = Mathf.Lerp(pos.x, knock_back_target_x_, 0.1f/GlobalData.Get().game_speed);
            animeSprite.rectTransform.anchoredPosition = pos;

            if (Mathf.Abs(pos.x - knock_back_target_x_) < 1)
            {
                is_knock_back_ = false;
            }
        }
    }
    Sprite GetEffectSprite()
    {
        // Kind 3 reuses effect_boss_count with its own sprite names. Kinds 2 and 4, and any
        // unlisted value, fall to the default branch in the second atlas.
        switch ((EffectType)kind)
        {
            case EffectType.Normal:
                return SpriteManager.GetSprite(
                    SpriteManager.Atlas.BattleEffect, "effect_" + (animeCounter % effect_normal_count + 1).ToString("D2"));

            case EffectType.Boss:
                return SpriteManager.GetSprite(
                    SpriteManager.Atlas.BattleEffect, "effect_" + (animeCounter % effect_boss_count + 1).ToString("D2"));

            case EffectType.DamageUp:
                return SpriteManager.GetSprite(
                    SpriteManager.Atlas.BattleEffect, "BokoEffectGood_" + (animeCounter % effect_boss_count + 1).ToString("D2"));

           default:
                return SpriteManager.GetSprite(
                    SpriteManager.Atlas.BattleEffect2, "effect_" + (animeCounter % effect_base_count + 1).ToString("D2"));
        }
    }

    public enum EffectType
    {
        Normal,
        Boss,
        Base,
		DamageUp,
		DamageDown,
    }

    public static DamageEffectObject createObject(Vector2 _v2, Transform _parent, int _kind, int _autoDead = 1)
    {
        GameObject prefab = AssetManager.instance.GetAssetFromBundle<GameObject>("Prefabs/Battle/DamageEffectObject");
        GameObject go = Instantiate<GameObject>(prefab);
        go.transform.SetParent(_parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.GetComponent<RectTransform>().anchoredPosition = _v2;
        DamageEffectObject effect = go.GetComponent<DamageEffectObject>();
        // These are set before Start runs on the next frame, so the first sprite already matches
        // this kind.
        effect.kind = _kind;
        effect.autoDead = _autoDead;

        return effect;
    }
    public void setAutoDeat(int _autoDeadFlag)
    {
        // A zero flag leaves autoDead unchanged.
        if (_autoDeadFlag != 0)
        {
            //방금 깨어났지만 이미 끝난 상태를 판별함.
            if (deadFlag != 0)
            {
                //이미 자살함.
                Destroy(this.gameObject);
            }
            else
            {
                //나중에 목숨이 끊길 예정.
                autoDead = _autoDeadFlag;
            }
        }
    }

    public JSONObject getInterruptData()
    {
        JSONObject s = new JSONObject();
        s.AddField("traPosX", transform.localPosition.x);
        s.AddField("traPosY", transform.localPosition.y);
        s.AddField("traPosZ", transform.localPosition.z);
        s.AddField("traScaX", transform.localScale.x);
        s.AddField("traScaY", transform.localScale.y);
        s.AddField("traScaZ", transform.localScale.z);
        s.AddField("ac", animeCounter);
        s.AddField("kind", kind);
        s.AddField("aDead", autoDead);
        s.AddField("dFlag", deadFlag);
        s.AddField("aTime", animeTime.getInterruptData());
        return s;
    }

    public void setInterruptData(JSONObject s)
    {
        transform.localPosition =
            new Vector3(
                float.Parse(s.GetField("traPosX").print()),
                float.Parse(s.GetField("traPosY").print()),
                float.Parse(s.GetField("traPosZ").print()));

        transform.localScale =
            new Vector3(
                float.Parse(s.GetField("traScaX").print()),
                float.Parse(s.GetField("traScaY").print()),
                float.Parse(s.GetField("traScaZ").print()));

        animeCounter = int.Parse(s.GetField("ac").print());
        kind = int.Parse(s.GetField("kind").print());
        autoDead = int.Parse(s.GetField("aDead").print());
        deadFlag = int.Parse(s.GetField("dFlag").print());

        animeTime.setInterruptData(s.GetField("aTime"));

        // A restored effect that had finished stays hidden instead of replaying.
        if (deadFlag != 0)
        {
            gameObject.SetActive(false);
        }
    }
}
