using System.Collections.Generic;

/// <summary>
/// Stage master data of the event chapters. Rows have the same form as StageData's and are keyed
/// the same way (chapter and stage, zero-based).
/// </summary>
public class EventStageData : IMasterData {
	public const string FILE_NAME = "EventStage";

	private static EventStageData sInstance;
	private Dictionary<int, Dictionary<int, StageData.Data>> mList;

	public EventStageData() {}

	public static EventStageData GetInstance() {
		if(null == sInstance) {
			sInstance = new EventStageData();
			sInstance.mList = new Dictionary<int, Dictionary<int, StageData.Data>>();
		}
		return sInstance;
	}

	/**
		 取得 (stageId, chapterId は0オリジン)
	**/
	public static StageData.Data Get(int stageId, int chapterId) {
		return StageData.Find(GetInstance().mList, stageId, chapterId);
	}

	public void LoadFromJSON(string iJsonString) {
		StageData.Parse(GetInstance().mList, iJsonString);

		byte[] data = System.Text.Encoding.UTF8.GetBytes(iJsonString);
		AssetManager.SaveLocalMasterData(data, FILE_NAME);
	}

	public void LoadLocalData() {
		StageData.Parse(GetInstance().mList, AssetManager.LoadLocalMasterData(FILE_NAME));
	}

	public string GetName() { return FILE_NAME; }

	public void Delete() {
		if (mList != null) {
			mList.Clear();
		}
	}
}
