
/// <summary>
/// Outcome of the dispatch that just came back. The map sets it (Set) when a dispatch ends; the
/// result scene and its end effect read it (Get). Until set, it is a success.
/// (DispatchResultDataStart, Success, Great, Failure and Worst build the staging for each scene.)
/// </summary>
public class DispatchResultData {

	public enum Result {
		/** 成功 */
		Success,
		/** 大成功 */
		Great,
		/** 失敗 */
		Failure,
		/** 大失敗 */
		Worst,
	}

	public struct Data {
		public Result result;

		public Data(Result result) {
			this.result = result;
		}

		public bool IsSuccess() { return result == Result.Success; }
		public bool IsGreat() { return result == Result.Great; }
		public bool IsFailure() { return result == Result.Failure; }
		public bool IsWorst() { return result == Result.Worst; }
	}

	private static Data sData;

	/// <summary>
	/// The current dispatch outcome.
	/// </summary>
	public static Data Get() {
		return sData;
	}

	/// <summary>
	/// Records the outcome of the dispatch that ended.
	/// </summary>
	public static void Set(Data data) {
		sData = data;
	}
}
