using System.Collections.Generic;

/// <summary>
/// Stories told when the room's pocket-money level rises: the lines of one level, in id order,
/// each spoken by a unit group.
/// </summary>
public class RoomLvUpStoryData : MasterDataBase<RoomLvUpStoryData> {
	public const string FILE_NAME = "RoomLvUpStory";

	public struct Data {
		public int      id;
		public int      level;
		public int      group_id;
		public string   word;
	}

	private List<Data> mList = new List<Data>();

	/// <summary>
	/// True when level lv has a story.
	/// </summary>
	public static bool HasData(int lv) {
		return GetInstance().mList.Exists(d => d.level == lv);
	}

	/// <summary>
	/// Every line of level lv's story in id order; empty when it has none.
	/// </summary>
	public static List<Data> GetDataAll(int lv) {
		return GetInstance().mList.FindAll(d => d.level == lv);
	}

	protected override void AddRow(JSONObject j) {
		Data story = new Data();
		story.id		= j.GetFieldAsInt("id");
		story.level		= j.GetFieldAsInt("level");
		story.group_id	= j.GetFieldAsInt("group_id");
		story.word		= GetString(j, "word");
		mList.Add(story);
	}

	protected override void OnLoaded() { mList.Sort((a, b) => a.id.CompareTo(b.id)); }

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
