/*
 * Picks one of five success-result animation scripts at random and builds it as a list of timed
 * staging entries for the dispatch result scene. GetList rolls a weighted number and hands the
 * same home, parent transforms and sun to one GetListN method. Each GetListN initialises the home
 * and sun, spawns the units into the shared mUnitList, then adds one StagingHome entry, one
 * StagingChara entry per unit and a closing StagingEnd, in that order. The scripts index mUnitList
 * by position, so they rely on the list holding only the units spawned by the current call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ディスパッチ結果（成功）データ
/// </summary>
public class DispatchResultDataSuccess
{
	/// <summary>
	/// Spawned units, appended in spawn order; the GetListN methods look units up by index, and it
	/// is never cleared here, so a second GetList call on the same instance would shift those
	/// indices.
	/// </summary>
	private List<UnitDispatch> mUnitList = new List<UnitDispatch>();


	/// <summary>
	/// 成功パターンリスト取得
	/// </summary>
	public List<StagingBase> GetList(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		// Relative weights of the five scripts; they sum to 10000, giving 30%, 20%, 10%, 20% and
		// 20% chances for GetList1 to GetList5.
		int[] percent = new int[]{ 3000, 2000, 1000, 2000, 2000 };
		int total = 0;
		for(int i=0; i<percent.Length; i++)total += percent[i];

		// Walks the weights by subtracting each one until the roll falls inside a band: for
		// example ran = 4500 fails 4500 < 3000, becomes 1500, then passes 1500 < 2000 and selects
		// GetList2.
		int ran = UnityEngine.Random.Range(0, total);
		for(int i=0; i<percent.Length; i++)
		{
			if(ran < percent[i])
			{
				if(i == 0)return GetList1(home, unitParents, sun);
				if(i == 1)return GetList2(home, unitParents, sun);
				if(i == 2)return GetList3(home, unitParents, sun);
				if(i == 3)return GetList4(home, unitParents, sun);
				if(i == 4)return GetList5(home, unitParents, sun);
			}
			ran -= percent[i];
		}

		return GetList1(home, unitParents, sun);
	}

	//優位郡
	private List<StagingBase> GetList1(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		List<StagingBase> list = new List<StagingBase>();
		home.Init(DispatchResultSceneManager.HOME_SCALE);
		RectTransform homeTrans = home.transform as RectTransform;
		// Every script places the sun at the same fixed position; only the units and timings
		// differ between scripts.
		sun.Init(new Vector2(388f, 452f));

		//ユニット生成
		Vector2 pos = homeTrans.anchoredPosition;
		// All units start at the same point, x = 1150 at the home's height, and each gets a
		// randomly chosen parent from unitParents, which therefore must not be empty.
		pos.x = 1150f;
		int num = 6;
		for(int i=0; i<num; i++)
		{
			UnitData data = GlobalData.Get().GetUnitData(i, 0);
			// Speed and knockback are overwritten on the returned data before the unit is created,
			// so every unit moves at the scene's shared pace.
			data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED);
			data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
			UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0,unitParents.Length)], data);
			unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
			mUnitList.Add(unit);
		}

		//家
		StagingHome homeData = new StagingHome();
		// The home's cue times are one second apart from 7.5 and match the moments when units 0 to
		// 5 are hidden (i + 7.5), then a final cue at 14.
		homeData.SetHome(home)
			.SetData(7.5f)
			.SetData(8.5f)
			.SetData(9.5f)
			.SetData(10.5f)
			.SetData(11.5f)
			.SetData(12.5f)
			.SetData(14);
		list.Add(homeData);

		//ユニット
		for(int i=0; i<num; i++)
		{
			StagingChara chara = new StagingChara();
			// Unit i appears and starts animation 1 at i seconds, plays emotion 17 at a random
			// time between i+1 and i+6, and is hidden at i+7.5; unit 0, for example, shows at 0
			// and hides at 7.5.
			chara.SetUnit(mUnitList[i])
				.SetData(1f*i, StagingChara.eActionType.Disp, new int[]{ 1, })
				.SetData(1f*i, StagingChara.eActionType.Animation, new int[]{ 1, })
				.SetData(1f*i+UnityEngine.Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[]{ 17, })
				.SetData(1f*i+7.5f, StagingChara.eActionType.Disp, new int[]{ 0, })
				;
			list.Add(chara);	
		}

		//終わり
		StagingEnd end = new StagingEnd();
		end.SetData(15f);
		list.Add(end);

		return list;
	}
	
	//優位郡
	private List<StagingBase> GetList2(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		List<StagingBase> list = new List<StagingBase>();
		home.Init(DispatchResultSceneManager.HOME_SCALE);
		RectTransform homeTrans = home.transform as RectTransform;
		sun.Init(new Vector2(388f, 452f));

		//ユニット生成
		Vector2 pos = homeTrans.anchoredPosition;
		pos.x = 1150f;
		int num = 6;
		for(int i=0; i<num; i++)
		{
			UnitData data = GlobalData.Get().GetUnitData(i, 0);
			data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED);
			data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
			UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0,unitParents.Length)], data);
			unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
			mUnitList.Add(unit);
		}
		// Adds one extra unit at x = 0 under the first parent. Because it is appended after the
		// six units, index Count-1 below refers to it.
		UnitData dataEnemy = GlobalData.Get().GetUnitData(6, 2);
		dataEnemy.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED);
		dataEnemy.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
		UnitDispatch enemy = UnitDispatch.CreateObjectInit(new Vector2(0f, pos.y), unitParents[0], dataEnemy);
		enemy.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
		mUnitList.Add(enemy);

		//家
		StagingHome homeData = new StagingHome();
		homeData.SetHome(home)
			.SetData(7.5f)
				.SetData(8.5f)
				.SetData(9.5f)
				.SetData(10.5f)
				.SetData(11.5f)
				.SetData(12.5f)
				.SetData(14);
		list.Add(homeData);

		//ユニット
		for(int i=0; i<num; i++)
		{
			StagingChara chara = new StagingChara();
			chara.SetUnit(mUnitList[i])
				.SetData(1f*i, StagingChara.eActionType.Disp, new int[]{ 1, })
				.SetData(1f*i, StagingChara.eActionType.Animation, new int[]{ 1, })
				.SetData(1f*i+UnityEngine.Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[]{ 17, })
				.SetData(1f*i+7.5f, StagingChara.eActionType.Disp, new int[]{ 0, })
				;
			list.Add(chara);	
		}

		//敵
		StagingChara charaEnemy = new StagingChara();
		// The extra unit shows at 3 seconds and hides at 15, the same time as the end entry.
		charaEnemy.SetUnit(mUnitList[mUnitList.Count-1])
			.SetData(3f, StagingChara.eActionType.Disp, new int[]{ 1, })
			.SetData(3f, StagingChara.eActionType.Animation, new int[]{ 1, })
			.SetData(15f, StagingChara.eActionType.Disp, new int[]{ 0, })
			;
		list.Add(charaEnemy);

		//終わり
		StagingEnd end = new StagingEnd();
		end.SetData(15f);
		list.Add(end);

		return list;
	}

	//局長の定時帰宅
	private List<StagingBase> GetList3(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		List<StagingBase> list = new List<StagingBase>();
		home.Init(DispatchResultSceneManager.HOME_SCALE);
		RectTransform homeTrans = home.transform as RectTransform;
		sun.Init(new Vector2(388f, 452f));

		//ユニット生成
		Vector2 pos = homeTrans.anchoredPosition;
		pos.x = 1150f;
		int num = 6;
		for(int i=0; i<num; i++)
		{
			// Same as the first script except that slot 0 is given different unit data; its
			// timings are unchanged.
			UnitData data = (i == 0 ? GlobalData.Get().GetUnitData(6, 1) : GlobalData.Get().GetUnitData(i, 0));
			data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED);
			data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
			UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0,unitParents.Length)], data);
			unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
			mUnitList.Add(unit);
		}

		//家
		StagingHome homeData = new StagingHome();
		homeData.SetHome(home)
			.SetData(7.5f)
				.SetData(8.5f)
				.SetData(9.5f)
				.SetData(10.5f)
				.SetData(11.5f)
				.SetData(12.5f)
				.SetData(14);
		list.Add(homeData);

		//ユニット
		for(int i=0; i<num; i++)
		{
			StagingChara chara = new StagingChara();
			chara.SetUnit(mUnitList[i])
				.SetData(1f*i, StagingChara.eActionType.Disp, new int[]{ 1, })
				.SetData(1f*i, StagingChara.eActionType.Animation, new int[]{ 1, })
				.SetData(1f*i+UnityEngine.Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[]{ 17, })
				.SetData(1f*i+7.5f, StagingChara.eActionType.Disp, new int[]{ 0, })
				;
			list.Add(chara);	
		}

		//終わり
		StagingEnd end = new StagingEnd();
		end.SetData(15f);
		list.Add(end);

		return list;
	}

	//お散歩
	private List<StagingBase> GetList4(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		List<StagingBase> list = new List<StagingBase>();
		home.Init(DispatchResultSceneManager.HOME_SCALE);
		RectTransform homeTrans = home.transform as RectTransform;
		sun.Init(new Vector2(388f, 452f));

		//ユニット生成
		Vector2 pos = homeTrans.anchoredPosition;
		pos.x = 1150f;
		// This script spawns seven units, the seventh using different data, so the home gets a
		// seventh one-second cue at 13.5 to match unit 6 being hidden at 6 + 7.5.
		int num = 7;
		for(int i=0; i<num; i++)
		{
			UnitData data = (i < 6 ? GlobalData.Get().GetUnitData(i, 0) : GlobalData.Get().GetUnitData(7, 1));
			data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED);
			data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
			UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0,unitParents.Length)], data);
			unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
			mUnitList.Add(unit);
		}

		//家
		StagingHome homeData = new StagingHome();
		homeData.SetHome(home)
			.SetData(7.5f)
			.SetData(8.5f)
			.SetData(9.5f)
			.SetData(10.5f)
			.SetData(11.5f)
			.SetData(12.5f)
			.SetData(13.5f)
			;
		list.Add(homeData);

		//ユニット
		for(int i=0; i<num; i++)
		{
			StagingChara chara = new StagingChara();
			chara.SetUnit(mUnitList[i])
				.SetData(1f*i, StagingChara.eActionType.Disp, new int[]{ 1, })
				.SetData(1f*i, StagingChara.eActionType.Animation, new int[]{ 1, })
				.SetData(1f*i+UnityEngine.Random.Range(1f, 7f), StagingChara.eActionType.Emotion, new int[]{ 17, })
				.SetData(1f*i+7.5f, StagingChara.eActionType.Disp, new int[]{ 0, })
				;
			list.Add(chara);	
		}

		//終わり
		StagingEnd end = new StagingEnd();
		end.SetData(15f);
		list.Add(end);

		return list;
	}

	//3人の女の子の物語
	private List<StagingBase> GetList5(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		List<StagingBase> list = new List<StagingBase>();
		home.Init(DispatchResultSceneManager.HOME_SCALE);
		RectTransform homeTrans = home.transform as RectTransform;
		sun.Init(new Vector2(388f, 452f));

		//ユニット生成
		Vector2 pos = homeTrans.anchoredPosition;
		pos.x = 1150f;
		int num = 6;
		for(int i=0; i<num; i++)
		{
			UnitData data = GlobalData.Get().GetUnitData(i, 0);
			data.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED);
			data.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
			UnitDispatch unit = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0,unitParents.Length)], data);
			unit.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
			mUnitList.Add(unit);
		}
		// Three extra units are spawned at x = 0 under the first parent and appended after the six
		// regular ones, so they occupy indices 6, 7 and 8 in this order.
		UnitData data7 = GlobalData.Get().GetUnitData(7, 2); data7.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED); data7.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
		UnitDispatch unit7 = UnitDispatch.CreateObjectInit(new Vector2(0f, pos.y), unitParents[0], data7); unit7.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
		mUnitList.Add(unit7);
		UnitData data9 = GlobalData.Get().GetUnitData(9, 2); data9.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED); data9.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
		UnitDispatch unit9 = UnitDispatch.CreateObjectInit(new Vector2(0f, pos.y), unitParents[0], data9); unit9.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
		mUnitList.Add(unit9);
		UnitData data1 = GlobalData.Get().GetUnitData(1, 2); data1.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED); data1.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
		UnitDispatch unit1 = UnitDispatch.CreateObjectInit(new Vector2(0f, pos.y), unitParents[0], data1); unit1.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
		mUnitList.Add(unit1);

		//家
		StagingHome homeData = new StagingHome();
		// The home's cues start at 8.5 here, one second later than in the other scripts, and there
		// are six of them, ending at 14.
		homeData.SetHome(home)
			.SetData(8.5f)
				.SetData(9.5f)
				.SetData(10.5f)
				.SetData(11.5f)
				.SetData(12.5f)
				.SetData(14);
		list.Add(homeData);

		//ユニットA
		for(int i=0; i<num; i++)
		{
			StagingChara chara = new StagingChara();
			chara.SetUnit(mUnitList[i])
				.SetData(1f*i, StagingChara.eActionType.Disp, new int[]{ 1, })
				.SetData(1f*i, StagingChara.eActionType.Animation, new int[]{ 1, })
				.SetData(1f*i+UnityEngine.Random.Range(1f, 6f), StagingChara.eActionType.Emotion, new int[]{ 17, })
				;
			// Units 0 to 2 get animations 2, 3 and 1 at half-second steps and are hidden one
			// second later than the default i + 7.5 (8.5, 9.5, 10.5). Units 3 to 5 keep the
			// default hide time.
			if(i == 0)
			{
				chara.SetData(6.5f, StagingChara.eActionType.Animation, new int[]{ 2, })
					.SetData(7f, StagingChara.eActionType.Animation, new int[]{ 3, })
					.SetData(7.5f, StagingChara.eActionType.Animation, new int[]{ 1, })
					.SetData(8.5f, StagingChara.eActionType.Disp, new int[]{ 0, });
			}
			else if(i == 1)
			{
				chara.SetData(7.5f, StagingChara.eActionType.Animation, new int[]{ 2, })
					.SetData(8f, StagingChara.eActionType.Animation, new int[]{ 3, })
					.SetData(8.5f, StagingChara.eActionType.Animation, new int[]{ 1, })
					.SetData(9.5f, StagingChara.eActionType.Disp, new int[]{ 0, });
			}
			else if(i == 2)
			{
				chara.SetData(8.5f, StagingChara.eActionType.Animation, new int[]{ 2, })
					.SetData(9f, StagingChara.eActionType.Animation, new int[]{ 3, })
					.SetData(9.5f, StagingChara.eActionType.Animation, new int[]{ 1, })
					.SetData(10.5f, StagingChara.eActionType.Disp, new int[]{ 0, });
			}
			else
			{
				chara.SetData(1f*i+7.5f, StagingChara.eActionType.Disp, new int[]{ 0, });
			}
			list.Add(chara);	
		}

		// Each extra unit appears with a voice and switches to animations 2 then 6 at times that
		// run in step with units 0, 1 and 2 (6.7/7, 7.7/8, 8.7/9 against 6.5/7, 7.5/8, 8.5/9).
		// None of them gets a hide entry here.
		StagingChara unit7Data = new StagingChara();
		unit7Data.SetUnit(mUnitList[6])
			.SetData(3f, StagingChara.eActionType.Disp, new int[]{ 1, })
			.SetData(3f, StagingChara.eActionType.Voice, new int[]{ 567, })
			.SetData(3f, StagingChara.eActionType.Animation, new int[]{ 1, })
			.SetData(6.7f, StagingChara.eActionType.Animation, new int[]{ 2, })
			.SetData(7f, StagingChara.eActionType.Animation, new int[]{ 6, })
			;
		list.Add(unit7Data);
		StagingChara unit9Data = new StagingChara();
		unit9Data.SetUnit(mUnitList[7])
			.SetData(4.2f, StagingChara.eActionType.Disp, new int[]{ 1, })
			.SetData(4.2f, StagingChara.eActionType.Voice, new int[]{ 518, })
			.SetData(4.2f, StagingChara.eActionType.Animation, new int[]{ 1, })
			.SetData(7.7f, StagingChara.eActionType.Animation, new int[]{ 2, })
			.SetData(8f, StagingChara.eActionType.Animation, new int[]{ 6, })
			;
		list.Add(unit9Data);
		StagingChara unit1Data = new StagingChara();
		unit1Data.SetUnit(mUnitList[8])
			.SetData(4.6f, StagingChara.eActionType.Disp, new int[]{ 1, })
			.SetData(4.6f, StagingChara.eActionType.Voice, new int[]{ 477, })
			.SetData(4.6f, StagingChara.eActionType.Animation, new int[]{ 1, })
			.SetData(8.7f, StagingChara.eActionType.Animation, new int[]{ 2, })
			.SetData(9f, StagingChara.eActionType.Animation, new int[]{ 6, })
			;
		list.Add(unit1Data);

		//終わり
		StagingEnd end = new StagingEnd();
		// Every script closes at 15 seconds.
		end.SetData(15f);
		list.Add(end);

		return list;
	}

}
