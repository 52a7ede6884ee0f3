using UnityEngine;

/// <summary>
/// シリーズ表示用データ.
/// </summary>
public class SeriesData
{
	/// <summary>
	/// 表示するユニット1体分.
	/// </summary>
	public class UnitData
	{
		/// <summary>ユニットID(0オリジン)</summary>
		public int unit_id;
		/// <summary>種別(0オリジン)</summary>
		public int kind;
		/// <summary>初期位置</summary>
		public Vector2 pos;
	}
}
