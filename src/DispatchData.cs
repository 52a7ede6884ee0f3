using System.Collections.Generic;

/// <summary>
/// Dispatch master data, keyed by dispatch id (GlobalData.dispatchResultId names the dispatch that
/// just came back).
/// </summary>
public class DispatchData : MasterDataBase<DispatchData> {
	public const string FILE_NAME = "Dispatch";

	/// <summary>
	/// One reward of a dispatch: item_type is the server's item type (see ItemData).
	/// </summary>
	public struct Reward {
		public int      item_type;
		public int      amount;
	}

	public class Data {
		public int      id;
		public string   name;
		/// <summary>Difficulty, 1 (easy) upward.</summary>
		public int      difficulty;
		public List<Reward> rewards;
	}

	private Dictionary<int, Data> mList = new Dictionary<int, Data>();

	/**
		 取得。An id missing from the master data gives an empty Data (no name, no rewards), as
		 UnitData does for a missing unit: the result scene shows whatever it gets.
	**/
	public static Data GetData(int dispatchId) {
		Data data;
		if (!GetInstance().mList.TryGetValue(dispatchId, out data)) {
			data = new Data { id = dispatchId, name = string.Empty, rewards = new List<Reward>() };
		}
		return data;
	}

	protected override void AddRow(JSONObject j) {
		Data dispatch = new Data();
		dispatch.id			= j.GetFieldAsInt("id");
		dispatch.name		= GetString(j, "name");
		dispatch.difficulty	= j.GetFieldAsInt("difficulty");
		dispatch.rewards	= new List<Reward>();
		JSONObject rewards = j.GetField("rewards");
		for (int k = 0; k < rewards.Count(); k++) {
			Reward reward = new Reward();
			reward.item_type	= rewards[k].GetFieldAsInt("item_type");
			reward.amount		= rewards[k].GetFieldAsInt("amount");
			dispatch.rewards.Add(reward);
		}
		mList[dispatch.id] = dispatch;
	}

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
