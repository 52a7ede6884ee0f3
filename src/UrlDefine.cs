using System;

/// <summary>
/// サーバーのURL定義。URL は設定 GAME_SERVER_URL(末尾の "/" は除く)に、種類ごとのパス
/// ("/" + 種類名の小文字、例: "/battle_history")を足したもの。
/// </summary>
public static class UrlDefine
{
	public enum Kind
	{
		/** ダイヤ消費(コンティニュー) */
		LOST_STORE_COIN,
		/** 戦闘結果 */
		BATTLE_HISTORY,
		/** イベント戦闘結果 */
		EVENT_BATTLE_HISTORY,
		/** SNSシェア記録 */
		SNS_CHECK,
		/** シェア用リンク(通信はしない) */
		SHERE_URL,
		/** 動画広告のコイン */
		USER_BATTLE_PLUS_COIN,
		/** ルーム: レアおでんを与える */
		USER_ROOM_GIFT_ODEN,
		/** ルーム: おこづかい */
		USER_ROOM_POCKET_MONEY,
		/** マップ動画広告: 視聴状況 */
		MOVIE_REWARD_DATA,
		/** マップ動画広告: 報酬 */
		MOVIE_REWARD,
		/** ルーム動画広告: 視聴状況 */
		ROOM_MOVIE_REWARD_DATA,
		/** ルーム動画広告: 報酬 */
		ROOM_MOVIE_REWARD,
	}

	/// <summary>
	/// The setting is read on each call, so a server started after the game is still found.
	/// </summary>
	public static string Get(Kind kind)
	{
		string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? string.Empty;
		return server.TrimEnd('/') + "/" + kind.ToString().ToLowerInvariant();
	}
}
