/*
 * Fetches and claims the room's video-ad rewards from the server. Each reply updates the counts in
 * GlobalData.room_movie_data, and a reward also adds oden, before onDone gets the raw reply text.
 */
using System;

/// <summary>
/// ルームの動画広告報酬(レアおでん)のサーバー通信。
/// </summary>
public static class RoomMovieReward
{
	/// <summary>
	/// 今日の視聴回数と1日の上限を取得し、GlobalData.room_movie_data に入れてから onDone を呼ぶ。
	/// </summary>
	public static void GetRoomMovieRewardData(Action<string> onDone)
	{
		APIConnector.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.ROOM_MOVIE_REWARD_DATA), null, (string json) => {
			JSONObject jsonObj = new JSONObject(json);

			GlobalData gd = GlobalData.Get();
			gd.room_movie_data.user_count = jsonObj.GetFieldAsInt("user_count");
			gd.room_movie_data.day_limit = jsonObj.GetFieldAsInt("day_limit");

			onDone(json);
		});
	}

	/// <summary>
	/// 1回分の視聴の報酬を受け取る。答え(配列)の先頭に amount があればレアおでんに加えて視聴回数を
	/// 1つ進める。無ければ今日の上限に達している。そのあと onDone を呼ぶ(報酬の表示は呼び出し側)。
	/// </summary>
	public static void GetRoomMovieReward(Action<string> onDone)
	{
		APIConnector.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.ROOM_MOVIE_REWARD), null, (string json) => {
			// Indexing with [0] takes only the first element, while onDone still gets the whole
			// reply.
			JSONObject reward = new JSONObject(json)[0];

			GlobalData gd = GlobalData.Get();
			if (reward.HasField("amount")) {
				gd.addOden(reward.GetFieldAsInt("amount"));
				gd.room_movie_data.user_count++;
			} else {
				// Setting the count to the limit makes user_count equal day_limit, which marks
				// today's views as used up.
				gd.room_movie_data.user_count = gd.room_movie_data.day_limit;
			}

			onDone(json);
		});
	}
}
