/*
 * Exercises battle-field components directly in the Battle scene: deploy cells (cost, cooldown,
 * when they can be pressed, saved state), the progress alert, hit and defeat effects, the win and
 * loss end effect, and the bomb callback. Each test sets GlobalData fields such as game_speed,
 * BattlePause and gameEndFlag and advances frames, often with an explicit time step as the second
 * argument. That shows which effects follow game time and which freeze. Sprites are compared by
 * reference with objects loaded through Art.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The battle field's deploy buttons, progress alert, hit, defeat and end-of-battle effects.</summary>
public class BattleFieldTests : GameTest
{
	/// <summary>
	/// Deploy cells are SortieCell1 to SortieCell10 under this path, with the slot number appended.
	/// </summary>
	private const string CELL = "Canvas/SortieCells/SortieCell";

	/// <summary>The Battle scene after the game's start (master data, strings), with AP to spend.</summary>
	private static GlobalData Battle(int ap = 1000)
	{
		// Title is loaded first so the master data and strings exist before the Battle scene reads
		// them.
		Load("Title");
		Load("Battle");
		GlobalData.Get().battle_cost_point.Set(ap);
		return GlobalData.Get();
	}

	/// <summary>The sprite SpriteManager gives for "Atlas/name" (one object per path).</summary>
	private static Sprite Art(string path)
	{
		return Resources.Load<Sprite>("Sprites/" + path);
	}

	[Fact]
	public void DeployButtonPressPutsTheUnitOnTheField()
	{
		GlobalData gd = Battle();
		BattleSortieCell cell = Find<BattleSortieCell>(CELL + 6);
		// Cell 6 gets the first unit, which costs 100 AP.
		cell.SetData(0, 0, 6);
		Frames(1);
		Assert.Equal("100AP", cell.costText.text);
		Assert.Equal("AttackTypeIcon1", cell.typeImage.sprite.name);
		Assert.Equal("chara_circle_gauge_1", Find<Image>(CELL + "6/image_coll_time_mask_").sprite.name);
		Assert.True(cell.button.interactable);

		// A press spends 100 of the 1000 AP, places the unit as UnitAlly6 and counts one ally. It
		// also starts the cooldown, which disables the button and shows the fill.
		cell.TouchSortieCell();
		Frames(1);
		Assert.Equal("chara_1001_301", Find<Image>("Canvas/Units/UnitAlly6").sprite.name);
		Assert.Equal(900, gd.battle_cost_point.Get());
		Assert.Equal(1, gd.uManager.ally_counter);
		Assert.False(cell.button.interactable);
		Assert.True(cell.fill.activeSelf);
		Assert.Contains("[Audio] SoundManager: BUTTON_OK", Output);
		Assert.Contains("[Audio] SoundManager: chara_001_sortie", Output);

		// EX units are looked up by their own ids, which have gaps (6, 7, 130, 235).
		BattleSortieCell ex = Find<BattleSortieCell>(CELL + 7);
		// EX unit 235 costs 300, so AP goes from 900 to 600; its cooldown slider maximum is 10.
		ex.SetData(1, 235, 7);
		Frames(1);
		Assert.Equal(("300AP", "AttackTypeIcon1", 10f), (ex.costText.text, ex.typeImage.sprite.name, ex.slider.maxValue));
		ex.TouchSortieCell();
		Frames(1);
		Assert.Equal(600, gd.battle_cost_point.Get());
	}

	[Fact]
	public void DeployButtonRefillsInGameTimeAndIsPressableOnlyWhenReady()
	{
		GlobalData gd = Battle(100);
		gd.base_lv[4] = 10;
		BattleSortieCell cell = Find<BattleSortieCell>(CELL + 6);
		cell.SetData(0, 0, 6);
		Assert.Equal(3.3f, cell.slider.maxValue, 4); // reproduct_speed 6 x 55 / 100
		Frames(1);
		Assert.True(cell.button.interactable);
		gd.battle_cost_point.Set(50); // below the cost of 100
		Frames(1);
		Assert.False(cell.button.interactable);
		gd.battle_cost_point.Set(100);
		Frames(1);
		Assert.True(cell.button.interactable);
		gd.gameMain.firstLineIsAbove = true; // slots 6..10 are the inactive half now
		Frames(1);
		Assert.False(cell.button.interactable);
		gd.gameMain.firstLineIsAbove = false;

		// SortieUnit deploys and returns true, restarting the cooldown that the slider then fills
		// with game time.
		Assert.True(cell.SortieUnit());
		Frames(60);
		Assert.Equal(1f, cell.slider.value, 3);
		gd.game_speed = 2f;
		Frames(60);
		Assert.Equal(1.5f, cell.slider.value, 3);
		gd.BattlePause = true;
		Frames(60);
		gd.BattlePause = false;
		// Pause and gameEndFlag each freeze the slider, which stays at 1.5.
		gd.gameEndFlag = true;
		Frames(60);
		Assert.Equal(1.5f, cell.slider.value, 3);
		gd.gameEndFlag = false;
		gd.game_speed = 1f;
		gd.battle_cost_point.Set(100);
		// With AP back at 100, the button enables only once the slider fills, between 100 and 112
		// frames later, and the fill then hides.
		Frames(100);
		Assert.False(cell.button.interactable);
		Frames(12);
		Assert.True(cell.button.interactable);
		Assert.False(cell.fill.activeSelf);
	}

	[Fact]
	public void EnablingAButtonRunsTheTutorialSteps()
	{
		foreach (int step in new[] { 17, 18 }) {        // 17 goes to 18 only; 18 goes to 19
			PlayerPrefs.SetInt("tutorial_flag", step);
			// Restart makes the game start afresh with the stored tutorial_flag.
			Restart();
			Battle().gameMain.firstLineIsAbove = true; // slots 1..5 are the active half
			Find<BattleSortieCell>(CELL + 1).SetData(0, 0, 1);
			Frames(1);
			Assert.True(GlobalData.Get().checkTutorialFlag(step + 1));
		}
	}

	[Fact]
	public void AllyLimitAndAutoModeShowTheirTextAndTakeNothing()
	{
		GlobalData gd = Battle();
		BattleSortieCell cell = Find<BattleSortieCell>(CELL + 6);
		cell.SetData(0, 0, 6);
		gd.uManager.ally_counter = UnitManager.ALLY_COUNTER_MAX;
		// At ALLY_COUNTER_MAX, SortieUnit returns false and shows the limit text at full alpha.
		// The text fades to 0 within 73 frames and its MyTween stops; no AP is taken and the
		// slider stays at 6.
		Assert.False(cell.SortieUnit());
		Text limit = Find<Text>("Canvas/TextSortieLimit");
		Assert.Equal("Reached Max Attack Limit", limit.text);
		Assert.Equal(1f, limit.GetComponent<CanvasRenderer>().GetAlpha());
		Frames(73);
		Assert.Equal(0f, limit.GetComponent<CanvasRenderer>().GetAlpha());
		Assert.False(limit.GetComponent<MyTween>().enabled);
		Assert.Equal(1000, gd.battle_cost_point.Get());
		Assert.Equal(6f, cell.slider.value);

		gd.uManager.ally_counter = 0;
		// In auto mode a touch only shows the Auto Mode text and deploys nothing.
		Find<AutoModeManager>("Canvas/AutoModeManager").IsAuto = true;
		cell.TouchSortieCell();
		Frames(1);
		Assert.Equal("Auto Mode Enabled", Find<Text>("Canvas/TextAutoMode").text);
		Assert.Equal(0, gd.uManager.ally_counter);
		Assert.Null(GameObject.Find("Canvas/Units/UnitAlly6"));
	}

	[Fact]
	public void DeployButtonInterruptDataRestoresAButtonOrABlankSlot()
	{
		Battle();
		BattleSortieCell saved = Find<BattleSortieCell>(CELL + 6);
		// Unit index 4, shown as chara_1005, is deployed, and 90 frames pass so the slider has
		// moved before its state is copied.
		saved.SetData(0, 4, 6);
		saved.SortieUnit();
		Frames(90);
		BattleSortieCell restored = Find<BattleSortieCell>(CELL + 7);
		// Loading one cell's saved JSON into another restores its slider value, fill and unit art.
		restored.setInterruptData(saved.getInterruptData());
		Assert.Equal(saved.slider.value, restored.slider.value);
		Assert.True(restored.fill.activeSelf);
		Assert.Equal("chara_1005_c", restored.button.GetComponent<Image>().sprite.name);

		BattleSortieCell blank = Find<BattleSortieCell>(CELL + 8);
		// A uid and kind of -1 mark an empty slot, which shows chara_none_c and stays disabled.
		blank.setInterruptData(new JSONObject("{\"uid\":-1,\"kind\":-1,\"sval\":0,\"sid\":8}"));
		Frames(30);
		Assert.Equal("chara_none_c", blank.button.GetComponent<Image>().sprite.name);
		Assert.False(blank.button.interactable);
	}

	[Fact]
	public void ProgressAlertBlinksOnceInGameTime()
	{
		GlobalData gd = Battle();
		BattleProgressAlert alert = Find<BattleProgressAlert>("Canvas/BattleProgressAlert");
		Image image = alert.transform.Find("list_images_").GetComponent<Image>();
		alert.StartEffect();
		// The alpha reaches 0.3 after 0.06 s and 1 after 0.12 s, then fades.
		Frames(2, 0.03f);
		Assert.Equal(0.3f, image.color.a, 4);
		Frames(2, 0.03f);
		Assert.Equal(1f, image.color.a, 4); // 0.1 s in: fully on, fading starts
		Frames(1, 0.05f);
		alert.StartEffect(); // ignored during a blink
		Frames(1, 0.05f);
		Assert.Equal(0.75f, image.color.a, 4);
		// Pause holds the alpha at 0.75 for ten frames.
		gd.BattlePause = true;
		Frames(10, 0.05f);
		Assert.Equal(0.75f, image.color.a, 4);
		gd.BattlePause = false;
		gd.game_speed = 2f;
		Frames(1, 0.1f);
		Assert.Equal(0.5f, image.color.a, 4);
		// The blink ends at alpha 0 and does not start again.
		Frames(8, 0.1f);
		Assert.Equal(0f, image.color.a);
	}

	[Fact]
	public void HitEffectPlaysFourFramesByKindThenEnds()
	{
		GlobalData gd = Battle();
		Transform parent = Find<Transform>("Canvas/Units");
		// The Base kind shows effect_02 after two 0.1 s frames, and the paused frames hold it.
		// After 0.3 s of unpaused time it shows effect_01, and by 0.5 s the object is destroyed.
		DamageEffectObject hit = DamageEffectObject.createObject(new Vector2(100f, 200f), parent, (int)DamageEffectObject.EffectType.Base);
		Image image = hit.GetComponent<Image>();
		Frames(2, 0.1f);
		Assert.Same(Art("BattleEffect2/effect_02"), image.sprite);
		gd.BattlePause = true;
		Frames(10, 0.1f);
		gd.BattlePause = false;
		Frames(1, 0.05f);
		Assert.Same(Art("BattleEffect2/effect_02"), image.sprite);
		Frames(1, 0.05f);
		Assert.Same(Art("BattleEffect2/effect_01"), image.sprite);
		Frames(1, 0.1f);
		Assert.True(hit != null);
		Frames(1, 0.1f);
		Assert.True(hit == null);

		// The first sprite for each kind, 0 to 4, across two atlases.
		string[] first = { "BattleEffect/effect_01", "BattleEffect/effect_01", "BattleEffect2/effect_01", "BattleEffect/BokoEffectGood_01", "BattleEffect2/effect_01" };
		for (int kind = 0; kind < first.Length; kind++) {
			DamageEffectObject e = DamageEffectObject.createObject(Vector2.zero, parent, kind, 0);
			Frames(1);
			Assert.Same(Art(first[kind]), e.GetComponent<Image>().sprite);
		}

		// With a last argument of 0, the effect is only hidden once its frames end. It is
		// destroyed after setAutoDeat(1) is called.
		DamageEffectObject kept = DamageEffectObject.createObject(Vector2.zero, parent, 0, 0);
		Frames(5, 0.1f);
		Assert.True(kept != null);
		Assert.False(kept.gameObject.activeSelf);
		kept.setAutoDeat(1);
		Frames(1);
		Assert.True(kept == null);
	}

	[Fact]
	public void HitEffectKnockbackDriftsAndInterruptDataRoundTrips()
	{
		Battle();
		Transform parent = Find<Transform>("Canvas/Units");
		DamageEffectObject hit = DamageEffectObject.createObject(new Vector2(100f, 200f), parent, 3, 0);
		DamageEffectObject copy = DamageEffectObject.createObject(Vector2.zero, parent, 0, 1);
		RectTransform rect = hit.GetComponent<RectTransform>();
		Frames(1, 0.05f);
		// A knockback of (50, 0) moves x by 5 in 0.01 s, then drifts toward +50 and ends between
		// 149 and 150.
		hit.SetKnockBackVector(new Vector2(50f, 0f));
		hit.AddEffectPosition(new Vector2(0f, 30f)); // ignored during the knockback
		Frames(1, 0.01f);
		Assert.Equal(105f, rect.anchoredPosition.x, 3);
		Assert.Equal(200f, rect.anchoredPosition.y);
		Frames(40, 0.0005f);
		// Once the knockback is over, AddEffectPosition moves the effect by its offset, taking y
		// from 200 to 230.
		hit.AddEffectPosition(new Vector2(0f, 30f));
		Assert.InRange(rect.anchoredPosition.x, 149f, 150f);
		Assert.Equal(230f, rect.anchoredPosition.y);

		// Copying the saved JSON into another effect makes both print the same data, and they stay
		// in step over the next frame.
		JSONObject data = hit.getInterruptData();
		copy.setInterruptData(data);
		Assert.Equal(data.print(), copy.getInterruptData().print());
		Frames(1, 0.05f); // both reach 0.1 s of their wait together
		Assert.Same(Art("BattleEffect/BokoEffectGood_01"), copy.GetComponent<Image>().sprite);
		Assert.Equal(hit.getInterruptData().print(), copy.getInterruptData().print());
	}

	[Fact]
	public void DefeatEffectSwaysRisesFadesAndEnds()
	{
		GlobalData gd = Battle();
		Transform parent = Find<Transform>("Canvas/Units");
		// Enemy and ally use different sprites, dead_02 and dead_01.
		DeadObject enemy = DeadObject.createObject(new Vector2(300f, 100f), parent, UnitBase.AFFILIAT_ENEMY);
		DeadObject ally = DeadObject.createObject(new Vector2(500f, 100f), parent, UnitBase.AFFILIAT_ALLY);
		Image image = enemy.GetComponent<Image>();
		RectTransform rect = enemy.GetComponent<RectTransform>();
		Frames(50);
		Assert.Same(Art("BattleEffect2/dead_02"), image.sprite);
		Assert.Same(Art("BattleEffect2/dead_01"), ally.GetComponent<Image>().sprite);
		Assert.Equal(200f, rect.anchoredPosition.y);
		// x sways as sin(0.15 × frame) times an amplitude that starts at 30 and shrinks 0.3 per
		// frame; after 50 frames the frame index is 49.
		Assert.Equal(300f + Mathf.Sin(0.15f * 49) * (30 - 49 * 0.3f), rect.anchoredPosition.x, 3);
		Assert.Equal(1f, image.color.a);
		gd.BattlePause = true;
		// The paused frames do not count. y rises 100 per 50 frames, reaching 300 after 100
		// unpaused frames with alpha 0.51, and the object is destroyed one frame later.
		Frames(30);
		gd.BattlePause = false;
		Frames(50);
		Assert.Equal(300f, rect.anchoredPosition.y);
		Assert.Equal(0.51f, image.color.a, 4);
		Assert.True(enemy != null);
		Frames(1);
		Assert.True(enemy == null);
	}

	[Fact]
	public void WinShowsWordsFlashAndFallingCoins()
	{
		GlobalData gd = Battle();
		GameEndEffect end = Find<GameEndEffect>("Canvas/GameEndEffect");
		gd.game_result_flag = 1;
		gd.gameEndFlag = true;
		// EffectStart returns 0.5 for a win and 1.5 for a loss.
		Assert.Equal(0.5f, end.EffectStart());
		Frames(1, 0.05f);
		Assert.True(end.word1.activeSelf);
		Assert.False(end.word2.activeSelf);
		Assert.Equal("win_text_01", end.word1.GetComponent<Image>().sprite.name);
		// word1 starts at double scale and is back to 1 by the end of the flash cycle.
		Assert.Equal(Vector3.one * 2, end.word1.transform.localScale);

		string flashes = "";
		for (int i = 0; i < 12; i++) {
			Sprite before = end.flash.sprite;
			Frames(1, 0.06f);
			if (end.flash.sprite != before) flashes += end.flash.sprite.name + " ";
		}
		// The flash steps through light_01 to light_05 and wraps round to light_01.
		Assert.Equal("light_01 light_02 light_03 light_04 light_05 light_01 ", flashes);
		Assert.Equal(Vector3.one, end.word1.transform.localScale);
		Assert.True(end.word3.activeSelf);
		Assert.False(end.word4.activeSelf);
		Frames(10, 0.06f);
		Assert.True(end.word4.activeSelf);
		Frames(5, 0.05f);
		Assert.True(end.word1.transform.localScale.x > 1.1f); // pulses once word4 is in

		CoinEffect[] coins = end.back.GetComponentsInChildren<CoinEffect>();
		Assert.NotEmpty(coins);
		Assert.Equal("coin", coins[0].GetComponent<Image>().sprite.name);
		Frames(40, 0.05f);
		// Coins are destroyed once they fall below the screen.
		Assert.True(coins[0] == null); // fell below the screen
		end.HideWords();
		Assert.False(end.word1.activeSelf || end.word2.activeSelf || end.word3.activeSelf || end.word4.activeSelf);

		gd.effect_switch = 0; // no new coins; the falling ones go
		Frames(40, 0.05f);
		Assert.Empty(end.back.GetComponentsInChildren<CoinEffect>());
	}

	[Fact]
	public void LossSlidesTheBackdropThenShowsTheWords()
	{
		GlobalData gd = Battle();
		GameEndEffect end = Find<GameEndEffect>("Canvas/GameEndEffect");
		gd.gameEndFlag = true;
		Assert.Equal(1.5f, end.EffectStart());
		RectTransform back = end.loseBack.GetComponent<RectTransform>();
		// The loss backdrop slides to y 185 after 0.5 s and to 0 at 1.5 s, when the words start.
		Frames(1, 0.5f);
		Assert.Equal(185f, back.anchoredPosition.y, 3);
		Assert.False(end.word1.activeSelf);
		Frames(2, 0.5f);
		Assert.Equal(0f, back.anchoredPosition.y);
		Assert.True(end.word1.activeSelf);
		Assert.Equal("lose_text_01", end.word1.GetComponent<Image>().sprite.name);
		Frames(8, 0.1f);
		Assert.True(end.word4.activeSelf);
		// A loss shows no flash and no coins.
		Assert.False(end.flash.gameObject.activeSelf);
		Assert.Empty(end.back.GetComponentsInChildren<CoinEffect>());
	}

	[Fact]
	public void BombEffectEndRaisesItsHandler()
	{
		Battle();
		GameObject go = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Battle/F6Effect"));
		int raised = 0;
		go.GetComponent<F6Effect>().bomAnimeEnd = () => raised++;
		Frames(1);
		// BomAnimeEnd calls the assigned bomAnimeEnd handler once.
		go.GetComponent<F6Effect>().BomAnimeEnd();
		Assert.Equal(1, raised);
	}
}
