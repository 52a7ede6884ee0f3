/*
 * Builds the great-success staging list for seven units that start one time unit apart. Each unit
 * shows an emotion icon at a random moment and gets a Disp 0 entry on the same beat as a matching
 * home step. The creation loop must run before the staging loop, because the staging loop reads
 * the units back from mUnitList by the same index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the great success result scene. It has a single variant, so GetList always returns GetList1.
/// </summary>
public class DispatchResultDataGreat
{
    List<UnitDispatch> mUnitList = new List<UnitDispatch>();

    public DispatchResultDataGreat()
    {
    }

    public List<StagingBase> GetList(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
    {
        return GetList1(home, unitParents, sun);
    }
    List<StagingBase> GetList1(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
    {
        List<StagingBase> list = new List<StagingBase>();

        //それぞれの初期化
        home.Init(DispatchResultSceneManager.HOME_SCALE);

        RectTransform rect = home.transform as RectTransform;
        sun.Init(new Vector2(388, 452));

        Vector2 pos = rect.anchoredPosition;
        // Units start from a fixed x of 1150 at the home's height, not from the home's own x.
        pos.x = 1150;

        int charaNum = 7;

        for (int i = 0; i < charaNum; i++)
        {
            UnitData data;
            // The first six are ally units 0 to 5 of kind 0; the seventh is unit 130 of kind 1.
            if (i < 6) { data = GlobalData.Get().GetUnitData(i, 0); } else { data = GlobalData.Get().GetUnitData(130, 1); }
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0, unitParents.Length)], data, true);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }

        {
            // There are seven home steps, one apart, one on each unit's Disp 0 time of i + 7.5:
            // unit 0 at 7.5 and unit 6 at 13.5.
            StagingHome stageHome = new StagingHome().
            SetHome(home).
            SetData(7.5f).
            SetData(8.5f).
            SetData(9.5f).
            SetData(10.5f).
            SetData(11.5f).
            SetData(12.5f).
            SetData(13.5f);

            list.Add(stageHome);
        }

        // Unit i starts at i. Emotion 17, Emotion.eType.EXCLAMATION_2, comes at a random float
        // time from i + 1 to i + 7, and Disp 0 comes at i + 7.5.
        for (int i = 0; i < charaNum; i++)
        {
            //-------------------------------------------------------キャラの処理
            StagingChara stageChara = new StagingChara().
                SetUnit(mUnitList[i]).
                SetData(1.0f * i, StagingChara.eActionType.Disp, new int[] { 1 }).
                SetData(1.0f * i, StagingChara.eActionType.Animation, new int[] { 1 }).

                SetData(1.0f * i + Random.Range(1f, 7f), StagingChara.eActionType.Emotion, new int[] { 17 }).

                SetData(1.0f * i + 7.5f, StagingChara.eActionType.Disp, new int[] { 0 });

            list.Add(stageChara);
        }


        //-------------------------------------------------------終了
        StagingEnd stageEnd = new StagingEnd().SetData(15f);
        // The end at 15 comes 1.5 after the last unit's Disp 0 at 13.5.
        list.Add(stageEnd);

        return list;
    }
}
