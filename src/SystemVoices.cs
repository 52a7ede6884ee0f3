/// <summary>
/// ボタン操作などで鳴るシステムボイスの種類。SoundManager.PlaySystemVoice に渡す。
/// </summary>
public class SystemVoices
{
	public enum Pattern
	{
		BATTLE_PAUSE_BUTTON,
		BATTLE_CONTINUE_BUTTON,
	}
}
