using UnityEngine;

/// <summary>
/// アトラスごとのスプライト取得。スプライトは Resources の "Sprites/アトラス名/スプライト名" から読む。
/// </summary>
public static class SpriteManager
{
	public enum Atlas
	{
		None,
		Battle,
		BattleBG,
		BattleBase,
		BattleBattle,
		BattleEffect,
		BattleEffect2,
		CharaCircle,
		CharaList,
		CharaMotion,
		Item,
		MapMedal,
		Mission,
		Room,
		RoomBG,
		Team,
	}

	private const string SPRITE_PATH = "Sprites/";

	public static Sprite GetSprite(Atlas atlas, string spriteName)
	{
		return GetSprite(atlas, spriteName, null);
	}

	/// <summary>
	/// The sub path is appended to the atlas name, e.g. (Room, "room_tutorial_01",
	/// "/room_tutorial") loads "Sprites/Room/room_tutorial/room_tutorial_01".
	/// </summary>
	public static Sprite GetSprite(Atlas atlas, string spriteName, string subPath)
	{
		return Resources.Load<Sprite>(SPRITE_PATH + GetAtlasName(atlas, subPath) + "/" + spriteName);
	}

	/// <summary>
	/// Atlas name plus sub path, e.g. (CharaCircle, "_1_1") gives "CharaCircle_1_1". Atlas None
	/// has no name of its own, so (None, "common_icon") gives "common_icon".
	/// </summary>
	public static string GetAtlasName(Atlas atlas, string subPath)
	{
		string name = atlas == Atlas.None ? string.Empty : atlas.ToString();
		return name + subPath;
	}
}
