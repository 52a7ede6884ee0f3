using System.Collections.Generic;

/// <summary>
/// The unit move types that float above the ground (one row per floating move_type).
/// </summary>
public class FloatingData : MasterDataBase<FloatingData> {
	public const string FILE_NAME = "Floating";

	private HashSet<int> mMoveTypes = new HashSet<int>();

	/// <summary>
	/// True when units of moveType float.
	/// </summary>
	public bool GetData(int moveType) {
		return mMoveTypes.Contains(moveType);
	}

	protected override void AddRow(JSONObject j) { mMoveTypes.Add(j.GetFieldAsInt("move_type")); }

	public override string GetName() { return FILE_NAME; }

	public override void Delete() { mMoveTypes.Clear(); }
}
