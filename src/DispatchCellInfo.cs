using System.Collections.Generic;

/// <summary>
/// What one dispatch cell shows: the dispatch's name, difficulty and rewards
/// (read by ModalDispatchResult).
/// </summary>
public class DispatchCellInfo {
	/// <summary>Position of the cell in its list.</summary>
	public int index;
	public int id;
	public string name;
	public int difficulty;
	public List<DispatchData.Reward> rewards = new List<DispatchData.Reward>();

	public DispatchCellInfo() {}

	/// <summary>
	/// Copies the dispatch's info into this cell.
	/// </summary>
	public void SetData(int index, DispatchData.Data data) {
		this.index = index;
		id = data.id;
		name = data.name;
		difficulty = data.difficulty;
		rewards = new List<DispatchData.Reward>(data.rewards);
	}
}
