using UnityEngine;


/// <summary>
/// 端末に保存するミッション進捗。ミッションIDごとの達成回数を PlayerPrefs に持つ。
/// </summary>
public class MissionUserLocalData {
	private const string KEY_PREFIX = "MissionCount_";

	/// <summary>
	/// Adds one to the mission's count and saves it at once, e.g. key "MissionCount_103002".
	/// </summary>
	public void AddCount(int missionId) {
		string key = KEY_PREFIX + missionId;
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + 1);
		PlayerPrefs.Save();
	}
}
