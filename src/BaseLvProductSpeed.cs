using System.Collections.Generic;

/// <summary>
/// Unit production speed per base level, keyed by level. product_speed is a percentage applied
/// to a unit's reproduct_speed (100 = unchanged, lower refills faster).
/// </summary>
public class BaseLvProductSpeed : MasterDataBase<BaseLvProductSpeed> {
	public const string FILE_NAME = "BaseLvProductSpeed";

	public struct Data {
		public int      id;
		public int      level;
		public int      product_speed;
	}

	private Dictionary<int, Data> mList = new Dictionary<int, Data>();

	/**
		 取得 (無いレベルは初期値)
	**/
	public static Data Get(int level) {
		Data data;
		GetInstance().mList.TryGetValue(level, out data);
		return data;
	}

	protected override void AddRow(JSONObject j) {
		Data speed = new Data();
		speed.id			= j.GetFieldAsInt("id");
		speed.level			= j.GetFieldAsInt("level");
		speed.product_speed	= j.GetFieldAsInt("product_speed");
		mList[speed.level] = speed;
	}

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
