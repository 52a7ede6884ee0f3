/*
 * Builds the timed staging for a failed dispatch by picking one of five scripted variants at
 * random. GetList rolls a weighted number and hands off to one GetListN. That method sets up the
 * home and sun, spawns units into mUnitList and returns StagingBase entries whose actions are
 * keyed to time values, with a StagingEnd added last. StagingChara entries find their units by
 * index in mUnitList, so the spawn order inside each variant matters. Home, sun and animator are
 * shared scene objects from the caller, driven directly only by the StagingSun, StagingHome and
 * StagingCannon entries in some variants.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using TownData = TownFacilityData.TownData;

public class DispatchResultDataFailure
{
    /// <summary>
    /// Units spawned by the chosen variant, in creation order. Staging entries look them up by
    /// position, for example mUnitList[6] for the first extra unit in GetList3, so each index
    /// counts from the first unit added in this call.
    /// </summary>
    List<UnitDispatch> mUnitList = new List<UnitDispatch>();

    public DispatchResultDataFailure()
    {

    }

    /// <summary>
    /// Returns the staging list for one randomly chosen variant. Any setup and spawning done by
    /// that variant happens during this call, before the list is played.
    /// </summary>
    public List<StagingBase> GetList(HomeDispatch home, Transform[] unitParents, SunDispatch sun, Animator animator)
    {
        // The weights sum to 10000, so the variants come up 40%, 20%, 20%, 10% and 10% of the time
        // in the order GetList1 to GetList5.
        int[] percent = new int[] { 4000, 2000, 2000, 1000, 1000 };
        int total = 0;
        for (int i = 0; i < percent.Length; i++)
        {
            total += percent[i];
        }
        // The integer overload of Random.Range excludes the upper bound, so the roll falls in 0 to
        // 9999. Each value therefore lands in exactly one bucket.
        int randomNum = UnityEngine.Random.Range(0, total);

        // Walks the buckets, subtracting each weight until the remainder fits. For example, 4500
        // is above 4000, leaving 500, which is under 2000, so GetList2 is chosen.
        for (int i = 0; i < percent.Length; i++)
        {
            if (randomNum < percent[i])
            {
                if (i == 0) { return GetList1(home, unitParents, sun, animator); }
                if (i == 1) { return GetList2(home, unitParents, sun, animator); }
                if (i == 2) { return GetList3(home, unitParents, sun, animator); }
                if (i == 3) { return GetList4(home, unitParents, sun, animator); }
                if (i == 4) { return GetList5(home, unitParents, sun, animator); }
            }
            randomNum -= percent[i];
        }

        return GetList1(home, unitParents, sun, animator);
    }

    /// <summary>
    /// First variant: six units walk in one after another, and a seventh unit entering from the
    /// other side cycles between two animations. The list ends at 15, after the last scheduled
    /// action at 13.
    /// </summary>
    List<StagingBase> GetList1(HomeDispatch home, Transform[] unitParents, SunDispatch sun, Animator animator)
    {
        List<StagingBase> list = new List<StagingBase>();

        //それぞれの初期化
        home.Init(DispatchResultSceneManager.HOME_SCALE);

        RectTransform rect = home.transform as RectTransform;
        sun.Init(new Vector2(388, 452));

        // Spawn point: the home's anchored y with x forced to 1150. Extra units in this and the
        // third variant use the same y but x 0.
        Vector2 pos = rect.anchoredPosition;
        pos.x = 1150;

        int charaNum = 6;

        for (int i = 0; i < charaNum; i++)
        {
            // The walk speed and knockback weight are overwritten with the scene's shared values,
            // so every walker moves at the same pace.
            UnitData data = GlobalData.Get().GetUnitData(i, 0);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            // Each walker gets a random parent from unitParents. The array must be non-empty,
            // because index 0 is also used directly below.
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0, unitParents.Length)], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }
        {
            // The extra unit is added after the loop, so it is always the last entry of mUnitList.
            // stageChara2 relies on this through Count - 1.
            UnitData data = GlobalData.Get().GetUnitData(6, 2);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(new Vector2(0, pos.y), unitParents[0], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }

        // Entries are staggered one time unit apart per index. Example for i = 3: the unit appears
        // at 3, shows emotion 17 at a random time from 4 to 9, and switches to animation 6 at 10.
        for (int i = 0; i < charaNum; i++)
        {
            //-------------------------------------------------------キャラの処理
            StagingChara stageChara = new StagingChara().
                SetUnit(mUnitList[i]).
                SetData(1.0f * i, StagingChara.eActionType.Disp, new int[] { 1 }).
                SetData(1.0f * i, StagingChara.eActionType.Animation, new int[] { 1 }).

                SetData(1.0f * i + Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[] { 17 }).

                SetData(1.0f * i + 7f, StagingChara.eActionType.Animation, new int[] { 6 });

            list.Add(stageChara);
        }
        //キノ子
        StagingChara stageChara2 = new StagingChara().
            SetUnit(mUnitList[mUnitList.Count - 1]).
            SetData(3.0f, StagingChara.eActionType.Disp, new int[] { 1 }).
            SetData(3.0f, StagingChara.eActionType.Animation, new int[] { 1 }).

            SetData(6.5f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(7.0f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(7.5f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(8.0f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(8.5f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(9.0f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(9.5f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(10.0f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(10.5f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(11.0f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(11.5f, StagingChara.eActionType.Animation, new int[] { 2 }).

            SetData(12.0f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(13.0f, StagingChara.eActionType.Animation, new int[] { 0 });

        // The extra unit appears at 3 and alternates animations 2 and 3 every 0.5 from 6.5 through
        // 12.0, then returns to animation 0 at 13.
        list.Add(stageChara2);

        //-------------------------------------------------------終了
        StagingEnd stageEnd = new StagingEnd().SetData(15f);
        list.Add(stageEnd);

        return list;
    }

    /// <summary>
    /// Second variant: seven walkers, where the seventh is built from different unit data, plus an
    /// extra unit that appears briefly at 7. The list ends at 12.
    /// </summary>
    List<StagingBase> GetList2(HomeDispatch home, Transform[] unitParents, SunDispatch sun, Animator animator)
    {
        List<StagingBase> list = new List<StagingBase>();

        //それぞれの初期化
        home.Init(DispatchResultSceneManager.HOME_SCALE);

        RectTransform rect = home.transform as RectTransform;
        sun.Init(new Vector2(388, 452));

        Vector2 pos = rect.anchoredPosition;
        pos.x = 1150;

        int charaNum = 7;

        for (int i = 0; i < charaNum; i++)
        {
            UnitData data;
            // For the seventh walker, attack_speed and attack_anime_speed are set to 999999 on top
            // of the usual speed and weight overrides.
            if (i < 6)
            { data = GlobalData.Get().GetUnitData(i, 0); } else { data = GlobalData.Get().GetUnitData(130, 1); data.attack_speed.Set(999999f, true); data.attack_anime_speed = 999999; }
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0, unitParents.Length)], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }
        {
            UnitData data = GlobalData.Get().GetUnitData(6, 2);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            // This extra unit spawns at the walkers' x of 1150 rather than 0, and is created with
            // false as the last argument, unlike the other units in this file. It is still the
            // last entry of mUnitList.
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[0], data, false);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }

        for (int i = 0; i < charaNum; i++)
        {
            //-------------------------------------------------------キャラの処理
            StagingChara stageChara = new StagingChara().
                SetUnit(mUnitList[i]).
                SetData(1.0f * i, StagingChara.eActionType.Disp, new int[] { 1 }).
                SetData(1.0f * i, StagingChara.eActionType.Animation, new int[] { 1 }).

                SetData(7f, StagingChara.eActionType.Animation, new int[] { 0 });
            // Only the first six walkers get the emotion, Reverse and animation 7 steps. The
            // seventh instead gets animation 3 at 10. All seven have already switched to animation
            // 0 at 7.
            if (i < 6)
            {
                if (i < 4)
                {
                    // The random window shrinks with the index so the emotion still lands before
                    // 7. For i = 0 it falls from 1 to 6. For i = 3 the range is Random.Range(1,
                    // 3), so it falls from 4 to 6.
                    stageChara.SetData(1.0f * i + Random.Range(1f, 6f - i * 1f), StagingChara.eActionType.Emotion, new int[] { 17 });
                }

                stageChara.SetData(7, StagingChara.eActionType.Emotion, new int[] { 18 }).

                SetData(9.0f, StagingChara.eActionType.Reverse, new int[] { }).

                SetData(10f, StagingChara.eActionType.Animation, new int[] { 7 });
            }
            else
            {
                stageChara.SetData(10f, StagingChara.eActionType.Animation, new int[] { 3 });
            }
            list.Add(stageChara);
        }
        //キノ子
        StagingChara stageChara2 = new StagingChara().
            SetUnit(mUnitList[mUnitList.Count - 1]).
            SetData(7f, StagingChara.eActionType.Disp, new int[] { 1 }).
            SetData(7f, StagingChara.eActionType.Voice, new int[] { 531 }).
            SetData(7f, StagingChara.eActionType.Animation, new int[] { 1 }).

            SetData(7.5f, StagingChara.eActionType.Animation, new int[] { 0 }).

            SetData(10f, StagingChara.eActionType.Disp, new int[] { 0 });

        // The extra unit appears with voice 531 at 7, goes to animation 0 at 7.5 and is hidden at
        // 10, which is the moment the walkers change animation.
        list.Add(stageChara2);

        //-------------------------------------------------------終了
        StagingEnd stageEnd = new StagingEnd().SetData(12f);
        list.Add(stageEnd);

        return list;
    }

    /// <summary>
    /// Third variant: six walkers, then three extra units entering from x 0 at 3.0, 4.2 and 4.6,
    /// each with its own voice. The list ends at 14.5.
    /// </summary>
    List<StagingBase> GetList3(HomeDispatch home, Transform[] unitParents, SunDispatch sun, Animator animator)
    {
        List<StagingBase> list = new List<StagingBase>();

        //それぞれの初期化
        home.Init(DispatchResultSceneManager.HOME_SCALE);

        RectTransform rect = home.transform as RectTransform;
        sun.Init(new Vector2(388, 452));

        Vector2 pos = rect.anchoredPosition;
        pos.x = 1150;


        int charaNum = 6;

        for (int i = 0; i < charaNum; i++)
        {
            UnitData data = GlobalData.Get().GetUnitData(i, 0);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0, unitParents.Length)], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }
        {
            // The three extra units are added in this order, so they sit at mUnitList indexes 6, 7
            // and 8. The staging blocks below use those indexes directly.
            UnitData data = GlobalData.Get().GetUnitData(7, 2);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(new Vector2(0, pos.y), unitParents[0], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }
        {
            UnitData data = GlobalData.Get().GetUnitData(9, 2);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(new Vector2(0, pos.y), unitParents[0], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }
        {
            UnitData data = GlobalData.Get().GetUnitData(1, 2);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(new Vector2(0, pos.y), unitParents[0], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }

        // Animation 6 starts at 0.9 * i + 7, so the gap between walkers shrinks from 1.0 to 0.9.
        // For example, i = 5 switches at 11.5.
        for (int i = 0; i < charaNum; i++)
        {
            //-------------------------------------------------------キャラの処理
            StagingChara stageChara = new StagingChara().
                SetUnit(mUnitList[i]).
                SetData(1.0f * i, StagingChara.eActionType.Disp, new int[] { 1 }).
                SetData(1.0f * i, StagingChara.eActionType.Animation, new int[] { 1 }).

                SetData(1.0f * i + Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[] { 17 }).

                SetData(1.0f * i + 7f - 0.1f * i, StagingChara.eActionType.Animation, new int[] { 6 });

            list.Add(stageChara);
        }



        {
            // Each extra unit runs two pairs of animation 2 then 3, half a unit apart, timed later
            // for later arrivals. All three return to animation 0 together at 13.
            StagingChara stageChara3 = new StagingChara().
            SetUnit(mUnitList[6]).
            SetData(3.0f, StagingChara.eActionType.Disp, new int[] { 1 }).
            SetData(3.0f, StagingChara.eActionType.Voice, new int[] { 567 }).
            SetData(3.0f, StagingChara.eActionType.Animation, new int[] { 1 }).

            SetData(6.5f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(7.0f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(9.2f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(9.7f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(13f, StagingChara.eActionType.Animation, new int[] { 0 });

            list.Add(stageChara3);
        }
        {
            StagingChara stageChara3 = new StagingChara().
            SetUnit(mUnitList[7]).
            SetData(4.2f, StagingChara.eActionType.Disp, new int[] { 1 }).
            SetData(4.2f, StagingChara.eActionType.Voice, new int[] { 518 }).
            SetData(4.2f, StagingChara.eActionType.Animation, new int[] { 1 }).

            SetData(7.4f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(7.9f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(10.1f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(10.6f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(13f, StagingChara.eActionType.Animation, new int[] { 0 });

            list.Add(stageChara3);
        }
        {
            StagingChara stageChara3 = new StagingChara().
            SetUnit(mUnitList[8]).
            SetData(4.6f, StagingChara.eActionType.Disp, new int[] { 1 }).
            SetData(4.6f, StagingChara.eActionType.Voice, new int[] { 477 }).
            SetData(4.6f, StagingChara.eActionType.Animation, new int[] { 1 }).

            SetData(8.3f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(8.8f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(11.0f, StagingChara.eActionType.Animation, new int[] { 2 }).
            SetData(11.5f, StagingChara.eActionType.Animation, new int[] { 3 }).

            SetData(13f, StagingChara.eActionType.Animation, new int[] { 0 });
            list.Add(stageChara3);
        }

        //-------------------------------------------------------終了
        StagingEnd stageEnd = new StagingEnd().SetData(14.5f);
        list.Add(stageEnd);

        return list;
    }

    /// <summary>
    /// Fourth variant: six walkers and no extra units, with the sun scripted to Fall at 7, Roll at
    /// 7.5 and Wait at 11.5. The list ends at 11.5 as well.
    /// </summary>
    List<StagingBase> GetList4(HomeDispatch home, Transform[] unitParents, SunDispatch sun, Animator animator)
    {
        List<StagingBase> list = new List<StagingBase>();

       
        //それぞれの初期化
        home.Init(DispatchResultSceneManager.HOME_SCALE);

        RectTransform rect = home.transform as RectTransform;
        sun.Init(new Vector2(388, 452));

        Vector2 pos = rect.anchoredPosition;
        pos.x = 1150;

        int charaNum = 6;

        for (int i = 0; i < charaNum; i++)
        {
            UnitData data = GlobalData.Get().GetUnitData(i, 0);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0, unitParents.Length)], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }

        {
            // The sun entry is added before the walker entries. The list order is therefore sun
            // first, then units in index order, then the end marker.
            StagingSun stageSun= new StagingSun().
                SetSun(sun).
                SetData(7f, StagingSun.eActionType.Fall).

                SetData(7.5f, StagingSun.eActionType.Roll).

                SetData(11.5f, StagingSun.eActionType.Wait);
            list.Add(stageSun);
        }

        for (int i = 0; i < charaNum; i++)
        {
            //-------------------------------------------------------キャラの処理
            StagingChara stageChara = new StagingChara().
                SetUnit(mUnitList[i]).
                SetData(1.0f * i, StagingChara.eActionType.Disp, new int[] { 1 }).
                SetData(1.0f * i, StagingChara.eActionType.Animation, new int[] { 1 }).

                SetData(1.0f * i + Random.Range(1f, 5f), StagingChara.eActionType.Emotion, new int[] { 17 });


            // Unit 0 switches to animation 6 at 7.2, before the rest. The others follow at 0.25 *
            // i + 7.5, so i = 1 switches at 7.75 and i = 5 at 8.75.
            if (i == 0)
            {
                stageChara.SetData(7.2f, StagingChara.eActionType.Animation, new int[] { 6 });
            } else
            {
                stageChara.SetData(0.25f * i + 7.5f, StagingChara.eActionType.Animation, new int[] { 6 });
            }
            list.Add(stageChara);
        }

        //-------------------------------------------------------終了
        StagingEnd stageEnd = new StagingEnd().SetData(11.5f);
        list.Add(stageEnd);

        return list;
    }
    /// <summary>
    /// Fifth variant: the home is staged six times while the walkers vanish one by one. A cannon
    /// animation plays at 13.5, and all walkers reappear at 16.5. The list ends at 19.5.
    /// </summary>
    List<StagingBase> GetList5(HomeDispatch home, Transform[] unitParents, SunDispatch sun, Animator animator)
    {
        List<StagingBase> list = new List<StagingBase>();

        //それぞれの初期化
        home.Init(DispatchResultSceneManager.HOME_SCALE);

        RectTransform rect = home.transform as RectTransform;
        sun.Init(new Vector2(388, 452));

        Vector2 pos = rect.anchoredPosition;
        pos.x = 1150;
        
        int charaNum = 6;

        for (int i = 0; i < charaNum; i++)
        {
            UnitData data = GlobalData.Get().GetUnitData(i, 0);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            // This variant sets weights per unit instead of using the shared knockback value: 70
            // for unit 0, and 50 * (i * 2) = 100 * i for the others. So unit 1 gets 100 and unit 5
            // gets 500.
            if (i == 0)
            {
                data.weight.Set(70f, true);
            }
            else
            {
                data.weight.Set(50f * (i * 2), true);
            }
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0, unitParents.Length)], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }

        {
            // The home times run 7.5, 8.5 and so on through 12.5, one per unit. They match the
            // hide times i + 7.5 below, so unit 0 hides at 7.5 and unit 5 at 12.5.
            StagingHome stageHome = new StagingHome().
            SetHome(home).
            SetData(7.5f).
            SetData(8.5f).
            SetData(9.5f).
            SetData(10.5f).
            SetData(11.5f).
            SetData(12.5f);

            list.Add(stageHome);
        }


        for (int i = 0; i < charaNum; i++)
        {
            //-------------------------------------------------------キャラの処理
            StagingChara stageChara = new StagingChara().
                SetUnit(mUnitList[i]).
                SetData(1.0f * i, StagingChara.eActionType.Disp, new int[] { 1 }).
                SetData(1.0f * i, StagingChara.eActionType.Animation, new int[] { 1 }).

                SetData(1.0f * i + Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[] { 17 }).

                SetData(1.0f * i + 7.5f, StagingChara.eActionType.Disp, new int[] { 0 }).


                SetData(16.5f, StagingChara.eActionType.Disp, new int[] { 1 }).

                SetData(16.5f, StagingChara.eActionType.Animation, new int[] { 6 });
            list.Add(stageChara);
        }

        {
            // The animator is used only in this variant. It is driven by a single cannon entry at
            // 13.5, after the last unit has been hidden.
            StagingCannon stageCannon= new StagingCannon().
                SetAnimator(animator).
                SetData(13.5f);

            list.Add(stageCannon);
        }

        //-------------------------------------------------------終了
        StagingEnd stageEnd = new StagingEnd().SetData(19.5f);
        // The end time of 19.5 leaves three time units after the units reappear at 16.5.
        list.Add(stageEnd);

        return list;
    }
}
