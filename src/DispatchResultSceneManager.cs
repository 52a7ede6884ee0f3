/*
 * Drives the dispatch result scene. On start it picks a background and a list of timed staging
 * steps from the global end flag and the dispatch result, then each frame advances every step
 * until all report done. A phase counter then plays the result sound and end effect, waits for a
 * Fire1 press, and opens a result modal whose close callback loads the Map scene; with the end
 * flag unset it loads Map at once instead. Each StagingBase subclass holds actions keyed by a time
 * in seconds, sorts them in Init, and in Update runs every action whose time the accumulated timer
 * has reached. ForceEnd, used by the skip button, jumps a step to its end without running its
 * remaining actions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DispatchResultSceneManager : MonoBehaviour
{
    /// <summary>
    /// Walk speed written into the unit data of every unit a CHARA CREATE action spawns, replacing
    /// the value it had.
    /// </summary>
    public const float CHARA_SPEED = 100.0f;
    /// <summary>
    /// Scale rate applied to each unit a CREATE action spawns.
    /// </summary>
    public const float CHARA_SCALE = 0.5f;
    /// <summary>
    /// Written into the unit data's weight, which UnitDispatch uses as its knockback distance.
    /// </summary>
    public const float CHARA_KNOCKBACK = 50f;
    /// <summary>
    /// Scale passed to HomeDispatch.Init, which multiplies the home sprite's native size by it.
    /// </summary>
    public const float HOME_SCALE = 1.0f;

    public UnityEngine.UI.Image mBackImage;
    public Transform mEffectPanel;
    public Transform[] mUnitParents;
    public DispatchResultEndEffect mEndEffect;
    public HomeDispatch mHome;
    public SunDispatch mSun;
    public Animator mParentsCannon;

    /// <summary>
    /// Phase counter for Update: 0 runs the staging steps, 1 starts the end effect or leaves, 2
    /// waits for input, 3 opens the modal, 4 matches no branch and idles until the modal's callback
    /// loads Map.
    /// </summary>
    private int mStagingEndState;
    /// <summary>
    /// Replaced by SetData with the list from one of the DispatchResultData builders; Update and
    /// TouchSkip both walk it.
    /// </summary>
    private List<StagingBase> mStagingList = new List<StagingBase>();

    /// <summary>
    /// SetBackImage and SetData both branch on dispatchResultEndFlag as it stands on entry, so the
    /// background and the chosen staging list always agree.
    /// </summary>
    public void Start()
    {
        GlobalData.Get().dispatchResultFlag = true;
        // UnitDispatch spawns its death effect under this panel, so it is set before any staging
        // step can kill a unit.
        GlobalData.Get().effectPanel = mEffectPanel;

        mStagingEndState = 0;

        SetBackImage();

        SetData();
    }

    public void Update()
    {
        // While the fade manager's zoom image is shown, no phase advances and the staging timers
        // do not accumulate time.
        if (FadeManager.Instance.zoomImage.activeSelf)
        {
            return;
        }

        if (mStagingEndState == 0)
        {
            // Starts true and any unfinished step clears it, so an empty list ends phase 0 on the
            // first frame.
            bool isEnd = true;
            // Every step receives the same frame time, which keeps the steps' timers in step with
            // each other.
            float deltaTime = Time.deltaTime;
            for (int i = 0; i < mStagingList.Count; ++i)
            {
                StagingBase staging = mStagingList[i];
                staging.Update(deltaTime);
                if (staging.IsEnd() == false)
                {
                    isEnd = false;
                }
            }

            if (isEnd == true)
            {
                ++mStagingEndState;
            }
        }
        else if (mStagingEndState == 1)
        {
            // A result run plays its outcome sequence; otherwise the flag is reset and the scene
            // returns straight to Map.
            if (GlobalData.Get().dispatchResultEndFlag == true)
            {
                SoundManager.Instance.stopBgm();
                DispatchResultData.Data data = DispatchResultData.Get();
                // Success and great both play the win sound; every other outcome plays the lose
                // sound.
                if (data.IsSuccess() || data.IsGreat())
                {
                    SoundManager.Instance.playSe(SoundManager.SE.BATTLE_WIN);
                }
                else
                {
                    SoundManager.Instance.playSe(SoundManager.SE.BATTLE_LOSE);
                }
                SoundManager.Instance.playBgm(2, 7f);
                mEndEffect.gameObject.SetActive(true);
                mEndEffect.EffectStart();
                ++mStagingEndState;
            }
            else
            {
                GlobalData.Get().dispatchResultEndFlag = false;
                SceneTransition.Instance.LoadLevel("Map");
            }
        }
        else if (mStagingEndState == 2)
        {
            // Only a Fire1 press hides the end-effect words and lets the next frame open the
            // modal.
            if (Input.GetButtonDown("Fire1"))
            {
                mEndEffect.HideWords();
                ++mStagingEndState;
            }
        }
        else if (mStagingEndState == 3)
        {
            mEndEffect.gameObject.SetActive(false);

            // モーダル表示
            DispatchData.Data data = DispatchData.GetData(GlobalData.Get().dispatchResultId);
            DispatchCellInfo dci = new DispatchCellInfo();
            dci.SetData(0, data);
            // Leaving the scene happens only in the close callback, which first clears the end
            // flag.
            ModalDispatchResult.Open(dci, () => {
                GlobalData.Get().dispatchResultEndFlag = false;
                SceneTransition.Instance.LoadLevel("Map");
            }, null);
            // Advancing to phase 4, which no branch handles, stops the modal from being opened
            // again on later frames.
            ++mStagingEndState;
        }
    }

    private void SetBackImage()
    {
        // An unfinished dispatch (flag false) uses background 01_04 and a finished one 01_05; the
        // same string supplies the sprite-name suffix and the last lookup argument.
        string file_name = GlobalData.Get().dispatchResultEndFlag == false ? "01_04" : "01_05";
        mBackImage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBG, "battle_bg_" + file_name, file_name);
        mBackImage.GetComponent<BattleBgAdjuster>().Adjust(Vector2.zero);
    }

    /// <summary>
    /// Exactly one builder fills the list; outcomes are tested in the order success, great,
    /// failure, so a result matching none of them gets the worst sequence. Only the failure builder
    /// also receives the cannon animator.
    /// </summary>
    private void SetData()
    {
        if (GlobalData.Get().dispatchResultEndFlag == false)
        {
            DispatchResultDataStart data = new DispatchResultDataStart();
            mStagingList = data.GetList(mHome, mUnitParents, mSun);
        }
        else
        {
            DispatchResultData.Data data = DispatchResultData.Get();
            if (data.IsSuccess())
            {
                DispatchResultDataSuccess success = new DispatchResultDataSuccess();
                mStagingList = success.GetList(mHome, mUnitParents, mSun);
            }
            else if (data.IsGreat())
            {
                DispatchResultDataGreat great = new DispatchResultDataGreat();
                mStagingList = great.GetList(mHome, mUnitParents, mSun);
            }
            else if (data.IsFailure())
            {
                DispatchResultDataFailure failure = new DispatchResultDataFailure();
                mStagingList = failure.GetList(mHome, mUnitParents, mSun, mParentsCannon);
            }
            else
            {
                DispatchResultDataWorst worst = new DispatchResultDataWorst();
                mStagingList = worst.GetList(mHome, mUnitParents, mSun);
            }
        }

        // Init runs once on every step before its first Update; it sorts each step's actions by
        // time and, for character steps, hides the unit until a Disp action shows it.
        for (int i = 0; i < mStagingList.Count; ++i)
        {
            StagingBase staging = mStagingList[i];
            staging.Init();
        }
    }

    /// <summary>
    /// Builds a staging list from the DispatchResultStagingData record with key "1", where each
    /// entry's command picks a builder (CHARA, HOME or END) and other commands are dropped. Returns
    /// null when the record cannot be loaded, and an empty list when no entry yields a step.
    /// </summary>
    private List<StagingBase> _GetList(HomeDispatch home, Transform unitsParent)
    {
        List<StagingBase> list = new List<StagingBase>();

        // The home is sized before its RectTransform is read, because CHARA positions are computed
        // from the home's anchored position and width.
        home.Init(HOME_SCALE);
        RectTransform homeRectTrans = home.transform as RectTransform;

        DispatchResultStagingData stagingData = DataContainer.GetData<DispatchResultStagingData>("Data/DispatchResultStagingData/DispatchResultStagingData", 1.ToString());
        if (stagingData == null)
        {
            return null;
        }

        StagingBase staging = null;
        for (int i = 0; i < stagingData.StagingDatas.Length; ++i)
        {
            // Reset on every entry so an unknown command adds nothing instead of the previous step
            // again.
            staging = null;
            DispatchResultStagingData.Data data = stagingData.StagingDatas[i];
            switch (data.command)
            {
            case "CHARA": staging = CommandChara(data, homeRectTrans, unitsParent); break;
            case "HOME": staging = CommandHome(data, home); break;
            case "END": staging = CommandEnd(data); break;
            }

            if (staging != null)
            {
                list.Add(staging);
            }
        }

        return list;
    }

    /// <summary>
    /// Turns one CHARA entry into a StagingChara: a CREATE action spawns the unit at once, while
    /// the other actions are queued with their time in seconds. Actions with too few args are
    /// skipped by continue. With several CREATE actions, each spawns a unit but only the last one
    /// is driven by the step.
    /// </summary>
    private StagingBase CommandChara(DispatchResultStagingData.Data data, RectTransform homeRectTrans, Transform unitsParent)
    {
        StagingChara staging = new StagingChara();

        UnitDispatch unitObj = null;
        for (int j = 0; j < data.actionDatas.Length; ++j)
        {
            DispatchResultStagingData.ActionData actionData = data.actionDatas[j];
            switch (actionData.action)
            {
            case "CREATE":
                {
                    // Args are kind, id, reverse flag (1 means reversed) and position code.
                    if (actionData.args.Length < 4)
                    {
                        continue;
                    }

                    int kind = actionData.args[0];
                    int id = actionData.args[1];
                    bool isReverse = (actionData.args[2] == 1);
                    int position = actionData.args[3];

                    // Y always comes from the home. Position 0 puts x at the home's right edge, 1
                    // at 0, any other code at 1150; a home at x 100 that is 300 wide puts a
                    // position-0 unit at x 400.
                    Vector2 pos = homeRectTrans.anchoredPosition;
                    if (position == 0)
                    {
                        pos.x += homeRectTrans.sizeDelta.x;
                    }
                    else if (position == 1)
                    {
                        pos.x = 0;
                    }
                    else
                    {
                        pos.x = 1150;
                    }

                    // Kind and id in the data are one-based, so both are passed minus one.
                    UnitData unitData = GlobalData.Get().GetUnitData(kind - 1, id - 1);

                    // Speed and weight are overwritten on the fetched data before the object is
                    // created, so the unit is built with the dispatch values.
                    unitData.walk_speed.Set(CHARA_SPEED, true);
                    unitData.weight.Set(CHARA_KNOCKBACK, true);

                    unitObj = UnitDispatch.CreateObjectInit(pos, unitsParent, unitData, isReverse);
                    unitObj.SetScaleRate(CHARA_SCALE);

                    staging.SetUnit(unitObj);
                }
                break;
            case "DISP":
                {
                    if (actionData.args.Length < 1)
                    {
                        continue;
                    }

                    // Only an argument of exactly 1 shows the unit; 0, 2 or any other value is
                    // stored as 0 and hides it.
                    bool disp = (actionData.args[0] == 1);

                    staging.SetData(actionData.second, StagingChara.eActionType.Disp, disp ? 1 : 0);
                }
                break;
            case "EMOTION":
                {
                    if (actionData.args.Length < 1)
                    {
                        continue;
                    }

                    int emotion = actionData.args[0];

                    staging.SetData(actionData.second, StagingChara.eActionType.Emotion, emotion);
                }
                break;
            case "ANIM":
                {
                    if (actionData.args.Length < 1)
                    {
                        continue;
                    }

                    int state = actionData.args[0];

                    staging.SetData(actionData.second, StagingChara.eActionType.Animation, state);
                }
                break;
            case "VOICE":
                {
                    if (actionData.args.Length < 1)
                    {
                        continue;
                    }

                    int voice = actionData.args[0];

                    staging.SetData(actionData.second, StagingChara.eActionType.Voice, voice);
                }
                break;
            }
        }

        return staging;
    }

    /// <summary>
    /// Every action's time becomes one pulse of the home animation; action names and args are
    /// ignored.
    /// </summary>
    private StagingBase CommandHome(DispatchResultStagingData.Data data, HomeDispatch home)
    {
        StagingHome staging = new StagingHome();

        staging.SetHome(home);

        for (int j = 0; j < data.actionDatas.Length; ++j)
        {
            DispatchResultStagingData.ActionData actionData = data.actionDatas[j];
            staging.SetData(actionData.second);
        }

        return staging;
    }

    /// <summary>
    /// An end step only holds times, so its one effect is to keep phase 0 running until its latest
    /// time has passed.
    /// </summary>
    private StagingBase CommandEnd(DispatchResultStagingData.Data data)
    {
        StagingEnd staging = new StagingEnd();

        for (int j = 0; j < data.actionDatas.Length; ++j)
        {
            DispatchResultStagingData.ActionData actionData = data.actionDatas[j];
            staging.SetData(actionData.second);
        }

        return staging;
    }

    /// <summary>
    /// Every step is forced to its end, so on the next frame that is not paused by the zoom image,
    /// Update sees all steps finished and moves to the result phase.
    /// </summary>
    public void TouchSkip()
    {
        SoundManager.Instance.playSe(SoundManager.SE.BUTTON_OK);

        for (int i = 0; i < mStagingList.Count; ++i)
        {
            StagingBase staging = mStagingList[i];
            staging.ForceEnd();
        }
    }
}

/// <summary>
/// Shared contract for timed steps: mState indexes the next pending action in the time-sorted list
/// and mTimer holds the seconds since the step began; a step is finished once mState reaches the
/// action count.
/// </summary>
public abstract class StagingBase
{
    protected int mState;
    protected float mTimer;

    public abstract void Init();
    public abstract void Update(float deltaTime);
    public abstract void ForceEnd();
    public abstract bool IsEnd();
}

/// <summary>
/// Step that performs no action; it only stays unfinished until its latest time is reached.
/// </summary>
public class StagingEnd : StagingBase
{
    struct Data
    {
        public float mSecond;
    }

    private List<Data> mDataList = new List<Data>();

    public StagingEnd()
    {
    }

    public StagingEnd SetData(float second)
    {
        Data data;
        data.mSecond = second;

        mDataList.Add(data);

        return this;
    }

    /// <summary>
    /// Sorting by time is what Update relies on, since its loop stops at the first action whose
    /// time is still ahead.
    /// </summary>
    public override void Init()
    {
        mTimer = 0f;

        mDataList.Sort((Data x, Data y) => {
            if (x.mSecond < y.mSecond) return -1;
            if (x.mSecond > y.mSecond) return 1;
            return 0;
        });
    }

    public override void Update(float deltaTime)
    {
        mTimer += deltaTime;

        // A while rather than an if, so one long frame can pass several times: with times 0.5 and
        // 1.0 and a timer jumping from 0.4 to 1.2, both are consumed in a single call.
        while (!this.IsEnd() && mTimer >= mDataList[mState].mSecond)
        {
            ++mState;
        }
    }

    public override void ForceEnd()
    {
        mState = mDataList.Count;
    }

    public override bool IsEnd()
    {
        return mState >= mDataList.Count;
    }
}

/// <summary>
/// Step that drives one UnitDispatch through timed show or hide, emotion, animation, voice and flip
/// actions.
/// </summary>
public class StagingChara : StagingBase
{
    public enum eActionType
    {
        Animation,
        Emotion,
        Disp,
        Voice,
        Reverse,
    }

    private struct Data
    {
        public float mSecond;
        public StagingChara.eActionType mActionType;
        public int[] mArgs;
    }

    private List<Data> mDataList = new List<Data>();
    private UnitDispatch mUnit;

    public StagingChara()
    {
    }

    public StagingChara SetUnit(UnitDispatch unit)
    {
        mUnit = unit;

        return this;
    }

    /// <summary>
    /// Args are stored as given; each action method reads only args[0] and does nothing when the
    /// array is empty, except Reverse, which takes no args.
    /// </summary>
    public StagingChara SetData(float second, StagingChara.eActionType type, params int[] args)
    {
        Data data;
        data.mSecond = second;
        data.mActionType = type;
        data.mArgs = args;

        mDataList.Add(data);

        return this;
    }

    public override void Init()
    {
        mState = 0;
        mTimer = 0f;

        mDataList.Sort((Data x, Data y) => {
            if (x.mSecond < y.mSecond) return -1;
            if (x.mSecond > y.mSecond) return 1;
            return 0;
        });

        // The unit starts hidden and appears only when a Disp action with a nonzero argument runs.
        mUnit.gameObject.SetActive(false);
    }

    public override void Update(float deltaTime)
    {
        // A unit whose object was destroyed, as UnitDispatch does on entering its dead state, ends
        // this step instead of receiving further actions.
        if (mUnit == null || mUnit.gameObject == null)
        {
            this.ForceEnd();
            return;
        }

        mTimer += deltaTime;

        // The action runs before mState is incremented, which is why each Action method reads
        // mDataList[mState] as the current action.
        while (!this.IsEnd() && mTimer >= mDataList[mState].mSecond)
        {
            Data data = mDataList[mState];
            switch (data.mActionType)
            {
            case StagingChara.eActionType.Disp: this.ActionDisp(); break;
            case StagingChara.eActionType.Emotion: this.ActionEmotion(); break;
            case StagingChara.eActionType.Animation: this.ActionAnimation(); break;
            case StagingChara.eActionType.Voice: this.ActionVoice(); break;
            case StagingChara.eActionType.Reverse: this.ActionReverse(); break;
            }

            ++mState;
        }
    }

    public override void ForceEnd()
    {
        // Besides dropping the remaining actions, a forced end sets the unit's isPause flag.
        mUnit.isPause = true;
        mState = mDataList.Count;
    }

    public override bool IsEnd()
    {
        return mState >= mDataList.Count;
    }

    private void ActionDisp()
    {
        Data data = mDataList[mState];
        if (data.mArgs.Length >= 1)
        {
            mUnit.gameObject.SetActive(data.mArgs[0] != 0);
        }
    }

    private void ActionEmotion()
    {
        Data data = mDataList[mState];
        if (data.mArgs.Length >= 1)
        {
            mUnit.SetEmotion((Emotion.eType)(data.mArgs[0]), 1.0f);
        }
    }

    private void ActionAnimation()
    {
        Data data = mDataList[mState];
        if (data.mArgs.Length >= 1)
        {
            mUnit.SetState(data.mArgs[0]);
        }
    }

    private void ActionVoice()
    {
        Data data = mDataList[mState];
        if (data.mArgs.Length >= 1)
        {
            mUnit.PlayVoice(data.mArgs[0]);
        }
    }

    private void ActionReverse()
    {
        mUnit.Reverse();
    }
}

/// <summary>
/// Step that triggers one HomeDispatch pulse animation at each time reached.
/// </summary>
public class StagingHome : StagingBase
{
    struct Data
    {
        public float mSecond;
    }

    private List<Data> mDataList = new List<Data>();
    private HomeDispatch mHome;

    public StagingHome()
    {
    }

    public StagingHome SetHome(HomeDispatch home)
    {
        mHome = home;

        return this;
    }

    public StagingHome SetData(float second)
    {
        Data data;
        data.mSecond = second;

        mDataList.Add(data);

        return this;
    }

    public override void Init()
    {
        mTimer = 0f;

        mDataList.Sort((Data x, Data y) => {
            if (x.mSecond < y.mSecond) return -1;
            if (x.mSecond > y.mSecond) return 1;
            return 0;
        });
    }

    public override void Update(float deltaTime)
    {
        mTimer += deltaTime;

        while (!this.IsEnd() && mTimer >= mDataList[mState].mSecond)
        {
            this.ActionAnimation();
            ++mState;
        }
    }

    public override void ForceEnd()
    {
        mState = mDataList.Count;
    }

    public override bool IsEnd()
    {
        return mState >= mDataList.Count;
    }

    private void ActionAnimation()
    {
        mHome.Animation();
    }
}

/// <summary>
/// Step that sets the SunDispatch state at each time reached; SunDispatch itself performs the
/// falling tween or the rolling motion.
/// </summary>
public class StagingSun : StagingBase
{
    public enum eActionType
    {
        Wait,
        Fall,
        Roll,
    }

    struct Data
    {
        public float mSecond;
        public StagingSun.eActionType mActionType;
    }

    private List<Data> mDataList = new List<Data>();
    private SunDispatch mSun;

    public StagingSun()
    {
    }

    public StagingSun SetSun(SunDispatch sun)
    {
        mSun = sun;

        return this;
    }

    public StagingSun SetData(float second, StagingSun.eActionType type)
    {
        Data data;
        data.mSecond = second;
        data.mActionType = type;

        mDataList.Add(data);

        return this;
    }

    public override void Init()
    {
        mTimer = 0f;

        mDataList.Sort((Data x, Data y) => {
            if (x.mSecond < y.mSecond) return -1;
            if (x.mSecond > y.mSecond) return 1;
            return 0;
        });
    }

    public override void Update(float deltaTime)
    {
        mTimer += deltaTime;

        while (!this.IsEnd() && mTimer >= mDataList[mState].mSecond)
        {
            Data data = mDataList[mState];
            switch (data.mActionType)
            {
            case StagingSun.eActionType.Wait: this.ActionWait(); break;
            case StagingSun.eActionType.Fall: this.ActionFall(); break;
            case StagingSun.eActionType.Roll: this.ActionRoll(); break;
            }

            ++mState;
        }
    }

    public override void ForceEnd()
    {
        mState = mDataList.Count;
    }

    public override bool IsEnd()
    {
        return mState >= mDataList.Count;
    }

    private void ActionWait()
    {
        mSun.SetState(SunDispatch.STATE_WAIT);
    }

    private void ActionFall()
    {
        mSun.SetState(SunDispatch.STATE_FALL);
    }

    private void ActionRoll()
    {
        mSun.SetState(SunDispatch.STATE_ROLL);
    }
}

/// <summary>
/// Step that, at each time reached, plays the cut-in and effect sounds and starts the ParentsBom
/// state on the given animator.
/// </summary>
public class StagingCannon : StagingBase
{
    struct Data
    {
        public float mSecond;
    }

    private List<Data> mDataList = new List<Data>();
    private Animator mAnimator;

    public StagingCannon()
    {
    }

    public StagingCannon SetAnimator(Animator animator)
    {
        mAnimator = animator;

        return this;
    }

    public StagingCannon SetData(float second)
    {
        Data data;
        data.mSecond = second;

        mDataList.Add(data);

        return this;
    }

    public override void Init()
    {
        mTimer = 0f;

        mDataList.Sort((Data x, Data y) => {
            if (x.mSecond < y.mSecond) return -1;
            if (x.mSecond > y.mSecond) return 1;
            return 0;
        });
    }

    public override void Update(float deltaTime)
    {
        mTimer += deltaTime;

        while (!this.IsEnd() && mTimer >= mDataList[mState].mSecond)
        {
            this.ActionAnimation();
            ++mState;
        }
    }

    public override void ForceEnd()
    {
        mState = mDataList.Count;
    }

    public override bool IsEnd()
    {
        return mState >= mDataList.Count;
    }

    private void ActionAnimation()
    {
        SoundManager.Instance.playSe(SoundManager.SE.BATTLE_BOM_CUTIN);
        SoundManager.Instance.playSe(SoundManager.SE.BATTLE_BOM_EFFECT, 2.0f);
        mAnimator.Play("ParentsBom");
    }
}
