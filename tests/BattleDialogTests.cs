/*
 * Drives the battle's pause, give-up, lose and result dialogs through their public touch methods
 * and checks what they leave behind. The checks cover GlobalData fields, progress saved across a
 * Restart, PlayerPrefs, the lines the game writes to Output (sound names and server requests with
 * their parameters) and the move to the Map scene. Battle sets up the scene and stage, Lost turns
 * it into a lost battle, and Dialog finds an opened dialog by the clone name its prefab gets under
 * ModalCanvas. A test that needs a second battle calls Battle again, which reloads only the Battle
 * scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The battle's pause, lose and result dialogs, opened in the host's Battle scene as the battle opens them.
/// </summary>
public class BattleDialogTests : GameTest
{
	/// <summary>
	/// Set by the first Battle call. xUnit makes a new instance for each test, so the server start
	/// and Title load happen once per test, and a later Battle call in the same test only reloads
	/// the Battle scene.
	/// </summary>
	private bool mStarted;

	private static GlobalData G { get { return GlobalData.Get(); } }

	/// <summary>The Battle scene of chapter 1 at stage (0-based), 83.5 s in, the five first allies out.</summary>
	private void Battle(int stage = 1, int eventId = 0)
	{
		if (!mStarted) {
			StartServer();
			Load("Title");
			mStarted = true;
		}
		Load("Battle");
		// Chapter and stage are zero-based here, but battle_history shows them one higher: chapter
		// 0 and stage 1 are reported as chapter_id=1, stage_id=2.
		G.eventId = eventId;
		G.chapterId = 0;
		G.stageId = stage;
		// 83.5 s is reported as clear_time=83, with the fraction dropped.
		G.clear_time = 83.5f;
	}

	/// <summary>The battle as it stands when lost: home down, AP level 3, AP and the NEET gun partly used.</summary>
	private static BattleMain Lost(int diamonds)
	{
		BattleMain main = G.gameMain;
		// The maxima are what a diamond continue refills to, while the current AP (100) and gun
		// (10) are what a video continue leaves untouched.
		main.home_hp_max = 2000;
		main.ap_level = 3;
		main.battle_cost_point_max = 900;
		main.neet_gun_gauge_max = 100f;
		main.neet_gun_gauge = 10f;
		G.battle_cost_point.Set(100);
		// gameEndFlag with game_result_flag 0 marks a loss, and a continue clears gameEndFlag
		// again.
		G.gameEndFlag = true;
		G.game_result_flag = 0;
		// The diamond count the lose dialog shows and a paid continue spends.
		G.store_coin = diamonds;
		return main;
	}

	private static T Dialog<T>() where T : Component
	{
		// Dialog prefabs are named after their class, so an open one is found as the type name
		// plus "(Clone)" under ModalCanvas. The result is null when that dialog is not open, which
		// the second-win check relies on.
		return Find<T>("ModalCanvas/" + typeof(T).Name + "(Clone)");
	}

	private static bool InMap()
	{
		return SceneManager.GetActiveScene().name == "Map";
	}

	[Fact]
	public void PauseStopsTheBattleResumeGoesOnAndGivingUpReportsTheLossAndLoadsTheMap()
	{
		Battle();
		G.use_item_flag[3] = true;
		PlayerPrefs.SetString("InterruptData", "{}");
		Find<BattleSortieCell>("Canvas/SortieCells/SortieCell1").SetData(0, 0, 6);
		Slider cooldown = Find<Slider>("Canvas/SortieCells/SortieCell1/slider");
		// The cooldown is set to 0 so its refill can be watched: it holds still over 30 paused
		// frames and grows once the battle resumes.
		cooldown.value = 0f;
		ModalBattlePause.Open();
		ModalBattlePause pause = Dialog<ModalBattlePause>();
		Assert.True(G.BattlePause);
		Assert.Equal("pause_title", pause.title.sprite.name);
		Assert.Contains("[Audio] SoundManager: system_battle_pause_button", Output);
		float value = cooldown.value;
		Frames(30);
		Assert.Equal(value, cooldown.value);

		// Give Up hides the pause dialog behind a yes/no question. No brings the pause dialog back
		// after 40 frames, with the battle still paused.
		pause.TouchBattleFailed();
		ModalSelectYesNo ask = Dialog<ModalSelectYesNo>();
		Assert.Equal("Give Up", ask.title.text);
		Assert.False(pause.gameObject.activeSelf);
		ask.TouchNo();
		Frames(40);
		Assert.True(pause.gameObject.activeSelf);
		Assert.True(G.BattlePause);

		// Close plays BUTTON_OK and then the continue sound, destroys the dialog so that pause ==
		// null holds, and clears BattlePause.
		pause.Close();
		Assert.Contains("BUTTON_OK\n[Audio] SoundManager: system_battle_continue_button", Output);
		Frames(40);
		Assert.True(pause == null);
		Assert.False(G.BattlePause);
		Assert.True(cooldown.value > value, "the battle goes on");

		ModalBattlePause.Open();
		Dialog<ModalBattlePause>().TouchBattleFailed();
		Dialog<ModalSelectYesNo>().TouchYes();
		// Yes reports result=2 for giving up, listing item 3 because use_item_flag[3] was set. It
		// then clears that flag and the saved InterruptData, and the Map scene loads.
		FramesUntil(InMap);
		Assert.Contains("/battle_history {use_item=[3], event_id=0, chapter_id=1, stage_id=2, result=2, clear_time=83, sortie_unit=[{\"unit_id\":\"1\",\"kind\":\"1\"},{\"unit_id\":\"2\",", Output);
		Assert.False(G.use_item_flag[3]);
		Assert.False(PlayerPrefs.HasKey("InterruptData"));
		Assert.False(G.BattlePause);

		// Event 1 at stage 0 is reported through event_battle_history with stage_id=1 and
		// evt_pt=0. use_item is empty because the earlier give-up cleared the flag.
		Battle(0, 1);
		ModalBattlePause.Open();
		Dialog<ModalBattlePause>().TouchBattleFailed();
		Dialog<ModalSelectYesNo>().TouchYes();
		FramesUntil(InMap);
		Assert.Matches("/event_battle_history \\{use_item=\\[\\], event_id=1, chapter_id=1, stage_id=1, result=2, .*, evt_pt=0\\}", Output);
	}

	[Fact]
	public void LosingCountsTheLossAndAContinueForDiamondsRefillsHomeAPAndGun()
	{
		Battle();
		BattleMain main = Lost(12);
		// Opening the dialog counts the loss, so lose_count is 1 after one frame.
		ModalBattleLose.Open();
		ModalBattleLose lose = Dialog<ModalBattleLose>();
		Frames(1);
		Assert.Equal(1, G.lose_count);
		Assert.Equal("Diamonds: 12", lose.haveStoreCoin.text);
		Assert.Contains("[Audio] SoundManager: chara_001_lose", Output);
		// A continue costs 5 diamonds, so 12 − 5 = 7 remain. lost_store_coin reports lost_amount=5
		// with stage_id=1 and chapter_id=0, zero-based unlike battle_history.
		lose.TouchYesButton();
		FramesUntil(() => lose == null);
		Assert.Equal(7, G.store_coin);
		Assert.Contains("/lost_store_coin {lost_amount=5, lost_type=1, stage_id=1, chapter_id=0, event_id=0}", Output);
		// Home HP, AP level, AP and the gun are back at the maxima Lost set, and the battle goes
		// on.
		Assert.Equal((2000, 3, 900, 100f), (main.home_hp, main.ap_level, G.battle_cost_point.Get(), main.neet_gun_gauge));
		Assert.False(G.gameEndFlag);

		// Too few diamonds: the shop opens over the dialog and nothing is taken.
		G.store_coin = 4;
		ModalBattleLose.Open();
		lose = Dialog<ModalBattleLose>();
		lose.TouchYesButton();
		Frames(1);
		Assert.NotNull(Dialog<ModalStoreCoinShop>());
		Assert.False(lose.gameObject.activeSelf);
		Assert.Equal(4, G.store_coin);
		// Only the first, paid continue posted lost_store_coin.
		Assert.Single(Regex.Matches(Output, "/lost_store_coin "));
	}

	[Fact]
	public void EveryFifthLossIsFreeWhileTheEnemyHomeIsAboveATenth()
	{
		Battle();
		BattleMain main = Lost(0);
		G.lose_count = 4;
		// Four earlier losses make this the fifth, and 450 is above 300, a tenth of the enemy
		// home. The continue therefore costs nothing even with 0 diamonds, and no diamond count is
		// shown.
		G.home_hp_enemy.Set(450f);
		ModalBattleLose.Open();
		ModalBattleLose lose = Dialog<ModalBattleLose>();
		Assert.Equal(string.Empty, lose.haveStoreCoin.text);
		lose.TouchYesButton();
		FramesUntil(() => lose == null);
		Assert.Contains("/lost_store_coin {lost_amount=0,", Output);
		Assert.Equal(2000, main.home_hp);

		// The tenth loss at exactly a tenth of the enemy home's 3000 HP costs the usual price.
		G.lose_count = 9;
		G.home_hp_enemy.Set(300f);
		ModalBattleLose.Open();
		Dialog<ModalBattleLose>().TouchYesButton();
		// The shop opening means a price was asked, since the player holds 0 diamonds.
		Assert.NotNull(Dialog<ModalStoreCoinShop>());
	}

	[Fact]
	public void AWatchedVideoLeavesOneContinueThatRefillsOnlyTheHomeAndAFailedLoadLetsThePlayerChooseAgain()
	{
		Battle();
		BattleMain main = Lost(0);
		ModalBattleLose.Open();
		ModalBattleLose lose = Dialog<ModalBattleLose>();
		// With AD_STANDIN set to fail, the video load fails: a Video Unavailable message appears
		// and the decline and diamond buttons stay usable.
		Environment.SetEnvironmentVariable("AD_STANDIN", "fail");
		lose.ViewMovieAd();
		Frames(3);
		ModalMessage message = Dialog<ModalMessage>();
		Assert.Equal("Video Unavailable", message.title.text);
		Assert.True(lose.noBtn.activeSelf && lose.storeCoinBtn.activeSelf);
		message.TouchOk();

		// With the variable cleared, the video plays: only the continue button and text remain,
		// and the loss is reported with lost_amount=0.
		Environment.SetEnvironmentVariable("AD_STANDIN", null);
		lose.ViewMovieAd();
		Frames(5);
		Assert.True(lose.continueBtn.activeSelf && lose.continueText.activeSelf);
		Assert.False(lose.movieBtn.activeSelf || lose.noBtn.activeSelf || lose.storeCoinBtn.activeSelf || lose.haveStoreCoin.gameObject.activeSelf);
		Assert.Contains("/lost_store_coin {lost_amount=0, lost_type=1,", Output);
		lose.MovieContinue();
		Frames(40);
		Assert.True(lose == null);
		// Only home HP is refilled to 2000; AP level 3, AP 100 and gun 10 stay as Lost left them.
		Assert.Equal((2000, 3, 100, 10f), (main.home_hp, main.ap_level, G.battle_cost_point.Get(), main.neet_gun_gauge));
		Assert.False(G.gameEndFlag);
	}

	[Fact]
	public void DecliningReportsTheLossWithoutEmptySlotsAndCloses()
	{
		Battle();
		Lost(0);
		// Slot 1, emptied with -1, is left out of sortie_unit, so unit 1 is followed directly by
		// unit 3.
		G.sortie_unit_id[1] = -1;
		G.use_item_flag[2] = true;
		PlayerPrefs.SetString("InterruptData", "{}");
		ModalBattleLose.Open();
		ModalBattleLose lose = Dialog<ModalBattleLose>();
		// Declining reports result=0, clears the used item and InterruptData, and leaves gameMain
		// null.
		lose.Close();
		Frames(40);
		Assert.Contains("/battle_history {use_item=[2], event_id=0, chapter_id=1, stage_id=2, result=0, clear_time=83, sortie_unit=[{\"unit_id\":\"1\",\"kind\":\"1\"},{\"unit_id\":\"3\",", Output);
		Assert.True(lose == null);
		Assert.Null(G.gameMain);
		Assert.False(G.use_item_flag[2]);
		Assert.False(PlayerPrefs.HasKey("InterruptData"));
	}

	[Fact]
	public void TheResultReportsTheWinSavesTheProgressCountsTheCoinsAndShowsTheFirstClearBonus()
	{
		Battle();
		// 125.7 s is reported as clear_time=125, shown as 02:05 and saved as 125.
		G.clear_time = 125.7f;
		G.game_result_flag = 1;
		G.gameMain.get_money = 1234;
		ModalBattleResult.Open();
		ModalBattleResult result = Dialog<ModalBattleResult>();
		Assert.Contains("/battle_history {use_item=[], event_id=0, chapter_id=1, stage_id=2, result=1, clear_time=125,", Output);
		Assert.Equal("1-2 Old Shopping Street", result.stageName.text);
		Assert.Equal("02:05", result.clearTime.text);
		Assert.True(result.clearTimeLabel.activeSelf);
		Assert.Equal("map_medal_3", result.clearTimeMedal.sprite.name);
		// The coin count rolls up: it shows a three-digit value after 60 frames and the full
		// amount, with a thousands separator, after 75 more.
		Frames(60);
		Assert.Matches("^[1-9][0-9]{2} Coins$", result.dropCoin.text);
		Frames(75);
		Assert.Equal("1,234 Coins", result.dropCoin.text);

		// Restart reloads saved data, so these values were stored when the result opened: clear
		// time 125, one clear, and stage index 2 opened.
		Restart();
		GlobalData.Chapter saved = G.chapter_data[0];
		Assert.Equal((125, 1, 1), (saved.stage_clear_time[1], saved.stage_clear_counter[1], saved.stage_open_flag[2]));

		// On a first clear, Close opens a 5-diamond bonus. The diamonds are credited at once and
		// kept across a restart, and closing the bonus goes to the Map.
		result.Close();
		ModalBonusGet bonus = Dialog<ModalBonusGet>();
		Assert.Equal(("Diamonds", "x5"), (bonus.itemName.text, bonus.amount.text));
		Assert.Equal(5, G.store_coin);
		Frames(1);
		Assert.True(result == null);
		bonus.Close();
		Assert.True(InMap());
		Restart();
		Assert.Equal(5, G.store_coin);
	}

	[Fact]
	public void ARecordStandsUntilBeatenAndTheLastStageOpensTheNextChapterOnce()
	{
		Battle(9);
		// 50 s does not beat the stored 45, so the record stays, the new-record label is hidden
		// and the medal is map_medal_1.
		G.clear_time = 50f;
		G.chapter_data[0].stage_clear_time[9] = 45;
		ModalBattleResult.Open();
		ModalBattleResult result = Dialog<ModalBattleResult>();
		Assert.Equal(("1-10 Town Hall", "00:50"), (result.stageName.text, result.clearTime.text));
		Assert.False(result.clearTimeLabel.activeSelf);
		Assert.Equal(45, G.chapter_data[0].stage_clear_time[9]);
		Assert.Equal("map_medal_1", result.clearTimeMedal.sprite.name);
		// Stage index 9 is chapter 1's last. Clearing it marks the chapter cleared, opens chapter
		// 2's first stage and sets clear_chapter to 1.
		Assert.Equal((1, 1, 1), (G.chapter_clear_flag[0], G.chapter_data[1].stage_open_flag[0], G.clear_chapter));

		Battle(9);
		G.clear_time = 40f;
		// With clear_chapter reset to 0, it stays 0 after this second win, so the next chapter is
		// opened only once.
		G.clear_chapter = 0;
		G.gameMain.get_money = 1500;
		ModalBattleResult.Open();
		result = Dialog<ModalBattleResult>();
		Assert.True(result.clearTimeLabel.activeSelf);
		Assert.Equal((40, 0), (G.chapter_data[0].stage_clear_time[9], G.clear_chapter));
		// TouchView skips the roll-up to the final amount and hides its own button.
		result.TouchView();
		Assert.Equal("1,500 Coins", result.dropCoin.text);
		Assert.False(result.viewButton.activeSelf);

		// A second win has no first-clear bonus: closing goes on to the map.
		result.Close();
		Assert.Null(Dialog<ModalBonusGet>());
		FramesUntil(InMap);
	}

	[Fact]
	public void AnEventWinReportsTheClearMoneyAndAddsTheBoostedDoubledPointsUpToTheCap()
	{
		Battle(1, 1);
		// event_stage_data index 0 holds event 1; it gets ten-stage lists so the win's progress
		// has somewhere to be saved.
		G.event_stage_data[0] = new GlobalData.Chapter { stage_clear_time = new List<int>(new int[10]), stage_clear_counter = new List<int>(new int[10]), stage_open_flag = new List<int>(new int[10]) };
		BattleMain main = G.gameMain;
		main.AbilityUpPointFlag = true;
		main.AbilityAddPoint = 20;
		main.AbilityMulRatePoint = 150;
		main.UnitHaveCountAbilitySmallUpPoint = 2;
		G.battle_start_coin_ep_flg = true;
		ModalBattleResult.Open();
		ModalBattleResult result = Dialog<ModalBattleResult>();
		// The report carries result=0 and evt_pt=80, while the dialog, after TouchView, shows 300
		// pt and saves that amount.
		Assert.Matches("/event_battle_history \\{.*result=0, .*, evt_pt=80\\}", Output);
		Assert.Equal(("EV-2 Lantern Alley", "Festival Points："), (result.stageName.text, result.eventPointName.text));
		AcquisitionEffect icon = result.GetComponentInChildren<AcquisitionEffect>();
		Assert.Equal(("ability_icon_4", "x2"), (icon.image.sprite.name, icon.count.text));
		result.TouchView();
		Assert.Equal("300 pt", result.eventPoint.text);
		Restart();
		Assert.Equal(300u, G.event_point[1]);
		// The win also opens event stage index 2, and the points survive a restart.
		Assert.Equal(1, G.event_stage_data[0].stage_open_flag[2]);

		Battle(1, 1);
		// Starting 100 below EVENT_POINT_MAX, the win's points would pass it, so the total stops
		// at the cap.
		G.event_point[1] = G.EVENT_POINT_MAX - 100;
		G.battle_start_coin_ep_flg = true;
		ModalBattleResult.Open();
		Assert.Equal(G.EVENT_POINT_MAX, G.event_point[1]);
	}

	[Fact]
	public void SharingPostsAScreenshotAndTheVideoAddsCoinsOnce()
	{
		Battle();
		G.money = 100;
		ModalBattleResult.Open();
		ModalBattleResult result = Dialog<ModalBattleResult>();
		Assert.True(result.ButtonAdView.gameObject.activeSelf);
		// Each share posts the text with SHERE_URL and the screenshot saved under DataDir, and
		// reports sns_check 1, 2 and 3 for Facebook, Twitter and LINE.
		result.TouchFB();
		Frames(3);
		result.TouchTW();
		Frames(3);
		result.TouchLine();
		Frames(3);
		string shot = Path.Combine(DataDir, "ScreenShot.png");
		Assert.True(File.Exists(shot));
		string[] types = { "FACEBOOK", "TWITTER", "LINE" };
		for (int i = 0; i < 3; i++) {
			Assert.Contains("[Social] " + types[i] + ": I just cleared a stage! Come and play with me! " + UrlDefine.Get(UrlDefine.Kind.SHERE_URL) + " image=" + shot, Output);
			Assert.Contains("/sns_check {sns_type=" + (i + 1) + "}", Output);
		}

		// Watching twice reports user_battle_plus_coin once and adds 500 coins once, 100 + 500 =
		// 600, after which the ad button hides.
		result.ViewMovieAd();
		Frames(5);
		result.ViewMovieAd();
		Frames(5);
		Assert.Single(Regex.Matches(Output, "/user_battle_plus_coin \\{event_id=0, chapter_id=0, stage_id=1\\}"));
		Assert.Equal(600, G.money);
		Assert.Equal("You received 500 bonus coins!", Dialog<ModalMessage>().message.text);
		Assert.False(result.ButtonAdView.gameObject.activeSelf);

		Battle();
		// With money 500 below MONEY_MAX, the ad button is hidden as soon as the result opens.
		G.money = G.MONEY_MAX - 500;
		ModalBattleResult.Open();
		Assert.False(Dialog<ModalBattleResult>().ButtonAdView.gameObject.activeSelf);
	}
}
