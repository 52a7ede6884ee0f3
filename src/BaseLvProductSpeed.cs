using System.Collections.Generic;

/// <summary>
/// Unit production speed per base level, keyed by level. product_speed is a percentage applied
/// to a unit's reproduct_speed (100 = unchanged, lower refills faster).
/// </summary>
public class BaseLvProductSpeed : IMasterData {
	public const string FILE_NAME = "BaseLvProductSpeed";

	public struct Data {
		public int      id;
		public int      level;
		public int      product_speed;
	}

	private static BaseLvProductSpeed sInstance;
	private Dictionary<int, Data> mList;

	public BaseLvProductSpeed() {}

	public static BaseLvProductSpeed GetInstance() {
		if(null == sInstance) {
			sInstance = new BaseLvProductSpeed();
			sInstance.mList = new Dictionary<int, Data>();
		}
		return sInstance;
	}

	/**
		 取得 (無いレベルは初期値)
	**/
	public static Data Get(int level) {
		if(GetInstance().mList.ContainsKey(level) == false) { return new Data(); }
		return sInstance.mList[level];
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
			Data speed = new Data();
			speed.id			= j.GetFieldAsInt("id");
			speed.level			= j.GetFieldAsInt("level");
			speed.product_speed	= j.GetFieldAsInt("product_speed");
			list[speed.level] = speed;
		}
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}
