using System.Collections.Generic;

/// <summary>
/// What a unit group says when given oden in the room. Each word is unlocked from its level on; a
/// gift picks one of the group's words of the highest unlocked level.
/// </summary>
public class RoomLvUpWordData : IMasterData {
	public const string FILE_NAME = "RoomLvUpWord";

	public struct Data {
		public int      id;
		public int      level;
		public int      group_id;
		public string   word;
	}

	private static RoomLvUpWordData sInstance;
	private List<Data> mList;

	public RoomLvUpWordData() {}

	public static RoomLvUpWordData GetInstance() {
		if(null == sInstance) {
			sInstance = new RoomLvUpWordData();
			sInstance.mList = new List<Data>();
		}
		return sInstance;
	}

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
			Data word = new Data();
			word.id			= j.GetFieldAsInt("id");
			word.level		= j.GetFieldAsInt("level");
			word.group_id	= j.GetFieldAsInt("group_id");
			word.word		= j.GetField("word").ToString().Replace("\"", string.Empty);
			list.Add(word);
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
