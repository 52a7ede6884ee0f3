// Stand-in for the Adfurikun video-ad plug-in (AdfurikunMovieRewardUtility): only its status enum
// is named by the game, in two spellings with equal values.
public class AdfurikunMovieRewardUtility
{
	public enum ADF_MovieStatus
	{
		PrepareSuccess = 0,
		StartPlaying = 1,
		FinishedPlaying = 2,
		FailedPlaying = 3,
		NotPrepared = 4,

		PREPARE_SUCCESS = PrepareSuccess,
		START_PLAYING = StartPlaying,
		FINISHED_PLAYING = FinishedPlaying,
		FAILED_PLAYING = FailedPlaying,
		NOT_PREPARED = NotPrepared,
	}
}
