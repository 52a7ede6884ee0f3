using System.Collections.Generic;

/// <summary>
/// Stage master data of the event chapters. Rows have the same form as StageData's and are keyed
/// the same way (chapter and stage, zero-based).
/// </summary>
public class EventStageData : MasterDataBase<EventStageData> {
	public const string FILE_NAME = "EventStage";

	private Dictionary<int, Dictionary<int, StageData.Data>> mList = new Dictionary<int, Dictionary<int, StageData.Data>>();

	/**
		 取得 (stageId, chapterId は0オリジン)
	**/
	public static StageData.Data Get(int stageId, int chapterId) {
		return StageData.Find(GetInstance().mList, stageId, chapterId);
	}

	protected override void AddRow(JSONObject j) { StageData.Add(mList, j); }

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mList.Clear(); }
}
