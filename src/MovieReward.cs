/*
 * Both calls reach the server, update the video reward state in GlobalData and only then hand the
 * raw response to onDone, so callers already see the new counts. Only the reward call changes and
 * saves the diamonds.
 */
using System;

/// <summary>
/// マップの動画広告報酬(ダイヤ)のサーバー通信。
/// </summary>
public static class MovieReward
{
	/// <summary>
	/// 今日の視聴回数と1日の上限を取得し、GlobalData の movie_reward_user_count / movie_reward_day_limit
	/// に入れてから onDone を呼ぶ。
	/// </summary>
	public static void GetMovieRewardData(Action<string> onDone)
	{
		APIConnector.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.MOVIE_REWARD_DATA), null, (string json) => {
			JSONObject jsonObj = new JSONObject(json);

			GlobalData gd = GlobalData.Get();
			gd.movie_reward_user_count = jsonObj.GetFieldAsInt("user_count");
			gd.movie_reward_day_limit = jsonObj.GetFieldAsInt("day_limit");

			onDone(json);
		});
	}

	/// <summary>
	/// 1回分の視聴の報酬を受け取る。答えに amount があればダイヤに加えて視聴回数を1つ進める。無ければ
	/// 今日の上限に達している。そのあと onDone を呼ぶ(報酬の表示は呼び出し側)。
	/// </summary>
	public static void GetMovieReward(Action<string> onDone)
	{
		APIConnector.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.MOVIE_REWARD), null, (string json) => {
			JSONObject jsonObj = new JSONObject(json);

			GlobalData gd = GlobalData.Get();
			if (jsonObj.HasField("amount")) {
				gd.store_coin += jsonObj.GetFieldAsInt("amount");
				gd.movie_reward_user_count++;
				gd.GameDataSave();
			} else {
				// No amount means the day's limit is reached, so the count is pinned to the limit;
				// this path saves nothing.
				gd.movie_reward_user_count = gd.movie_reward_day_limit;
			}

			onDone(json);
		});
	}
}
