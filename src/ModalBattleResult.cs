/*
 * Shows the result screen after a stage is cleared, reports the battle to the server and records
 * the clear in saved progress. Open creates the modal once and calls LoadData. LoadData starts
 * SendResult's request, sets up the character art, updates stage and chapter data in GlobalData,
 * saves it, and then clears gameMain. Update counts the coin total, and then the event point
 * total, up from zero; TouchView jumps both straight to their final values. Close waits until the
 * server reply has set resultSendEnd, opens the first-clear bonus modal when the reply named one,
 * and otherwise loads the Map scene. An optional rewarded ad grants 500 coins through the server,
 * and the share buttons post a screenshot.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ModalBattleResult : ModalBase
{
	[SerializeField] public Text stageName;
	[SerializeField] public Text clearTime;
	[SerializeField] public  Text dropCoin;
	[SerializeField] public  Image clearTimeMedal;
	[SerializeField] public  GameObject clearTimeLabel;
	[SerializeField] public  Image allyImage;
	[SerializeField] public  Image image_shadow_ally_;
	[SerializeField] public  Image enemyDamage;
	[SerializeField] public  Image image_shadow_enemy_;
	[SerializeField] public  GameObject viewButton;
	[SerializeField] public  Text eventPointName;
	[SerializeField] public  Text eventPoint;
	[SerializeField] public  GameObject eventPointLabel;
	[SerializeField] public  Image nameBackImage;
	[SerializeField] public  Image clearTimeImage;
	[SerializeField] public  Image buttonImage;
	[SerializeField] public  Image buttonTwImage;
	[SerializeField] public  Image buttonFbImage;
	[SerializeField] public  Image buttonLineImage;
	[SerializeField] public  Image ButtonAdView;
	[SerializeField] private GameObject AcquisitionAddedParent;
	[SerializeField] private GameObject coinEpDoubleTimeObject;
	/// <summary>
	/// Copied from gameMain in LoadData before gameMain is set to null, so Update and TouchView
	/// read this copy.
	/// </summary>
	private int resultCoin;
	/// <summary>
	/// Progress of the coin count-up, from 0 to 1. TouchView forces it to 1 to end the animation.
	/// </summary>
	private float animeTimer;
	/// <summary>
	/// Event points for this clear, after ability bonuses and any doubling are applied in LoadData.
	/// </summary>
	private int resultPoint;
	private float eventPointAnimeTimer;
	private bool isTouchView;
	/// <summary>
	/// Set on the first AddCoin call so the coin request is sent at most once per modal.
	/// </summary>
	private bool mbMoviePlayEnd;
	/// <summary>
	/// Set only inside the SendResult reply callback; Close does nothing until it is true.
	/// </summary>
	private bool resultSendEnd;
	/// <summary>
	/// Both bonus fields start at 0. With value 0, CheckBonusItem returns false, so no bonus is
	/// offered until a reply sets a positive value.
	/// </summary>
	private int f_clear_bonus_id;
	private int f_clear_bonus_value;
	[SerializeField] protected List<Rides.TextureAtlasPivotAttach> list_texturer_pivot_attacher_ally_;
	[SerializeField] protected List<Rides.TextureAtlasPivotAttach> list_texturer_pivot_attacher_enemy_;
	/// <summary>
	/// Indexed by the integer value of SocialConnector.ServiceType in PostMessageWithPhoto, so this
	/// order must match that enum's order.
	/// </summary>
	private string[] aTokens = { "ADJUST_TOKEN_SHARE_TWITTER", "ADJUST_TOKEN_SHARE_FACEBOOK", "ADJUST_TOKEN_SHARE_LINE" };
	
	public static void Open(GameObject other = null){
		// OpenOnce can return null, for example when it declines to open another copy; in that
		// case nothing is loaded.
		ModalBattleResult modal = ModalBase.OpenOnce<ModalBattleResult>("ModalBattleResult", other);
		if(modal != null){
			modal.BackPanelClear();
			modal.LoadData();
		}
	}
	
	public override void Update(){
		GameStrings stringData = GameStrings.GetInstance();
	
		// The timer advances at half of real time, so a full count-up takes about 2 seconds.
		// Nothing is shown until it passes 0.25, about half a second. Example: resultCoin 1200 at
		// animeTimer 0.5 shows 600.
		if(animeTimer < 1.0f){
			animeTimer += (Time.deltaTime * 0.5f);
			if(animeTimer < 0.25f){
				return;
			}
			// Outside events there is no point count-up, so overshooting 1 ends everything through
			// TouchView. TouchView also sets eventPointAnimeTimer to 1, which skips the event
			// branch below.
			if(animeTimer > 1.0f && GlobalData.Get().eventId == 0){
				TouchView();
				return;
			}
			// In events the coin value is clamped and shown in full with a pulse. Later frames
			// then fall through to the event point count-up.
			if(animeTimer > 1.0f){
				animeTimer = 1.0f;
				dropCoin.text = stringData.GetString("BATTLE_RESULT_COIN", resultCoin.ToString("#,0"));
				MyTween.Add(dropCoin.gameObject, 0.2f, 0.0f, MyTween.Loop.PING_PONG_ONCE ).Scale( Vector3.one*1.5f );
				return;
			}else{
				dropCoin.text = stringData.GetString("BATTLE_RESULT_COIN", Mathf.FloorToInt(resultCoin*animeTimer).ToString("#,0"));
			}
		}else if(GlobalData.Get().eventId > 0 && eventPointAnimeTimer < 1.0f && eventPoint != null){
			eventPointAnimeTimer += (Time.deltaTime * 0.5f);
			if(eventPointAnimeTimer > 1.0f){
				TouchView();
				return;
			}
			eventPoint.text = stringData.GetString("BATTLE_RESULT_TEXT", Mathf.FloorToInt(resultPoint*eventPointAnimeTimer).ToString("#,0"));
		}
		
		base.Update();
	}
	
	/**
	 * タッチ時に動いているアニメーションをストップさせて表示をそろえる関数
	 */
	public void TouchView()
	{
		GameStrings stringData = GameStrings.GetInstance();
		// Setting both timers to 1 stops both count-up branches in Update for the rest of the
		// modal's life.
		animeTimer = 1.0f;
		eventPointAnimeTimer = 1.0f;
		
		dropCoin.text = stringData.GetString("BATTLE_RESULT_COIN", resultCoin.ToString("#,0"));
		MyTween.Add(dropCoin.gameObject, 0.2f, 0.0f, MyTween.Loop.PING_PONG_ONCE ).Scale( Vector3.one*1.5f );
		if(GlobalData.Get().eventId > 0 && eventPoint != null){
			eventPoint.text = stringData.GetString("BATTLE_RESULT_TEXT", resultPoint.ToString("#,0"));
			MyTween.Add(eventPoint.gameObject, 0.2f, 0.0f, MyTween.Loop.PING_PONG_ONCE ).Scale( Vector3.one*1.5f );
		}
		
		// Hides the tap-to-skip button, because nothing is left to skip.
		viewButton.SetActive(false);
	}
	
	/**
	 * モーダルを閉じる
	 */
	public override void Close(){
		// ボーナスアイテムがあければ演出表示へ移行する
		if(CheckBonusItem()){
			Object.Destroy(this.gameObject);
			return;
		}
		
		// Repeated taps do nothing while the result is unsent, while another request is in flight,
		// or once closing has begun.
		if(!resultSendEnd || APIConnector.Instance.nowConnecting || closeAnimationNow) {
			return;
		}

		SoundManager.Instance.playSe( SoundManager.SE.BUTTON_OK );
		closeAnimationNow = true;
		// Map loads 0.5 seconds later, while the close animation plays.
		this.Invoke("GameRestart", 0.5f);
		CloseAnimation();
	}
	
	/**
	 * ゲームデータのロード
	 */
	private void LoadData(){
		// Starts the server request. Its reply arrives later and sets resultSendEnd and the bonus
		// fields.
		SendResult();
		int chapter = GlobalData.Get().chapterId;
		int stage = GlobalData.Get().stageId;
		
		//レジェンドスキル用
		if(GlobalData.Get().effect_switch == 1){
			// Takes the last enemy entry with a positive id whose base data has boss_flag other
			// than 2. Art names use the id plus 1, padded to 3 digits. Example: id 4 gives
			// "chara_3005_501" with motion "3005".
			var enemyData = GlobalData.Get().uManager.sData.enemyData.FindLast( (c)=>{ return c.enemy_id != null && c.enemy_id.GetUncheck() > 0 && UnitBaseData.Get(2, (int)c.enemy_id).boss_flag != 2; } );
			int enemy_id = enemyData.enemy_id==null ? 0 : enemyData.enemy_id.GetUncheck(); //0オリジン
			string imagename = "chara_3" + (enemy_id + 1).ToString("D3") + "_501";
			string motion = "3" + (enemy_id + 1).ToString("D3");
			enemyDamage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaMotion, imagename, motion);
			enemyDamage.SetNativeSize();
			enemyDamage.gameObject.SetActive(true);
			
			UnitBaseData.Data enemy_base_data = UnitBaseData.Get(2, enemy_id); //0オリジン
			bool is_floating = false;
			// The floating lookup is made only when the base data has a positive id.
			if(0 < enemy_base_data.id){
				is_floating = UnitManager.IsFloatingUnit((int)enemy_base_data.move_type);
				if(is_floating){
					image_shadow_enemy_.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaMotion, imagename + "_s", motion);
					image_shadow_enemy_.SetNativeSize();
					image_shadow_enemy_.gameObject.SetActive(true);
				}
			}
			
			foreach( var texturer_pivot_attacher in list_texturer_pivot_attacher_enemy_ ) {
				texturer_pivot_attacher.AttachPivot();
			}
			
			// 足うら使用時は座標を下端に
			if(is_floating){
				// Floating units are anchored by their bottom edge and moved down by an eighth of
				// the sprite's pivot height. Example: a sprite pivot y of 80 gives
				// anchoredPosition.y -10.
				RectTransform rect_texture = enemyDamage.transform as RectTransform;
				Vector2 pivot = rect_texture.pivot;
				pivot.y = 0.0f;
				rect_texture.pivot = pivot;
				Vector2 vector = rect_texture.anchoredPosition;
				Vector2 sprite_pivot = enemyDamage.sprite.pivot;
				vector.y = -sprite_pivot.y * 0.125f;
				rect_texture.anchoredPosition = vector;
			}			

			// Only the first sortie slot is drawn. Example: kind 0, id 11 gives "chara_1012_301"
			// with motion "1012".
			var ud = GlobalData.Get().GetUnitData(GlobalData.Get().sortie_unit_id[0], GlobalData.Get().sortie_unit_kind[0]); //1ユニットのみ
			imagename = "chara_" + (ud.kind + 1) + (ud.id + 1).ToString("D3") + "_301";
			motion = (ud.kind + 1) + (ud.id + 1).ToString("D3");
			allyImage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaMotion, imagename, motion);
			allyImage.SetNativeSize();
			is_floating = UnitManager.IsFloatingUnit((int)ud.move_type);
			if(is_floating){
				image_shadow_ally_.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.CharaMotion, imagename + "_s", motion);
				image_shadow_ally_.SetNativeSize();
				image_shadow_ally_.gameObject.SetActive(true);
			}

			foreach( var texturer_pivot_attacher in list_texturer_pivot_attacher_ally_ ) {
				texturer_pivot_attacher.AttachPivot();
			}
			
			// 足うら仕様時は座標を下端に
			if(is_floating){
				RectTransform rect_texture = allyImage.transform as RectTransform;
				Vector2 pivot = rect_texture.pivot;
				pivot.y = 0.0f;
				rect_texture.pivot = pivot;
				Vector2 vector = rect_texture.anchoredPosition;
				Vector2 sprite_pivot = allyImage.sprite.pivot;
				vector.y = -sprite_pivot.y * 0.125f;
				rect_texture.anchoredPosition = vector;
			}
			
			//味方・戦闘勝利時ボイス
			SoundManager.Instance.playCharaVoice( SoundManager.VOICE.WIN, ud.group_id );
		}else{
			enemyDamage.gameObject.SetActive(false);
			allyImage.gameObject.SetActive(false);
		}
		
		// The ad button appears only if adding the 500-coin reward would keep money below
		// MONEY_MAX. Example: with a maximum of 10000, 9400 shows it and 9600 does not.
		if(GlobalData.Get().money + 500 < GlobalData.Get().MONEY_MAX){
			ButtonAdView.gameObject.SetActive(true);
		}
			
		// Must be read before gameMain is set to null at the end of this method.
		resultCoin = GlobalData.Get().gameMain.get_money;
		dropCoin.text = string.Empty;
		if(eventPoint != null){
			eventPoint.text = string.Empty;
		}
		viewButton.SetActive(true);
		
		//メインデータのロード
		bool eventFlag = GlobalData.Get().eventId > 0;
		if(eventFlag){
			StageMapData.Data stageMapData = EventStageMapData.Get(stage, chapter);
			stageName.text = stageMapData.stage_name;
			
			bool isNormalEvent = EventData.Get(GlobalData.Get().eventId).isNormalEvent();
			// 通常クエストイベントのみイベントポイント取得
			if(isNormalEvent)
			{
				// Only eventPointLabel is null-checked here, so eventPoint must be set whenever
				// the label is.
				if((eventPointLabel != null))
				{
					eventPointLabel.SetActive(true);
					eventPoint.gameObject.SetActive(true);
				}
				if(eventPointName != null){
					eventPointName.text = EventData.Get(GlobalData.Get().eventId).pointName + "：";
				}
				StageData.Data stageData = EventStageData.Get(stage, chapter);
				// Order of steps: the stage's clear_money, then the ability add and percentage in
				// PointIconCreate, then doubling. Example: 100, plus 20, at 150% gives 180, and
				// doubling gives 360.
				resultPoint = (int)stageData.clear_money;

				if(GlobalData.Get().gameMain.AbilityUpPointFlag)
				{
					PointIconCreate();
				}
				
				if(GlobalData.Get().battle_start_coin_ep_flg){
					resultPoint = resultPoint * 2;
				}

				
				// Points are stored per chapter under the key chapter + 1. Adding to an existing
				// entry is clamped at EVENT_POINT_MAX.
				if(GlobalData.Get().event_point.ContainsKey(chapter + 1))
				{
					GlobalData.Get().event_point[chapter + 1] += (uint)resultPoint;
					if(GlobalData.Get().event_point[chapter + 1] > GlobalData.Get().EVENT_POINT_MAX){
						GlobalData.Get().event_point[chapter + 1] = GlobalData.Get().EVENT_POINT_MAX;
					}
				} 
				else
				{
					GlobalData.Get().event_point.Add(chapter + 1, (uint)resultPoint);
				}
			}
		}else{
			StageMapData.Data stageMapData = StageMapData.GetNormalData(stage, chapter);
			stageName.text = stageMapData.stage_name;
		}
	
		//2倍生命力回復アイテムを使っていた時の予約段取り
		if(GlobalData.Get().battle_start_coin_ep_flg){
			coinEpDoubleTimeObject.SetActive(true);
			//生命力回復2倍特殊アイテム				
			coinEpDoubleTimeObject.GetComponentInChildren<Image>().sprite = SpriteManager.GetSprite(SpriteManager.Atlas.Item,"item_1007");
		}

		// CoinIconCreate reads gameMain, so it has to run before gameMain is set to null below.
		if(GlobalData.Get().gameMain.AbilityUpCoinFlag)
		{
			CoinIconCreate();
		}

		if(eventFlag){
			// For events with no saved chapter data, the method returns here. It skips the clear
			// time, unlocks, save, gameMain reset and button sprites.
			if(!GlobalData.Get().event_stage_data.ContainsKey(chapter)){
				return;
			}
		}
		
		// chapterData is changed below and stored back under the same key before the save.
		GlobalData.Chapter chapterData;
		if(eventFlag){
			chapterData = GlobalData.Get().event_stage_data[chapter];
		}else{
			chapterData = GlobalData.Get().chapter_data[chapter];
		}
		
		// A value of 0 means no time has been recorded yet.
		int beforeTime = chapterData.stage_clear_time[stage];
		
		chapterData.last_play_stage_id = stage;
		
		int time = Mathf.FloorToInt(GlobalData.Get().clear_time);
		// Shows minutes and seconds, each padded to 2 digits. Example: 125 seconds shows "02:05".
		clearTime.text = Mathf.FloorToInt(time/60).ToString("D2") + ":" + Mathf.FloorToInt(time%60).ToString("D2");

		// Records a new best when there was no time or this one is faster, and shows the best-time
		// label.
		if(beforeTime == 0 || beforeTime > time){
			GlobalData.Get().setStageClearTime(stage, chapter, time);
			clearTimeLabel.SetActive(true);
		} else {
			clearTimeLabel.SetActive(false);
		}
		
		int clearFlag = GlobalData.Get().getMedalIDwithTime(time);
		clearTimeMedal.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.MapMedal, "map_medal_"+clearFlag);
			
		chapterData.stage_clear_counter[stage]++;
		//次のステージ解放処理
		if(stage < chapterData.stage_open_flag.Count-1){
			chapterData.stage_open_flag[stage+1] = 1;
		}else // 一つ前のステージをクリアしたことでチャプターが解放される
		if(!eventFlag && GlobalData.Get().chapter_clear_flag[chapter] == 0 && chapter < GlobalData.Get().CHAPTER_NUMBER - 1){
			GlobalData.Get().chapter_clear_flag[chapter] = 1;

			GlobalData.Chapter nextChapterData = GlobalData.Get().chapter_data[chapter + 1];
			nextChapterData.stage_open_flag[0] = 1;
			GlobalData.Get().chapter_data[chapter + 1] = nextChapterData;
		
			//直前にクリアしたチャプター初クリアからのチャプター解放遷移用
			GlobalData.Get().clear_chapter = chapter + 1;
		}
		
		if(eventFlag){
			GlobalData.Get().event_stage_data[chapter] = chapterData;
		}else{
			GlobalData.Get().chapter_data[chapter] = chapterData;
		}
		
		// Saves only after all progress changes above, including the write-back.
		GlobalData.Get().GameDataSave();
		
		GlobalData.Get().gameMain = null;

		nameBackImage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "area_title_under");
		clearTimeImage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "time");
		buttonImage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "ok_bt");
		buttonTwImage.gameObject.SetActive(false);
		buttonFbImage.gameObject.SetActive(false);
		buttonLineImage.gameObject.SetActive(false);
		ButtonAdView.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBattle, "coin_bt");
	}

	private void SendResult(){
		// Resets the defeated-enemy count before the request is built.
		GlobalData.Get().dead_enemy_count = 0;	//倒した数リセットするよ
	
		StageData.Data stageData;
		if(GlobalData.Get().eventId > 0){
			stageData = EventStageData.Get(GlobalData.Get().stageId, GlobalData.Get().chapterId);
		}else{
			stageData = StageData.Get(GlobalData.Get().stageId, GlobalData.Get().chapterId);
		}
		
		Dictionary<string, string> data = new Dictionary<string, string>();
		string buf = string.Empty;
		data.Add("use_item", GlobalData.Get().GetUseBattleItemList());
		data.Add("event_id", GlobalData.Get().eventId.ToString());
		// Chapter and stage are sent with a base of 1 here, while AddCoin sends them with a base
		// of 0.
		data.Add("chapter_id", (GlobalData.Get().chapterId + 1).ToString());
		data.Add("stage_id", (GlobalData.Get().stageId + 1).ToString());
		data.Add("result", GlobalData.Get().game_result_flag.ToString());
		data.Add("clear_time", ((int)GlobalData.Get().clear_time).ToString());
		//出撃ユニット作成
		buf = "[";
		for(int i=0;i<GlobalData.Get().sortie_unit_id.Count;i++){
			if(GlobalData.Get().sortie_unit_id[i] >= 0){
				buf += "{\"unit_id\":\"" + (GlobalData.Get().sortie_unit_id[i] + 1) + "\",\"kind\":\"" + (GlobalData.Get().sortie_unit_kind[i] + 1) + "\"},";
			}
		}
		// Drops the trailing comma left by the loop before closing the array.
		buf = buf.Remove(buf.Length-1) + "]";
		data.Add("sortie_unit", buf);
		
		string url = string.Empty;
		if(GlobalData.Get().eventId > 0){
			url = UrlDefine.Get(UrlDefine.Kind.EVENT_BATTLE_HISTORY);
			// Sends the stage's base clear_money, not the boosted total shown on screen.
			data.Add("evt_pt", stageData.clear_money.ToString());
		}else{
			url = UrlDefine.Get(UrlDefine.Kind.BATTLE_HISTORY);
		}
		APIConnector.Instance.WWW(url, data, (string str)=>{
			GlobalData.Get().deleteInterruptData();
	
			JSONObject jsonObject = new JSONObject(str);
			
			// A kind field marks a first-clear bonus. Gacha ticket kinds are kept as sent; other
			// kinds are reduced by 1 to match ItemData.Kind.
			if (jsonObject.HasField("kind")) {
				// ガチャチケットなら-1しない
				if( ItemData.IsGachaTicket(int.Parse(jsonObject.GetField("kind").ToString()) )){
					f_clear_bonus_id = int.Parse(jsonObject.GetField("kind").ToString());
				}else{
					f_clear_bonus_id = int.Parse(jsonObject.GetField("kind").ToString()) - 1;
				}
				f_clear_bonus_value = int.Parse(jsonObject.GetField("value").ToString());
			}
			
			// Set last, so Close only proceeds after the bonus fields are set.
			resultSendEnd = true;
		});
		
		//アイテム使用状態のデータを初期化
		List<int> flag_list = new List<int>(GlobalData.Get().use_item_flag.Keys);
		foreach(int key in flag_list){
			GlobalData.Get().use_item_flag[key] = false;
		}
	}
	
	/**
	 * Mapモーダルを開く
	 */
	public override void GameRestart(){
		SceneTransition.Instance.LoadLevel( "Map" );
	}
	
	private bool CheckBonusItem(){
		// A kind of 0 is a valid item. Only a negative kind or a value of 0 or less is treated as
		// no bonus.
		if(f_clear_bonus_id < 0 || f_clear_bonus_value <= 0){
			return false;
		}
		ModalBonusGet.Open(ModalBonusGet.Kind.FirstClear, (ItemData.Kind)f_clear_bonus_id, f_clear_bonus_value);
		return true;
	}
	
	/**
	 * FBTOUCH
	 */
	public void TouchFB(){
		// The share runs as a coroutine. The server is told of it separately with no reply
		// handler: type 1 for Facebook, 2 for Twitter and 3 for LINE.
		StartCoroutine( PostMessageWithPhoto(SocialConnector.ServiceType.FACEBOOK) );

		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("sns_type", "1");
		APIConnector.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.SNS_CHECK), data);
	}
	
	/**
	 * TWTOUCH
	 */
	public void TouchTW(){
		StartCoroutine( PostMessageWithPhoto(SocialConnector.ServiceType.TWITTER) );

		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("sns_type", "2");
		APIConnector.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.SNS_CHECK), data);
	}
	
	/**
	 * LINRTOUCH
	 */
	public void TouchLine(){
		StartCoroutine( PostMessageWithPhoto(SocialConnector.ServiceType.LINE) );

		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("sns_type", "3");
		APIConnector.Instance.WWW(UrlDefine.Get(UrlDefine.Kind.SNS_CHECK), data);
	}
	
	private IEnumerator PostMessageWithPhoto(SocialConnector.ServiceType type){
		SoundManager.Instance.playSe( SoundManager.SE.BUTTON_OK );
		if(com.adjust.sdk.Adjust.isEnabled())
		{
			com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(aTokens[((int)type)]);
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}

		if(GlobalData.Get().gaObj != null)
		{
			GlobalData.Get().gaObj.LogEvent("SnsShare", "Type:" + type.ToString(), "Scene:ResultWin", 1);
		}
		
		BindingMetaps.sendEvent( "SnsShare", "Type:" + type + "-Scene:ResultWin", 1 );	
		
		// Waits until the frame is fully rendered, so the screenshot includes this modal.
		yield return new WaitForEndOfFrame();

		string path = SavePNG.SaveScreenShot("ScreenShot");
		// Waits for the file to be saved before posting, so the post does not point at a file that
		// is still being written.
		yield return StartCoroutine(SavePNG.FileSaveCheck(path));
		string url = UrlDefine.Get(UrlDefine.Kind.SHERE_URL);
		string message = GameStrings.GetInstance().GetString("SOCIAL_INTRODUCE_MESSAGE");

		SocialConnector.PostMessage (type, message, url, path);
	}

	/**
	 * EveryPlayボタンタッチ時
	 */
	public void TouchEveryPlay(){
	}
	
	/**
	 * 動画広告再生
	 */
	public void ViewMovieAd() {
		// Guards against more than one ad request from repeated taps. It is reset when the ad fails
		// to load or is closed early, so the ad can be tried again.
		if( isTouchView ) return;
		isTouchView = true;

		Debug.Log("ViewMovieAd");
		SoundManager.Instance.stopBgm();
		// The ad helper reports back through three callbacks: load result, reward result and
		// playback start.
		AppLovinHelper.ShowAd(
			LoadAdCallback,
			MovieRewardCallback,
			MovieAdStarts
		);
		if(com.adjust.sdk.Adjust.isEnabled())
		{
			com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_TOKEN_MOVIE_AD_START");
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}

		if(GlobalData.Get().gaObj != null)
		{
			GlobalData.Get().gaObj.LogEvent("MovieAd", "WinGetCoin", "" , 1);
		}
		BindingMetaps.sendEvent( "MovieAdPlayStart", "WinGetCoin", 1 );	
	}	
	/// <summary>
	/// Called by the ad helper when playback begins. It stops the music again and records the
	/// start.
	/// </summary>
	private void MovieAdStarts() {
		Debug.Log("ViewMovieAd");
		SoundManager.Instance.stopBgm();
		if(com.adjust.sdk.Adjust.isEnabled())
		{
			com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_TOKEN_MOVIE_AD_START");
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}

		if(GlobalData.Get().gaObj != null)
		{
			GlobalData.Get().gaObj.LogEvent("MovieAd", "WinGetCoin", "" , 1);
		}
		BindingMetaps.sendEvent( "MovieAdPlayStart", "WinGetCoin", 1 );	
	}	
	/**
	 * 動画広告再生完了
	 */
	private void MovieRewardCallback(bool success) {
		Debug.Log("Movie callback. Success: " + success);
		
		// success refers to whether or not the user watched the reward.
		if (success)
		{
			Debug.Log("FinishedPlaying");
			// AddCoin sends its request only once. Hiding the button stops further ads for this
			// modal.
			AddCoin();
			ButtonAdView.gameObject.SetActive(false);
		}else{
			// Closed early: the ad may be tried again.
			isTouchView = false;
		}
		// The music stopped for the ad comes back whether or not it was watched.
		if(GlobalData.Get().eventId > 0){
			StageData.Data stage_data = EventStageData.Get(GlobalData.Get().stageId, GlobalData.Get().chapterId);
			// In events, the stage's own music resumes.
			SoundManager.Instance.playBgm( stage_data.bgm_id );
		}else {
			//通常モードの時はメニューBGMから変更する
			// In normal mode, music 14 is played rather than the stage's own music.
			SoundManager.Instance.playBgm( 14 );				
		}
	}
	
	/**
	 * 動画広告再生ロード完了
	 */
	private void LoadAdCallback(bool success) {
		Debug.Log("Load Ad callback. Success: " + success);
		
		if (success)
		{
			// The ad has been loaded and you're now free to show it.
		}
		else	
		{
			Debug.Log("FailedPlaying");
			GameStrings string_data = GameStrings.GetInstance();
			ModalMessage.Open( 
				string_data.GetString("ERROR_DEFAULT_TITLE"),
				string_data.GetString("DEBUG_MOVIE_AD_FAIL_TITLE")			
			);
			// Records the failure along with the player's id.
			if(GlobalData.Get().gaObj != null)
			{
				GlobalData.Get().gaObj.LogEvent("MovieAd", "FailedPlaying", GlobalData.Get().user_id, 1);
			}
			if(com.adjust.sdk.Adjust.isEnabled())
			{
				com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_TOKEN_MOVIE_AD_FAIL");
				com.adjust.sdk.Adjust.trackEvent(adjustEvent);
			}
			// No reward follows a failed load: the music comes back and the ad may be tried again.
			MovieRewardCallback(false);
		}
	}	
	/**
	 * 動画再生イベント
	 */
	private void MovieRewardCallback(ArrayList iVars) {
		// Example of ArrayList values for ADF_MovieStatus
		// iVars[0]:AdfurikunMovieRewardUtility.ADF_MovieStatus
		
		AdfurikunMovieRewardUtility.ADF_MovieStatus state = (AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)iVars[0];
		switch(state) {
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS:
			Debug.Log("PrepareSuccess");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.START_PLAYING:
			Debug.Log("StartPlaying");
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED_PLAYING:
			Debug.Log("FinishedPlaying");
			AddCoin();
			ButtonAdView.gameObject.SetActive(false);
			if(GlobalData.Get().eventId > 0){
				StageData.Data stage_data = EventStageData.Get(GlobalData.Get().stageId, GlobalData.Get().chapterId);
				SoundManager.Instance.playBgm( stage_data.bgm_id );
			}else {
				//通常モードの時はメニューBGMから変更する
				SoundManager.Instance.playBgm( 14 );				
			}
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED_PLAYING:
			Debug.Log("FailedPlaying");
			GameStrings string_data = GameStrings.GetInstance();
			ModalMessage.Open( 
				string_data.GetString("ERROR_DEFAULT_TITLE"),
				string_data.GetString("DEBUG_MOVIE_AD_FAIL_TITLE")			
			);
			if(GlobalData.Get().gaObj != null)
			{
				GlobalData.Get().gaObj.LogEvent("MovieAd", "FailedPlaying", GlobalData.Get().user_id, 1);
			}
			if(com.adjust.sdk.Adjust.isEnabled())
			{
				com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_TOKEN_MOVIE_AD_FAIL");
				com.adjust.sdk.Adjust.trackEvent(adjustEvent);
			}
			break;
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.NOT_PREPARED:
			if(GlobalData.Get().gaObj != null)
			{
				GlobalData.Get().gaObj.LogEvent("MovieAd", "NotPrepared", "WinGetCoin" , 1);
			}
			if(com.adjust.sdk.Adjust.isEnabled())
			{
				com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent("ADJUST_TOKEN_MOVIE_AD_FAIL");
				com.adjust.sdk.Adjust.trackEvent(adjustEvent);
			}
			break;
		}
	}
	
	private void AddCoin(){
		// The flag is set before the request, so a later call returns here whatever the reply.
		if(mbMoviePlayEnd) return;
		mbMoviePlayEnd = true;
			
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("event_id", GlobalData.Get().eventId.ToString());
		//chapter_id,stage_id は0オリジンで送る
		data.Add("chapter_id", GlobalData.Get().chapterId.ToString());
		data.Add("stage_id", GlobalData.Get().stageId.ToString());
			
		APIConnector.Instance.WWW( UrlDefine.Get(UrlDefine.Kind.USER_BATTLE_PLUS_COIN), data, ( string str ) => {
			// Coins are added locally only when the server reply is an empty string. The 500
			// matches the threshold LoadData uses to show the ad button.
			if(str == string.Empty){
				GameStrings string_data = GameStrings.GetInstance();
				int money =  500;
				GlobalData.Get().addMoney(money);
				ModalMessage.Open( "", string_data.GetString("BATTLE_RESULT_AD_SUCCESS_MESSAGE", money ) );
					
			}
		});
	}
	
	/// <summary>
	/// Creates one effect for each coin-boost tier whose count is not 0. It reads gameMain, so it
	/// must run before LoadData clears it.
	/// </summary>
	private void CoinIconCreate() {
		if(GlobalData.Get().gameMain.UnitHaveCountAbilitySmallUpCoin != 0)
		{
			ItemEffectCreate(AcquisitionEffect.ImageType.COIN_SMALL_UP,GlobalData.Get().gameMain.UnitHaveCountAbilitySmallUpCoin);
		}
		if(GlobalData.Get().gameMain.UnitHaveCountAbilityMediumUpCoin != 0)
		{
			ItemEffectCreate(AcquisitionEffect.ImageType.COIN_MEDIUM_UP,GlobalData.Get().gameMain.UnitHaveCountAbilityMediumUpCoin);
		}
		if(GlobalData.Get().gameMain.UnitHaveCountAbilityLargeUpCoin != 0)
		{
			ItemEffectCreate(AcquisitionEffect.ImageType.COIN_LARGE_UP,GlobalData.Get().gameMain.UnitHaveCountAbilityLargeUpCoin);
		}
	}
	
	private void PointIconCreate() {
		// The flat bonus is added first, then the percentage rate, truncated to an int. Example:
		// 100 + 20 at rate 150 gives 180.
		resultPoint += GlobalData.Get().gameMain.AbilityAddPoint;
		resultPoint = (int)(resultPoint*GlobalData.Get().gameMain.AbilityMulRatePoint/100.0f);
		
		if(GlobalData.Get().gameMain.UnitHaveCountAbilitySmallUpPoint != 0)
		{
			ItemEffectCreate(AcquisitionEffect.ImageType.POINT_SMALL_UP,GlobalData.Get().gameMain.UnitHaveCountAbilitySmallUpPoint);	
		}
		if(GlobalData.Get().gameMain.UnitHaveCountAbilityMediumUpPoint != 0)
		{
			ItemEffectCreate(AcquisitionEffect.ImageType.POINT_MEDIUM_UP,GlobalData.Get().gameMain.UnitHaveCountAbilityMediumUpPoint);
		}
		if(GlobalData.Get().gameMain.UnitHaveCountAbilityLargeUpPoint != 0)
		{
			ItemEffectCreate(AcquisitionEffect.ImageType.POINT_LARGE_UP,GlobalData.Get().gameMain.UnitHaveCountAbilityLargeUpPoint);	
		}
	}
	
	private void ItemEffectCreate(AcquisitionEffect.ImageType sprite_type,int unit_have_ability_count) {
		// Loads the prefab from an asset bundle. Each call adds a new effect under
		// AcquisitionAddedParent.
		GameObject effect = AssetManager.instance.GetAssetFromBundle<GameObject>("Prefabs/Battle/AcquisitionEffect");
		GameObject instance = Instantiate(effect);
		instance.transform.SetParent(AcquisitionAddedParent.transform);
		// Resets local position and scale so each effect sits at the parent's origin at its normal
		// size, whatever the prefab's own transform.
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localScale = Vector3.one;
		instance.gameObject.GetComponent<AcquisitionEffect>().AcquisitionEffectCreate((int)sprite_type,unit_have_ability_count);
	}
}
