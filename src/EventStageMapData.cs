using System.Collections.Generic;

/// <summary>
/// Map-side stage master data of the event chapters. Rows have the same form as StageMapData's
/// and are keyed the same way (chapter and stage, zero-based).
/// </summary>
public class EventStageMapData : MasterDataBase<EventStageMapData> {
	public const string FILE_NAME = "EventStageMap";

	private Dictionary<int, Dictionary<int, StageMapData.Data>> mList = new Dictionary<int, Dictionary<int, StageMapData.Data>>();

	/**
		 取得 (stageId, chapterId は0オリジン)
	**/
	public static StageMapData.Data Get(int stageId, int chapterId) {
		return StageData.Find(GetInstance().mList, stageId, chapterId);
	}

	protected override void AddRow(JSONObject j) { StageMapData.Add(mList, j); }

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
