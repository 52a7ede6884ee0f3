using System.Collections.Generic;

/// <summary>
/// Stage master data of the normal chapters, keyed by chapter and then by stage. Both keys are
/// stored zero-based, one less than the JSON values (JSON chapter_id 1, stage_id 2 is Get(1, 0)).
/// </summary>
public class StageData : IMasterData {
	public const string FILE_NAME = "Stage";

	public struct Data {
		public int      id;
		public int      chapter_id;
		public int      stage_id;
		/// <summary>BGM played in the battle.</summary>
		public int      bgm_id;
		/// <summary>Clear reward; on event stages these are the event points.</summary>
		public int      clear_money;
	}

	private static StageData sInstance;
	private Dictionary<int, Dictionary<int, Data>> mList;

	public StageData() {}

	/**
		 生成
	**/
	public static StageData GetInstance() {
		if(null == sInstance) {
			sInstance = new StageData();
			sInstance.mList = new Dictionary<int, Dictionary<int, Data>>();
		}
		return sInstance;
	}

	/**
		 取得 (stageId, chapterId は0オリジン)
	**/
	public static Data Get(int stageId, int chapterId) {
		return Find(GetInstance().mList, stageId, chapterId);
	}

	/// <summary>
	/// A missing chapter or stage gives a default Data (all 0).
	/// </summary>
	internal static Data Find(Dictionary<int, Dictionary<int, Data>> list, int stageId, int chapterId) {
		if(list.ContainsKey(chapterId) == false) { return new Data(); }
		if(list[chapterId].ContainsKey(stageId) == false) { return new Data(); }
		return list[chapterId][stageId];
	}

	/// <summary>
	/// Replaces the table with the rows of iJsonString (a JSON array) and saves the text locally.
	/// </summary>
	public void LoadFromJSON(string iJsonString) {
		Parse(GetInstance().mList, iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, FILE_NAME);
	}

	public void LoadLocalData() {
		Parse(GetInstance().mList, AssetManager.LoadLocalMasterData(FILE_NAME));
	}

	/// <summary>
	/// Fills list from a JSON array of stage rows; shared with EventStageData.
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
		stage.bgm_id		= j.GetFieldAsInt("bgm_id");
		stage.clear_money	= j.GetFieldAsInt("clear_money");
		return stage;
	}

	public string GetName() { return FILE_NAME; }

	/**
	 * mList をクリアします
	 * */
	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}
