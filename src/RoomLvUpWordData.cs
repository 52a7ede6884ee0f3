using System.Collections.Generic;

/// <summary>
/// What a unit group says when given oden in the room. Each word is unlocked from its level on; a
/// gift picks one of the group's words of the highest unlocked level.
/// </summary>
public class RoomLvUpWordData : MasterDataBase<RoomLvUpWordData> {
	public const string FILE_NAME = "RoomLvUpWord";

	public struct Data {
		public int      id;
		public int      level;
		public int      group_id;
		public string   word;
	}

	private List<Data> mList = new List<Data>();

	/// <summary>
	/// A word of groupId for level lv: chosen at random among the group's words of the highest
	/// level not above lv. When the group has none, a Data with that group_id, id 0 and an empty
	/// word.
	/// </summary>
	public static Data GetData(int lv, int groupId) {
		List<Data> candidates = new List<Data>();
		int bestLevel = int.MinValue;
		foreach (Data data in GetInstance().mList) {
			if (data.group_id != groupId || data.level > lv || data.level < bestLevel) {
				continue;
			}
			if (data.level > bestLevel) {
				bestLevel = data.level;
				candidates.Clear();
			}
			candidates.Add(data);
		}

		if (candidates.Count == 0) {
			Data none = new Data();
			none.group_id = groupId;
			none.word = string.Empty;
			return none;
		}
		return candidates[UnityEngine.Random.Range(0, candidates.Count)];
	}

	protected override void AddRow(JSONObject j) {
		Data word = new Data();
		word.id			= j.GetFieldAsInt("id");
		word.level		= j.GetFieldAsInt("level");
		word.group_id	= j.GetFieldAsInt("group_id");
		word.word		= GetString(j, "word");
		mList.Add(word);
	}

	protected override void OnLoaded() { mList.Sort((a, b) => a.id.CompareTo(b.id)); }

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
