using UnityEngine;

/// <summary>
/// The room background the player chose, kept in PlayerPrefs under its name (e.g. "02" for
/// room_bg_02).
/// </summary>
public class RoomBackImageData {
	public const string PREFS_KEY = "ROOM_BACK_IMAGE_NAME";

	/// <summary>
	/// The saved background name; empty when none was chosen.
	/// </summary>
	public static string GetDataName() {
		return PlayerPrefs.GetString(PREFS_KEY, string.Empty);
	}
}
