/*
 * Shows the defeat dialog in battle and offers to continue by spending store coins or by watching
 * a reward movie ad, or to give up. Open loads the dialog and plays the lose voice of the unit in
 * sortie slot 0, and LoadData counts the defeat and sets up sprites and the coin balance, which
 * Update keeps current. Both continue paths share tapContinue to ignore repeat taps until a
 * failure path clears it. They report the continue to the LOST_STORE_COIN endpoint and end in
 * gameMain.Continue. Closing instead sends the battle result and clears gameMain.
 */
using System.Collections;
using System.Collections.Generic;
using com.adjust.sdk;
using UnityEngine;
using UnityEngine.UI;

public class ModalBattleLose : ModalBase
{
	public Text description;

	public Text haveStoreCoin;

	public GameObject storeCoinBtn;

	public GameObject movieBtn;

	public GameObject continueBtn;

	public GameObject noBtn;

	public GameObject continueText;

	public GameObject storeCointText;

	public GameObject movieText;

	public Image person;

	public Image title;

	public Image buttonStoreCoin;

	public Image buttonMovie;

	public Image buttonContinue;

	/// <summary>
	/// Continue price in store coins, set from CONTINUE_COST only in LoadData's else branch and
	/// charged by TouchYesButton.
	/// </summary>
	private int cost;

	/// <summary>
	/// Last balance written to the label; Update compares against it so the text is rebuilt only
	/// when the balance changes.
	/// </summary>
	private int have_store_coin;

	/// <summary>
	/// Makes MovieContinueConnect send its report at most once per dialog, even if both reward
	/// callbacks reach it.
	/// </summary>
	private bool mbMoviePlayEnd;

	/// <summary>
	/// Set by the first tap on either continue button; only the failure paths (too few coins, ad
	/// failed to load, movie failed to play) set it back to false.
	/// </summary>
	private bool tapContinue;

	public static new void Open(GameObject other = null)
	{
		// When OpenOnce returns null no data is loaded, but the lose voice below still plays.
		ModalBattleLose modalBattleLose = ModalBattleLose.OpenOnce<ModalBattleLose>("ModalBattleLose", other);
		if (modalBattleLose != null)
		{
			modalBattleLose.LoadData();
		}
		UnitData unitData = GlobalData.Get().GetUnitData(GlobalData.Get().sortie_unit_id[0], GlobalData.Get().sortie_unit_kind[0]);
		SingletonMonoBehaviour<SoundManager>.Instance.playCharaVoice(SoundManager.VOICE.LOSE, unitData.group_id);
	}

	public override void Update()
	{
		// Polled every frame, so the label follows purchases made in the coin shop that
		// TouchYesButton can open.
		if (GlobalData.Get().getStoreCoin() != have_store_coin)
		{
			GameStrings strings = GameStrings.GetInstance();
			have_store_coin = GlobalData.Get().getStoreCoin();
			haveStoreCoin.text = strings.GetString("HAVING_DIAMOND_COUNTS", have_store_coin);
		}
		base.Update();
	}

