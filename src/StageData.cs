using System.Collections.Generic;

/// <summary>
/// Stage master data of the normal chapters, keyed by chapter and then by stage. Both keys are
/// stored zero-based, one less than the JSON values (JSON chapter_id 1, stage_id 2 is Get(1, 0)).
/// </summary>
public class StageData : MasterDataBase<StageData> {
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

	private Dictionary<int, Dictionary<int, Data>> mList = new Dictionary<int, Dictionary<int, Data>>();

	/**
		 取得 (stageId, chapterId は0オリジン)
	**/
	public static Data Get(int stageId, int chapterId) {
		return Find(GetInstance().mList, stageId, chapterId);
	}

	/// <summary>
	/// Lookup shared by the stage tables: a missing chapter or stage gives a default D.
	/// </summary>
	internal static D Find<D>(Dictionary<int, Dictionary<int, D>> list, int stageId, int chapterId) where D : struct {
		Dictionary<int, D> chapter;
		D data = new D();
		if (list.TryGetValue(chapterId, out chapter)) { chapter.TryGetValue(stageId, out data); }
		return data;
	}

	/// <summary>
	/// Stores data under chapterId and stageId; shared by the stage tables.
	/// </summary>
	internal static void Put<D>(Dictionary<int, Dictionary<int, D>> list, int chapterId, int stageId, D data) {
		if (!list.ContainsKey(chapterId)) {
			list.Add(chapterId, new Dictionary<int, D>());
		}
		list[chapterId][stageId] = data;
	}

	protected override void AddRow(JSONObject j) { Add(mList, j); }

	/// <summary>
	/// Adds a stage row to list; shared with EventStageData.
	/// </summary>
	internal static void Add(Dictionary<int, Dictionary<int, Data>> list, JSONObject j) {
		Data stage = new Data();
		stage.id			= j.GetFieldAsInt("id");
		stage.chapter_id	= j.GetFieldAsInt("chapter_id") - 1;
		stage.stage_id		= j.GetFieldAsInt("stage_id") - 1;
		stage.bgm_id		= j.GetFieldAsInt("bgm_id");
		stage.clear_money	= j.GetFieldAsInt("clear_money");
		Put(list, stage.chapter_id, stage.stage_id, stage);
	}

	public override string GetName() { return FILE_NAME; }

	/**
	 * mList をクリアします
	 * */
	public override void Delete() { mList.Clear(); }
}
