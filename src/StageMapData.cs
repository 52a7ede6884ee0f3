using System.Collections.Generic;

/// <summary>
/// Map-side stage master data of the normal chapters (the stage names), keyed by chapter and then
/// by stage. Both keys are stored zero-based, one less than the JSON values.
/// </summary>
public class StageMapData : MasterDataBase<StageMapData> {
	public const string FILE_NAME = "StageMap";

	public struct Data {
		public int      id;
		public int      chapter_id;
		public int      stage_id;
		public string   stage_name;
	}

	private Dictionary<int, Dictionary<int, Data>> mList = new Dictionary<int, Dictionary<int, Data>>();

	/**
		 取得 (stageId, chapterId は0オリジン; 無い場合は stage_name null)
	**/
	public static Data GetNormalData(int stageId, int chapterId) {
		return StageData.Find(GetInstance().mList, stageId, chapterId);
	}

	protected override void AddRow(JSONObject j) { Add(mList, j); }

	/// <summary>
	/// Adds a stage map row to list; shared with EventStageMapData.
	/// </summary>
	internal static void Add(Dictionary<int, Dictionary<int, Data>> list, JSONObject j) {
		Data stage = new Data();
		stage.id			= j.GetFieldAsInt("id");
		stage.chapter_id	= j.GetFieldAsInt("chapter_id") - 1;
		stage.stage_id		= j.GetFieldAsInt("stage_id") - 1;
		stage.stage_name	= GetString(j, "stage_name");
		StageData.Put(list, stage.chapter_id, stage.stage_id, stage);
	}

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
