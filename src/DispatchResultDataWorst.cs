using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ディスパッチ結果（大失敗）データ
/// </summary>
public class DispatchResultDataWorst
{
	private List<UnitDispatch> mUnitList = new List<UnitDispatch>();


	/// <summary>
	/// 大失敗パターンリスト取得
	/// </summary>
	public List<StagingBase> GetList(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		// The worst result has a single scene, so there is no weighted pick.
		return GetList1(home, unitParents, sun);
	}

	//優位郡
	private List<StagingBase> GetList1(HomeDispatch home, Transform[] unitParents, SunDispatch sun)
	{
		List<StagingBase> list = new List<StagingBase>();
		home.Init(DispatchResultSceneManager.HOME_SCALE);
		RectTransform homeTrans = home.transform as RectTransform;
		sun.Init(new Vector2(388f, 452f));

		//ユニット生成
		Vector2 pos = homeTrans.anchoredPosition;
		pos.x = 1150f;
		// A single unit is created, so mUnitList[0] below is that unit.
		UnitData dataEnemy = GlobalData.Get().GetUnitData(235, 1);
		dataEnemy.walk_speed.Set(DispatchResultSceneManager.CHARA_SPEED);
		dataEnemy.weight.Set(DispatchResultSceneManager.CHARA_KNOCKBACK);
		UnitDispatch enemy = UnitDispatch.CreateObjectInit(pos, unitParents[UnityEngine.Random.Range(0,unitParents.Length)], dataEnemy);
		enemy.SetScaleRate(DispatchResultSceneManager.CHARA_SCALE);
		mUnitList.Add(enemy);

		//家
		StagingHome homeData = new StagingHome();
		homeData.SetHome(home)
			.SetData(9.5f);
		list.Add(homeData);

		//敵
		StagingChara charaEnemy = new StagingChara();
		// Shown at 2 seconds and hidden at 9.5, the same time as the home cue.
		charaEnemy.SetUnit(mUnitList[0])
			.SetData(2, StagingChara.eActionType.Disp, new int[]{ 1, })
			.SetData(2, StagingChara.eActionType.Animation, new int[]{ 1, })
			.SetData(9.5f, StagingChara.eActionType.Disp, new int[]{ 0, })
			;
		list.Add(charaEnemy);

		//終わり
		StagingEnd end = new StagingEnd();
		// The worst result scene ends at 12 seconds, earlier than the success scenes.
		end.SetData(12);
		list.Add(end);

		return list;
	}
}
