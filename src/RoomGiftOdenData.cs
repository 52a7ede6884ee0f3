using System.Collections.Generic;

/// <summary>
/// Pocket-money levels of the room, keyed by level. At level L each gift costs cost_oden of
/// level L, and the total of oden given (GlobalData.pocket_money_exp) reaches level L once it is
/// at least cost_oden of level L. A level with no row is never reached.
/// </summary>
public class RoomGiftOdenData : MasterDataBase<RoomGiftOdenData> {
	public const string FILE_NAME = "RoomGiftOden";

	public struct Data {
		public int      id;
		public int      level;
		/// <summary>
		/// Oden given by one gift at this level, and the total given needed to reach it.
		/// </summary>
		public int      cost_oden;

		/// <summary>
		/// Oden still to give (total exp so far) before this level is reached; 0 once reached.
		/// </summary>
		public int GetOverNeedOden(int exp) {
			if (cost_oden <= exp) { return 0; }
			return cost_oden - exp;
		}

		/// <summary>
		/// True once exp (total given) reaches this level; never for a level with no row.
		/// </summary>
		public bool IsOverNeedOden(int exp) {
			return cost_oden > 0 && exp >= cost_oden;
		}
	}

	private Dictionary<int, Data> mList = new Dictionary<int, Data>();

	/**
		 取得 (無いレベルは cost_oden 0: 到達しない)
	**/
	public static Data GetDataByLevel(int lv) {
		Data data;
		if (!GetInstance().mList.TryGetValue(lv, out data)) { data.level = lv; }
		return data;
	}

	protected override void AddRow(JSONObject j) {
		Data gift = new Data();
		gift.id			= j.GetFieldAsInt("id");
		gift.level		= j.GetFieldAsInt("level");
		gift.cost_oden	= j.GetFieldAsInt("cost_oden");
		mList[gift.level] = gift;
	}

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
