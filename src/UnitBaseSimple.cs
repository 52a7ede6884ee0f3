using UnityEngine;

/// <summary>
/// Walking unit for the non-battle scenes, drawn by one Image. Allies (kind 0 and 1) walk right
/// and enemies (kind 2) walk left; a reversed unit walks the other way. The sprite shows the
/// frames of the current animation, each held for the unit's anime speed in game seconds.
/// </summary>
public class UnitBaseSimple : MonoBehaviour
{
    /// <summary>
    /// Animation numbers for AnimeStart: 0 stance, 1 walk, 2 wind-up, 3 attack, 4 knockback.
    /// Sprite names carry (number + 1) * 100 + frame + 1, e.g. kind 0 id 11 in its wind-up is
    /// "chara_1012_301" in motion "1012", and enemy 6 knocked back is "chara_3007_501".
    /// </summary>
    private static readonly int[] ANIME_FRAME_NUM = { 2, 4, 2, 2, 1 };

    private const string PREFAB_PATH = "Prefabs/Unit/UnitBaseSimple";

    public UnityEngine.UI.Image animeSprite;
    public Emotion emotion;
    public Rides.TextureAtlasPivotAttach texturer_pivot_attacher_;
    public UnitData unitData;
    /** true の間は移動もアニメーションも止まる */
    public bool isPause;
    private int updatedFrame = -1;

    protected int state;
    protected RectTransform unitTrans;
    protected WaitGameTimeObject animeTime = new WaitGameTimeObject();
    /** 移動方向。x が 1 で右、-1 で左 */
    protected Vector2 moveVec;

    private int animeNo;
    private int animeFrame;

    /// <summary>
    /// Places a new unit object at _v under _parent. It still needs SetData and Init.
    /// </summary>
    public static GameObject CreateObject(Vector2 _v, Transform _parent)
    {
        GameObject prefab = AssetManager.instance.GetAssetFromBundle<GameObject>(PREFAB_PATH);
        GameObject go = Instantiate<GameObject>(prefab);
        go.transform.SetParent(_parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.GetComponent<RectTransform>().anchoredPosition = _v;
        return go;
    }

    public static UnitBaseSimple CreateObjectInit(Vector2 _v, Transform _parent, UnitData _data, bool _isReverse)
    {
        UnitBaseSimple unit = CreateObject(_v, _parent).SafeGetComponent<UnitBaseSimple>();
        unit.SetData(_data, _isReverse);
        unit.Init();
        return unit;
    }

    /// <summary>
    /// Sets the unit's data and its walking direction; a reversed unit also has its sprite
    /// mirrored.
    /// </summary>
    public void SetData(UnitData _data, bool _isReverse)
    {
        unitData = _data;
        moveVec = new Vector2(unitData.kind == 2 ? -1 : 1, 0);
        if (_isReverse)
        {
            moveVec.x = -moveVec.x;
        }
        Vector3 scale = animeSprite.transform.localScale;
        scale.x = _isReverse ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        animeSprite.transform.localScale = scale;
    }

    /// <summary>
    /// Starts standing still with the emotion icon hidden.
    /// </summary>
    public void Init()
    {
        unitTrans = transform as RectTransform;
        emotion.gameObject.SetActive(false);
        isPause = false;
        state = (int)UNIT_ACTION_STATUS.IDLE;
        AnimeStart(0);
    }

    /// <summary>
    /// Changes the action state (UNIT_ACTION_STATUS) and starts its animation. Knockback and
    /// dead only change the state here; subclasses act on them.
    /// </summary>
    public virtual void SetState(int _state)
    {
        state = _state;
        switch ((UNIT_ACTION_STATUS)_state)
        {
        case UNIT_ACTION_STATUS.IDLE: AnimeStart(0); break;
        case UNIT_ACTION_STATUS.MOVE: AnimeStart(1); break;
        case UNIT_ACTION_STATUS.ATTACK_BEFORE: AnimeStart(2); break;
        case UNIT_ACTION_STATUS.ATTACK: AnimeStart(3); break;
        }
    }

    /// <summary>
    /// Moves while walking and advances the animation; nothing happens while paused or before
    /// SetData. A manager may drive it as well as the engine: it runs once a frame.
    /// </summary>
    public void Update()
    {
        if (isPause || unitData == null || updatedFrame == Time.frameCount)
        {
            return;
        }
        updatedFrame = Time.frameCount;

        if (state == (int)UNIT_ACTION_STATUS.MOVE)
        {
            // For example, walk_speed 100 moves 100 units a second in the walking direction.
            Vector2 pos = unitTrans.anchoredPosition;
            pos.x += moveVec.x * (float)unitData.walk_speed * Time.deltaTime;
            unitTrans.anchoredPosition = pos;
        }

        UpdateAnimation();
    }

    /// <summary>
    /// Shows the next frame, looping, once the current one has been held for its time.
    /// </summary>
    protected virtual void UpdateAnimation()
    {
        if (animeTime.checkWaitTime())
        {
            animeFrame = (animeFrame + 1) % ANIME_FRAME_NUM[animeNo];
            SetAnimeSprite();
            animeTime.startTime(GetAnimeSpeed());
        }
    }

    /// <summary>
    /// Plays animation _animeNo (see ANIME_FRAME_NUM) from its first frame.
    /// </summary>
    public void AnimeStart(int _animeNo)
    {
        animeNo = _animeNo;
        animeFrame = 0;
        SetAnimeSprite();
        animeTime.startTime(GetAnimeSpeed());
    }

    public void SetScaleRate(float _rate)
    {
        unitTrans.localScale = Vector3.one * _rate;
    }

    public void SetEmotion(Emotion.eType _type, float _time)
    {
        emotion.SetEmotion(_type, _time);
    }

    public void PlayVoice(int _voiceId)
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlayVoice(_voiceId);
    }

    /// <summary>
    /// Turns the unit around: it walks the other way and its sprite is mirrored.
    /// </summary>
    public void Reverse()
    {
        moveVec.x = -moveVec.x;
        Vector3 scale = animeSprite.transform.localScale;
        scale.x = -scale.x;
        animeSprite.transform.localScale = scale;
    }

    private float GetAnimeSpeed()
    {
        switch (animeNo)
        {
        case 1: return unitData.walk_anime_speed;
        case 2:
        case 3: return unitData.attack_anime_speed;
        default: return unitData.stance_anime_speed;
        }
    }

    private void SetAnimeSprite()
    {
        string motion = (unitData.kind + 1) + (unitData.id + 1).ToString("D3");
        string name = "chara_" + motion + "_" + ((animeNo + 1) * 100 + animeFrame + 1);
        animeSprite.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaMotion, name, motion);
        animeSprite.SetNativeSize();
        texturer_pivot_attacher_.AttachPivot();
    }
}
