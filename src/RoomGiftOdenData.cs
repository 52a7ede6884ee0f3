using System.Collections.Generic;

/// <summary>
/// Pocket-money levels of the room, keyed by level. At level L each gift costs cost_oden of
/// level L, and the total of oden given (GlobalData.pocket_money_exp) reaches level L once it is
/// at least cost_oden of level L. A level with no row is never reached.
/// </summary>
public class RoomGiftOdenData : IMasterData {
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

	private static RoomGiftOdenData sInstance;
	private Dictionary<int, Data> mList;

	public RoomGiftOdenData() {}

	public static RoomGiftOdenData GetInstance() {
		if(null == sInstance) {
			sInstance = new RoomGiftOdenData();
			sInstance.mList = new Dictionary<int, Data>();
		}
		return sInstance;
	}

	/**
		 取得 (無いレベルは cost_oden 0: 到達しない)
	**/
	public static Data GetDataByLevel(int lv) {
		if(GetInstance().mList.ContainsKey(lv) == false) {
			Data none = new Data();
			none.level = lv;
			return none;
		}
		return sInstance.mList[lv];
	}

	public void LoadFromJSON(string iJsonString) {
		Parse(iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, FILE_NAME);
	}

	public void LoadLocalData() {
		Parse(AssetManager.LoadLocalMasterData(FILE_NAME));
	}

	private static void Parse(string iJsonString) {
		Dictionary<int, Data> list = GetInstance().mList;
		list.Clear();
		JSONObject jsonObject = new JSONObject(iJsonString);
		int datacount = jsonObject.Count();
		for (int i = 0; i < datacount; i++) {
			JSONObject j = jsonObject[i];
			Data gift = new Data();
			gift.id			= j.GetFieldAsInt("id");
			gift.level		= j.GetFieldAsInt("level");
			gift.cost_oden	= j.GetFieldAsInt("cost_oden");
			list[gift.level] = gift;
		}
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}
