using System.Collections.Generic;

/// <summary>
/// Stories told when the room's pocket-money level rises: the lines of one level, in id order,
/// each spoken by a unit group.
/// </summary>
public class RoomLvUpStoryData : IMasterData {
	public const string FILE_NAME = "RoomLvUpStory";

	public struct Data {
		public int      id;
		public int      level;
		public int      group_id;
		public string   word;
	}

	private static RoomLvUpStoryData sInstance;
	private List<Data> mList;

	public RoomLvUpStoryData() {}

	public static RoomLvUpStoryData GetInstance() {
		if(null == sInstance) {
			sInstance = new RoomLvUpStoryData();
			sInstance.mList = new List<Data>();
		}
		return sInstance;
	}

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

	public void LoadFromJSON(string iJsonString) {
		Parse(iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, FILE_NAME);
	}

	public void LoadLocalData() {
		Parse(AssetManager.LoadLocalMasterData(FILE_NAME));
	}

	private static void Parse(string iJsonString) {
		List<Data> list = GetInstance().mList;
		list.Clear();
		JSONObject jsonObject = new JSONObject(iJsonString);
		int datacount = jsonObject.Count();
		for (int i = 0; i < datacount; i++) {
			JSONObject j = jsonObject[i];
			Data story = new Data();
			story.id		= j.GetFieldAsInt("id");
			story.level		= j.GetFieldAsInt("level");
			story.group_id	= j.GetFieldAsInt("group_id");
			story.word		= j.GetField("word").ToString().Replace("\"", string.Empty);
			list.Add(story);
		}
		list.Sort((a, b) => a.id.CompareTo(b.id));
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}
