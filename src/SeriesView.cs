/*
 * Shows a background sprite and creates one RoomUnit per UnitData under mUnitParent, keeping them
 * in SeriesUnits for pausing and lookups. Units report taps through SetTouchedActionButton. This
 * view's Update clears the flag, so touchedActionButton reports a tap only until that Update runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 背景の上をユニットが歩き回る表示.
/// </summary>
public class SeriesView : MonoBehaviour
{
	/// <summary>背景</summary>
	public Image mBgImage;
	/// <summary>ユニットの親</summary>
	public Transform mUnitParent;

	private List<SeriesUnit> mSeriesUnits = new List<SeriesUnit>();

	/// <summary>このフレームにユニットのアクションボタンが押されたか.</summary>
	private bool mbTouchedActionButton;

	public List<SeriesUnit> SeriesUnits { get { return mSeriesUnits; } }

	void Update()
	{
		// ボタンの押下はそのフレームだけ有効.
		mbTouchedActionButton = false;
	}

	/// <summary>
	/// 背景とユニットを配置する.
	/// </summary>
	/// <param name="walkSpeed">ユニットの歩く速さ(1秒あたり)</param>
	public void SetView(Sprite bgSprite, int walkSpeed, SeriesData.UnitData[] units)
	{
		mBgImage.sprite = bgSprite;

		for(int i=0; i<units.Length; i++)
		{
			// Each unit object is named by its index: RoomUnit0, RoomUnit1, and so on.
			GameObject go = new GameObject("RoomUnit" + i);
			go.transform.SetParent(mUnitParent);

			RoomUnit unit = go.AddComponent<RoomUnit>();
			unit.Init(this, units[i], walkSpeed);

			// Units are appended, so calling SetView again adds to the units already there.
			mSeriesUnits.Add(unit);
		}
	}

	/// <summary>
	/// ユニットのアクションボタンが押されたか(背景側のタッチを無視するため).
	/// </summary>
	public virtual bool touchedActionButton()
	{
		return mbTouchedActionButton;
	}

	/// <summary>
	/// ユニットのアクションボタンが押された.
	/// </summary>
	public void SetTouchedActionButton()
	{
		mbTouchedActionButton = true;
	}

	/// <summary>
	/// 全ユニットの一時停止.
	/// </summary>
	public void SetPauseUnitAll(bool bPause)
	{
		for(int i=0; i<mSeriesUnits.Count; i++)
		{
			mSeriesUnits[i].SetPause(bPause);
		}
	}
}
