/// <summary>
/// ルーム動画広告の視聴状況。今日の視聴回数と1日の上限。
/// </summary>
public class RoomMovieData {
	public int user_count;
	public int day_limit;
}
