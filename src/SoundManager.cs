using System.Collections;
using UnityEngine;

/// <summary>
/// SE・BGM・ボイスの再生。クリップは Resources/Sounds から読み、この GameObject に付けた
/// 3つの AudioSource(SE用、BGM用、ボイス用)で鳴らす。
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
	public enum SE
	{
		BUTTON_OK,
		BUTTON_CANCEL,
		CAMERA,
		BATTLE_WIN,
		BATTLE_LOSE,
		BATTLE_BOM_CUTIN,
		BATTLE_BOM_EFFECT,
	}

	/// <summary>
	/// キャラクターが場面ごとに喋るボイス。
	/// </summary>
	public enum VOICE
	{
		SORTIE,
		WIN,
		LOSE,
	}

	private const string SE_PATH = "Sounds/SE/";
	private const string BGM_PATH = "Sounds/BGM/";
	private const string VOICE_PATH = "Sounds/Voice/";

	private AudioSource seSource;

	private AudioSource bgmSource;

	private AudioSource voiceSource;

	private float bgmFadeTime;

	private float bgmFadeTimer;

	protected override void Awake()
	{
		base.Awake();
		seSource = gameObject.AddComponent<AudioSource>();
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		voiceSource = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Raises the BGM volume while a fade-in started by playBgm is running.
	/// </summary>
	private void Update()
	{
		if (bgmFadeTimer < bgmFadeTime)
		{
			bgmFadeTimer += Time.deltaTime;
			bgmSource.volume = Mathf.Min(bgmFadeTimer / bgmFadeTime, 1f);
		}
	}

	/// <summary>
	/// SEs overlap each other. With a delay the SE starts that many seconds later, e.g. the cannon
	/// blast 2 seconds after its cut-in.
	/// </summary>
	public void playSe(SE se, float delay = 0f)
	{
		if (delay > 0f)
		{
			StartCoroutine(PlaySeDelayed(se, delay));
			return;
		}
		seSource.PlayOneShot(Resources.Load<AudioClip>(SE_PATH + se));
	}

	private IEnumerator PlaySeDelayed(SE se, float delay)
	{
		float time = 0f;
		while (time < delay)
		{
			yield return null;
			time += Time.deltaTime;
		}
		playSe(se);
	}

	/// <summary>
	/// Loops BGM "bgm_NN" (e.g. 2 gives "bgm_02"), replacing the one playing. A positive
	/// fadeTime fades it in from silence over that many seconds.
	/// </summary>
	public void playBgm(int bgmId, float fadeTime = 0f)
	{
		bgmFadeTime = fadeTime;
		bgmFadeTimer = 0f;
		bgmSource.volume = fadeTime > 0f ? 0f : 1f;
		bgmSource.clip = Resources.Load<AudioClip>(BGM_PATH + "bgm_" + bgmId.ToString("D2"));
		bgmSource.Play();
	}

	public void stopBgm()
	{
		bgmFadeTime = 0f;
		bgmSource.Stop();
	}

	/// <summary>
	/// Voice of a character group, e.g. group 3 winning plays "chara_003_win".
	/// </summary>
	public void playCharaVoice(VOICE voice, int groupId)
	{
		PlayVoiceClip("chara_" + groupId.ToString("D3") + "_" + voice.ToString().ToLower(), true);
	}

	/// <summary>
	/// Voice of a unit in battle, named like its sprites, e.g. kind 0 unit 11 knocked back plays
	/// "battle_1012_knock_back".
	/// </summary>
	public void PlayBattleVoice(int kind, int unitId, BattleVoices.Pattern pattern, bool isOverride)
	{
		PlayVoiceClip("battle_" + (kind + 1) + (unitId + 1).ToString("D3") + "_" + pattern.ToString().ToLower(), isOverride);
	}

	public void PlaySystemVoice(SystemVoices.Pattern pattern, bool isOverride)
	{
		PlayVoiceClip("system_" + pattern.ToString().ToLower(), isOverride);
	}

	/// <summary>
	/// Voice by id, e.g. 58 plays "voice_58".
	/// </summary>
	public void PlayVoice(int voiceId)
	{
		PlayVoiceClip("voice_" + voiceId, true);
	}

	/// <summary>
	/// An overriding voice cuts off the voice playing; otherwise it is layered over it.
	/// </summary>
	private void PlayVoiceClip(string clipName, bool isOverride)
	{
		AudioClip clip = Resources.Load<AudioClip>(VOICE_PATH + clipName);
		if (isOverride)
		{
			voiceSource.clip = clip;
			voiceSource.Play();
		}
		else
		{
			voiceSource.PlayOneShot(clip);
		}
	}
}
