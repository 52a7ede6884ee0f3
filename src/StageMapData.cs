using System.Collections.Generic;

/// <summary>
/// Map-side stage master data of the normal chapters (the stage names), keyed by chapter and then
/// by stage. Both keys are stored zero-based, one less than the JSON values.
/// </summary>
public class StageMapData : IMasterData {
	public const string FILE_NAME = "StageMap";

	public struct Data {
		public int      id;
		public int      chapter_id;
		public int      stage_id;
		public string   stage_name;
	}

	private static StageMapData sInstance;
	private Dictionary<int, Dictionary<int, Data>> mList;

	public StageMapData() {}

	public static StageMapData GetInstance() {
		if(null == sInstance) {
			sInstance = new StageMapData();
			sInstance.mList = new Dictionary<int, Dictionary<int, Data>>();
		}
		return sInstance;
	}

	/**
		 取得 (stageId, chapterId は0オリジン)
	**/
	public static Data GetNormalData(int stageId, int chapterId) {
		return Find(GetInstance().mList, stageId, chapterId);
	}

	/// <summary>
	/// A missing chapter or stage gives a default Data (stage_name null).
	/// </summary>
	internal static Data Find(Dictionary<int, Dictionary<int, Data>> list, int stageId, int chapterId) {
		if(list.ContainsKey(chapterId) == false) { return new Data(); }
		if(list[chapterId].ContainsKey(stageId) == false) { return new Data(); }
		return list[chapterId][stageId];
	}

	public void LoadFromJSON(string iJsonString) {
		Parse(GetInstance().mList, iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, FILE_NAME);
	}

	public void LoadLocalData() {
		Parse(GetInstance().mList, AssetManager.LoadLocalMasterData(FILE_NAME));
	}

	/// <summary>
	/// Fills list from a JSON array of stage map rows; shared with EventStageMapData.
	/// </summary>
	internal static void Parse(Dictionary<int, Dictionary<int, Data>> list, string iJsonString) {
		list.Clear();
		JSONObject jsonObject = new JSONObject(iJsonString);
		int datacount = jsonObject.Count();
		for (int i = 0; i < datacount; i++) {
			Data stage = ParseJsonToData(jsonObject[i]);
			if (!list.ContainsKey(stage.chapter_id)) {
				list.Add(stage.chapter_id, new Dictionary<int, Data>());
			}
			list[stage.chapter_id][stage.stage_id] = stage;
		}
	}

	private static Data ParseJsonToData(JSONObject j) {
		Data stage = new Data();
		stage.id			= j.GetFieldAsInt("id");
		stage.chapter_id	= j.GetFieldAsInt("chapter_id") - 1;
		stage.stage_id		= j.GetFieldAsInt("stage_id") - 1;
		stage.stage_name	= j.GetField("stage_name").ToString().Replace("\"", string.Empty);
		return stage;
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}
