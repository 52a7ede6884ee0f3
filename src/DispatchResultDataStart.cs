/*
 * Builds a staging list for ally units 0 to 5 of kind 0, created at the home's right edge. Each
 * unit gets staggered entries that show it, start its animation, and play one random voice and one
 * random emotion. Both loops use charaNum and read mUnitList by creation order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DispatchResultDataStart
{
    List<UnitDispatch> mUnitList = new List<UnitDispatch>();

    public DispatchResultDataStart()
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
        sun.Init(new Vector2(890, 462));

        Vector2 pos = rect.anchoredPosition;
        // Spawn x is the home's anchored x plus its width, so x 100 with width 300 gives 400.
        pos.x += rect.sizeDelta.x;

        int charaNum = 6;

        for (int i = 0; i < charaNum; i++)
        {
            UnitData data = GlobalData.Get().GetUnitData(i, 0);
            data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED, true);
            data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK, true);
            // Random.Range on ints excludes the upper bound, so the parent index runs from 0 to
            // Length - 1.
            UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0, unitParents.Length)], data, false);
            unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
            mUnitList.Add(unit);
        }

        {
            // The six home steps at 0 to 5 fall on the six units' start times of 1.0 * i.
            StagingHome stageHome = new StagingHome().
            SetHome(home).
            SetData(0).
            SetData(1f).
            SetData(2f).
            SetData(3).
            SetData(4).
            SetData(5);

            list.Add(stageHome);
        }

        // Row i holds the three voice ids for unit i, and one of them is picked at random.
        int[][] idLists = new int[][]{
            new[]{1,2,6},
            new[]{ 58,61,62 },
            new[]{ 117,120,122 },
            new[]{ 172,173,176 },
            new[]{ 229,230,235 },
            new[]{ 289,290,293 },
        };
        // Random.Range(17, 20) yields 17, 18 or 19, the values of Emotion.eType's three icons,
        // shown at a float time from i + 1 to i + 6. Unlike the great-success scene, no Disp 0
        // entry is added.
        for (int i = 0; i < charaNum; i++)
        {
            int[] voiceIds = idLists[i];
            //-------------------------------------------------------キャラの処理
            StagingChara stageChara = new StagingChara().
                SetUnit(mUnitList[i]).
                SetData(1.0f * i, StagingChara.eActionType.Disp, new int[] { 1 }).
                SetData(1.0f * i, StagingChara.eActionType.Voice, new int[] { voiceIds[UnityEngine.Random.Range(0, voiceIds.Length)] }).
                SetData(1.0f * i + Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[] { Random.Range(17, 20) }).

                SetData(1.0f * i, StagingChara.eActionType.Animation, new int[] { 1 });
            list.Add(stageChara);
        }

        //-------------------------------------------------------終了
        StagingEnd stageEnd = new StagingEnd().SetData(13f);
        list.Add(stageEnd);

        return list;
    }

}