	public void LoadData()
	{
		GlobalData.Get().lose_count++;
		// Hidden until a movie reward succeeds, when the reward handlers show it.
		continueBtn.SetActive(false);
		// Every fifth defeat (5, 10, 15...) with enemy home HP above 10% of max blanks the coin
		// label and leaves cost unset. For example 150/1000 = 0.15 takes this branch, while
		// 50/1000 = 0.05 shows the balance. The float casts avoid integer division, which would
		// yield 0 for any HP below max.
		if (GlobalData.Get().lose_count % 5 == 0 && (float)GlobalData.Get().home_hp_enemy.Get() / (float)GlobalData.Get().uManager.homeObjectEnemy.unitData.max_hp > 0.1f)
		{
			haveStoreCoin.text = string.Empty;
		}
		else
		{
			GameStrings strings = GameStrings.GetInstance();
			cost = GlobalData.Get().CONTINUE_COST;
			have_store_coin = GlobalData.Get().getStoreCoin();
			haveStoreCoin.text = strings.GetString("HAVING_DIAMOND_COUNTS", have_store_coin);
		}
		// Only effect_switch == 1 shows the person art; any other value hides it.
		if (GlobalData.Get().effect_switch == 1)
		{
			person.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "battle_person_01");
		}
		else
		{
			person.gameObject.SetActive(false);
		}
		title.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "continue_text");
		buttonStoreCoin.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "diamond_bt");
		buttonMovie.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "movie_bt");
		buttonContinue.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "continue_bt");
	}

	public override void Close()
	{
		// Disables the no button so another tap on it during closing does nothing.
		noBtn.GetComponent<Button>().enabled = false;
		// The result is sent before base.Close, and gameMain is cleared so GlobalData no longer
		// holds the finished battle.
		SendResult();
		GlobalData.Get().gameMain = null;
		base.Close();
	}

	public void TouchYesButton()
	{
		if (tapContinue)
		{
			return;
		}
		tapContinue = true;
		// If payment fails, the coin shop opens over this dialog and tapContinue is reset so the
		// player can retry after buying.
		if (!GlobalData.Get().payStoreCoin(cost))
		{
			ModalStoreCoinShop.Open(base.gameObject, null, true);
			tapContinue = false;
			return;
		}
		if (GlobalData.Get().gaObj != null)
		{
			// Analytics log chapter and stage as 1-based (+1), while the server request below
			// sends the raw 0-based ids.
			GlobalData.Get().gaObj.LogEvent("Continue", "Type:StoreCoin", "eventID : " + GlobalData.Get().eventId + "  chapter : " + (GlobalData.Get().chapterId + 1) + "  stageID : " + (GlobalData.Get().stageId + 1), 1L);
		}
		BindingMetaps.sendSpend("Continue", "n", cost);
		BindingMetaps.sendEvent("Continue", "Type:StoreCoin-eventID:" + GlobalData.Get().eventId + "-chapter:" + (GlobalData.Get().chapterId + 1) + "-stageID:" + (GlobalData.Get().stageId + 1));
		ItemData.LostType lostType = ItemData.LostType.Conitue;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary.Add("lost_amount", cost.ToString());
		dictionary.Add("lost_type", ((int)lostType).ToString());
		dictionary.Add("stage_id", GlobalData.Get().stageId.ToString());
		dictionary.Add("chapter_id", GlobalData.Get().chapterId.ToString());
		dictionary.Add("event_id", GlobalData.Get().eventId.ToString());
		// Continue runs from the request's callback rather than directly, so the battle resumes
		// only when APIConnector calls back.
		SingletonMonoBehaviour<APIConnector>.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.LOST_STORE_COIN), dictionary, delegate
		{
			Continue();
		});
	}

	private void SendResult()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		string sortieUnit = string.Empty;
		dictionary.Add("use_item", GlobalData.Get().GetUseBattleItemList());
		dictionary.Add("event_id", GlobalData.Get().eventId.ToString());
		dictionary.Add("chapter_id", (GlobalData.Get().chapterId + 1).ToString());
		dictionary.Add("stage_id", (GlobalData.Get().stageId + 1).ToString());
		dictionary.Add("result", GlobalData.Get().game_result_flag.ToString());
		dictionary.Add("clear_time", ((int)GlobalData.Get().clear_time).ToString());
		// Builds a JSON array of sortie units with 1-based ids. For example ids [2,-1,0] with
		// kinds [0,0,1] give [{"unit_id":"3","kind":"1"},{"unit_id":"1","kind":"2"}]; negative ids
		// are empty slots and are skipped.
		sortieUnit = "[";
		for (int i = 0; i < GlobalData.Get().sortie_unit_id.Count; i++)
		{
			if (GlobalData.Get().sortie_unit_id[i] >= 0)
			{
				sortieUnit += "{\"unit_id\":\"" + (GlobalData.Get().sortie_unit_id[i] + 1) + "\",\"kind\":\"" + (GlobalData.Get().sortie_unit_kind[i] + 1) + "\"},";
			}
		}
		// Remove drops the trailing comma left by the last entry before closing the array.
		sortieUnit = sortieUnit.Remove(sortieUnit.Length - 1) + "]";
		dictionary.Add("sortie_unit", sortieUnit);
		string api = string.Empty;
		// Event battles (eventId > 0) post to the event history endpoint and also send evt_pt 0.
		if (GlobalData.Get().eventId > 0)
		{
			api = UrlDefine.Get(UrlDefine.Kind.EVENT_BATTLE_HISTORY);
			dictionary.Add("evt_pt", 0.ToString());
		}
		else
		{
			api = UrlDefine.Get(UrlDefine.Kind.BATTLE_HISTORY);
		}
		SingletonMonoBehaviour<APIConnector>.Instance.WWW(api, dictionary, delegate
		{
			// Interrupt data is deleted only once the history request calls back.
			GlobalData.Get().deleteInterruptData();
		});
		// The keys are copied into a list first, because assigning values while enumerating the
		// dictionary's own Keys would invalidate the enumerator.
		List<int> list = new List<int>(GlobalData.Get().use_item_flag.Keys);
		foreach (int itemId in list)
		{
			GlobalData.Get().use_item_flag[itemId] = false;
		}
	}

	public void Continue()
	{
		// other is the GameObject passed to Open; Unity's bool conversion checks it still exists
		// before destroying it.
		if ((bool)other)
		{
			Object.Destroy(other);
		}
		// The coin path passes true; MovieContinue passes false for the movie path.
		GlobalData.Get().gameMain.Continue(true);
		SingletonMonoBehaviour<SoundManager>.Instance.playSe(SoundManager.SE.BUTTON_OK);
		CloseAnimation();
	}

	public void MovieContinue()
	{
		if ((bool)other)
		{
			Object.Destroy(other);
		}
		GlobalData.Get().gameMain.Continue(false);
		SingletonMonoBehaviour<SoundManager>.Instance.playSe(SoundManager.SE.BUTTON_OK);
		CloseAnimation();
	}

	public void ViewMovieAd()
	{
		if (tapContinue)
		{
			return;
		}
		tapContinue = true;
		// The Adjust event is tracked only while the SDK is enabled.
		if (Adjust.isEnabled())
		{
			AdjustEvent adjustEvent = new AdjustEvent("ADJUST_CONTINUE_EVENT_TOKEN");
			Adjust.trackEvent(adjustEvent);
		}
		if (GlobalData.Get().gaObj != null)
		{
			GlobalData.Get().gaObj.LogEvent("Continue", "Type:Movie", "eventID : " + GlobalData.Get().eventId + "  chapter : " + (GlobalData.Get().chapterId + 1) + "  stageID : " + (GlobalData.Get().stageId + 1), 1L);
			GlobalData.Get().gaObj.LogEvent("MovieAd", "LoseContine", string.Empty, 1L);
		}
		BindingMetaps.sendEvent("Continue", "Type:Movie-eventID:" + GlobalData.Get().eventId + "-chapter:" + (GlobalData.Get().chapterId + 1) + "-stageID:" + (GlobalData.Get().stageId + 1));
		BindingMetaps.sendEvent("MovieAdPlayStart", "LoseContine");
		Debug.Log("ViewMovieAd");
		SingletonMonoBehaviour<SoundManager>.Instance.stopBgm();
		// ShowAd is given a load callback, a reward callback and a start callback; analytics are
		// sent again from MovieAdStarts.
		AppLovinHelper.ShowAd(LoadAdCallback, MovieRewardCallback, MovieAdStarts);
	}

	/// <summary>
	/// Start callback given to ShowAd; it stops BGM again when the ad actually begins.
	/// </summary>
	private void MovieAdStarts()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.stopBgm();
		if (Adjust.isEnabled())
		{
			AdjustEvent adjustEvent = new AdjustEvent("ADJUST_CONTINUE_EVENT_TOKEN");
			Adjust.trackEvent(adjustEvent);
		}
		if (GlobalData.Get().gaObj != null)
		{
			GlobalData.Get().gaObj.LogEvent("Continue", "Type:Movie", "eventID : " + GlobalData.Get().eventId + "  chapter : " + (GlobalData.Get().chapterId + 1) + "  stageID : " + (GlobalData.Get().stageId + 1), 1L);
			GlobalData.Get().gaObj.LogEvent("MovieAd", "LoseContine", string.Empty, 1L);
		}
		BindingMetaps.sendEvent("Continue", "Type:Movie-eventID:" + GlobalData.Get().eventId + "-chapter:" + (GlobalData.Get().chapterId + 1) + "-stageID:" + (GlobalData.Get().stageId + 1));
		BindingMetaps.sendEvent("MovieAdPlayStart", "LoseContine");
		Debug.Log("ViewMovieAd");
	}

	/// <summary>
	/// On success, only the continue text and button are left visible. BGM restarts with the event
	/// stage's bgm_id, or track 14 outside events. The free continue is then reported. With success
	/// false nothing changes here.
	/// </summary>
	private void MovieRewardCallback(bool success)
	{
		Debug.Log("Movie callback. Success: " + success);
		if (success)
		{
			movieBtn.SetActive(false);
			noBtn.SetActive(false);
			storeCoinBtn.SetActive(false);
			movieText.SetActive(false);
			storeCointText.SetActive(false);
			continueText.SetActive(true);
			continueBtn.SetActive(true);
			haveStoreCoin.gameObject.SetActive(false);
			if (GlobalData.Get().eventId > 0)
			{
				StageData.Data data = EventStageData.Get(GlobalData.Get().stageId, GlobalData.Get().chapterId);
				SingletonMonoBehaviour<SoundManager>.Instance.playBgm(data.bgm_id, 0f);
			}
			else
			{
				SingletonMonoBehaviour<SoundManager>.Instance.playBgm(14, 0f);
			}
			MovieContinueConnect();
		}
	}

	private void LoadAdCallback(bool success)
	{
		Debug.Log("Load Ad callback. Success: " + success);
		// A load failure shows an error and clears tapContinue so the movie button works again.
		if (!success)
		{
			GameStrings strings = GameStrings.GetInstance();
			ModalMessage.Open(strings.GetString("ERROR_COULDNT_LOAD_AD_TITLE"), strings.GetString("ERROR_COULDNT_LOAD_AD_MESSAGE"));
			tapContinue = false;
		}
	}

	/// <summary>
	/// Status handler in which vars[0] holds an ADF_MovieStatus as an int. FinishedPlaying takes
	/// the same steps as a successful reward, and FailedPlaying shows an error and clears
	/// tapContinue. NotPrepared only records analytics.
	/// </summary>
	private void MovieRewardCallback(ArrayList vars)
	{
		AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)vars[0];
		switch (status)
		{
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
			Debug.Log("PrepareSuccess");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
			Debug.Log("StartPlaying");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
		{
			Debug.Log("FinishedPlaying");
			movieBtn.SetActive(false);
			noBtn.SetActive(false);
			storeCoinBtn.SetActive(false);
			movieText.SetActive(false);
			storeCointText.SetActive(false);
			continueText.SetActive(true);
			continueBtn.SetActive(true);
			haveStoreCoin.gameObject.SetActive(false);
			if (GlobalData.Get().eventId > 0)
			{
				StageData.Data data = EventStageData.Get(GlobalData.Get().stageId, GlobalData.Get().chapterId);
				SingletonMonoBehaviour<SoundManager>.Instance.playBgm(data.bgm_id, 0f);
			}
			else
			{
				SingletonMonoBehaviour<SoundManager>.Instance.playBgm(14, 0f);
			}
			MovieContinueConnect();
			break;
		}
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
		{
			Debug.Log("FailedPlaying");
			GameStrings strings = GameStrings.GetInstance();
			ModalMessage.Open(strings.GetString("ERROR_DEFAULT_TITLE"), strings.GetString("DEBUG_MOVIE_AD_FAIL_TITLE"));
			tapContinue = false;
			if (GlobalData.Get().gaObj != null)
			{
				GlobalData.Get().gaObj.LogEvent("MovieAd", "FailedPlaying", GlobalData.Get().user_id, 1L);
			}
			if (Adjust.isEnabled())
			{
				AdjustEvent adjustEvent = new AdjustEvent("ADJUST_AD_FAILED_EVENT_TOKEN");
				Adjust.trackEvent(adjustEvent);
			}
			break;
		}
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
			if (GlobalData.Get().gaObj != null)
			{
				GlobalData.Get().gaObj.LogEvent("MovieAd", "NotPrepared", "LoseContinue", 1L);
			}
			if (Adjust.isEnabled())
			{
				AdjustEvent adjustEvent = new AdjustEvent("ADJUST_AD_FAILED_EVENT_TOKEN");
				Adjust.trackEvent(adjustEvent);
			}
			break;
		}
	}

	private void MovieContinueConnect()
	{
		if (!mbMoviePlayEnd)
		{
			// The flag is set before the request, so a second callback that reaches here sends
			// nothing.
			mbMoviePlayEnd = true;
			ItemData.LostType lostType = ItemData.LostType.Conitue;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			// lost_amount 0 marks a movie continue; the coin path sends cost.
			dictionary.Add("lost_amount", 0.ToString());
			dictionary.Add("lost_type", ((int)lostType).ToString());
			dictionary.Add("stage_id", GlobalData.Get().stageId.ToString());
			dictionary.Add("chapter_id", GlobalData.Get().chapterId.ToString());
			dictionary.Add("event_id", GlobalData.Get().eventId.ToString());
			SingletonMonoBehaviour<APIConnector>.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.LOST_STORE_COIN), dictionary);
		}
	}
}
