/*
 * Pauses the battle and lets the player resume or give up. Open sets pauseFlag and sets the
 * dialog's sprites, and Close resumes by clearing it. Giving up asks for confirmation, then
 * MoveToMap resets item flags and interrupt data, drops gameMain and posts a result of 2 to the
 * history API. Its callback clears pauseFlag and loads the Map scene.
 */
using System.Collections.Generic;
using UnityEngine.UI;

public class ModalBattlePause : ModalBase
{
	public Image title;

	public Image buttonResume;

	public Image buttonGiveup;

	/// <summary>
	/// Empty until MoveToMap fills it; once filled, Close returns early, so the dialog cannot be
	/// resumed while giving up.
	/// </summary>
	private string use_items = string.Empty;

	public static new void Open()
	{
		// Set before opening so the battle stops even if the dialog is already open; cleared by
		// resuming (Close) or once giving up succeeds.
		GlobalData.Get().pauseFlag = true;
		ModalBattlePause modalBattlePause = ModalBase.OpenOnce<ModalBattlePause>("ModalBattlePause");
		if (modalBattlePause != null)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySystemVoice(SystemVoices.Pattern.BATTLE_PAUSE_BUTTON, true);
			modalBattlePause.title.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "pause_title");
			modalBattlePause.buttonResume.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "continue_bt");
			modalBattlePause.buttonGiveup.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "mapreturn_bt");
		}
	}

	public void TouchBattleFailed()
	{
		GameStrings strings = GameStrings.GetInstance();
		// MoveToMap runs only on yes; no passes a null callback.
		ModalSelectYesNo.Open(strings.GetString("BATTLE_INTERRUPT_TITLE"), strings.GetString("BATTLE_INTERRUPT_MESSAGE"), MoveToMap, null, true, base.gameObject);
	}

	public override void Close()
	{
		if (!use_items.Equals(string.Empty))
		{
			return;
		}
		closeSe = SoundManager.SE.BUTTON_OK;
		base.Close();
		// pauseFlag is cleared only after base.Close has run.
		GlobalData.Get().pauseFlag = false;
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySystemVoice(SystemVoices.Pattern.BATTLE_CONTINUE_BUTTON, true);
	}

	public void MoveToMap()
	{
		// Read before the loop below resets use_item_flag, then sent by SendResult.
		use_items = GlobalData.Get().GetUseBattleItemList();
		List<int> list = new List<int>(GlobalData.Get().use_item_flag.Keys);
		foreach (int item in list)
		{
			GlobalData.Get().use_item_flag[item] = false;
		}
		GlobalData.Get().deleteInterruptData();
		GlobalData.Get().gameMain = null;
		SendResult();
	}

	private void SendResult()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("use_item", use_items);
		dictionary.Add("event_id", GlobalData.Get().eventId.ToString());
		dictionary.Add("chapter_id", (GlobalData.Get().chapterId + 1).ToString());
		dictionary.Add("stage_id", (GlobalData.Get().stageId + 1).ToString());
		// Always 2 here, whereas the lose dialog sends game_result_flag.
		dictionary.Add("result", 2.ToString());
		dictionary.Add("clear_time", ((int)GlobalData.Get().clear_time).ToString());
		string sortieUnit = "[";
		for (int i = 0; i < GlobalData.Get().sortie_unit_id.Count; i++)
		{
			if (GlobalData.Get().sortie_unit_id[i] >= 0)
			{
				sortieUnit += "{\"unit_id\":\"" + (GlobalData.Get().sortie_unit_id[i] + 1) + "\",\"kind\":\"" + (GlobalData.Get().sortie_unit_kind[i] + 1) + "\"},";
			}
		}
		sortieUnit = sortieUnit.Remove(sortieUnit.Length - 1) + "]";
		dictionary.Add("sortie_unit", sortieUnit);
		string api = string.Empty;
		if (GlobalData.Get().eventId > 0)
		{
			api = UrlDefine.Get(UrlDefine.Kind.EVENT_BATTLE_HISTORY);
			dictionary.Add("evt_pt", 0.ToString());
		}
		else
		{
			api = UrlDefine.Get(UrlDefine.Kind.BATTLE_HISTORY);
		}
		// The Map scene loads only when the history request calls back, and pauseFlag stays set
		// until then.
		SingletonMonoBehaviour<APIConnector>.Instance.WWW(api, dictionary, delegate
		{
			GlobalData.Get().pauseFlag = false;
			SingletonMonoBehaviour<SceneTransition>.Instance.LoadLevel("Map");
		});
	}
}
