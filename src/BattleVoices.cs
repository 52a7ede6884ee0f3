/// <summary>
/// 戦闘中にユニットが喋るボイスの種類。SoundManager.PlayBattleVoice に渡す。
/// </summary>
public class BattleVoices
{
	public enum Pattern
	{
		KNOCK_BACK,
		DEAD,
	}
}
