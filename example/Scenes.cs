using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene and prefab recipes the game loads, in place of the engine's scene and prefab files: each scene is
/// a 1136x640 "Canvas" holding the objects its scripts reference, art as blank placeholders. A scene is built
/// under an inactive canvas and activated at the end, so Awake runs once every reference is in place.
/// </summary>
public static class Scenes
{
	/// <summary>Registers every scene and prefab recipe (call after Engine.Reset()).</summary>
	public static void Register()
	{
		Engine.RegisterScene("Title", Title);
		Engine.RegisterScene("Battle", Battle);
		Engine.RegisterScene("DispatchResult", DispatchResult);
		Engine.RegisterScene("Map", Map);
		Engine.RegisterScene("Room", Room);

		// CoinEffect binds its sprite from a SpriteReferenceSerializer, which a blank prefab does not have.
		Engine.RegisterPrefab("Prefabs/Battle/CoinEffect", () => {
			GameObject go = new GameObject("CoinEffect");
			go.AddComponent<Image>();
			go.AddComponent<SpriteReferenceSerializer>().ExpectSpriteName = "Sprites/Battle/coin@battle_effect";
			go.AddComponent<CoinEffect>();
			return go;
		});
		// The bomb cut-in effect, without the optional sprite loader (F6Effect checks it for null).
		Engine.RegisterPrefab("Prefabs/Battle/F6Effect", () => {
			GameObject go = new GameObject("F6Effect");
			go.AddComponent<Image>();
			go.AddComponent<F6Effect>();
			return go;
		});
		// The battle's dialogs as their prefabs hold them: the lose dialog's buttons are Buttons and its continue
		// text waits for a watched video; the result's video button, event points and shadows start hidden.
		Engine.RegisterPrefab("Prefabs/Modal/ModalBattleLose", () => Modal<ModalBattleLose>(m => {
			Array.ForEach(new[] { m.storeCoinBtn, m.movieBtn, m.continueBtn, m.noBtn }, b => b.AddComponent<Button>());
			m.continueText.SetActive(false);
		}));
		Engine.RegisterPrefab("Prefabs/Modal/ModalBattleResult", () => Modal<ModalBattleResult>(m => Hide(m.ButtonAdView.gameObject,
			m.eventPoint.gameObject, m.eventPointLabel, m.image_shadow_ally_.gameObject, m.image_shadow_enemy_.gameObject)));
	}

	/// <summary>The game's start: the TitleSceneManager loads the master data and makes GameStrings.</summary>
	private static void Title()
	{
		GameObject canvas = Canvas();
		Add<TitleSceneManager>("TitleSceneManager", canvas.transform);
		canvas.SetActive(true);
	}

	/// <summary>The battle: its main object (GlobalData.gameMain), the unit manager (GlobalData.uManager) with the
	/// enemy home, the row of sortie cells, the progress alert, the end effect and the auto mode.</summary>
	private static void Battle()
	{
		GameObject canvas = Canvas();
		Transform root = canvas.transform;
		BattleMain battleMain = Add<BattleMain>("BattleMain", root);

		UnitManager unitManager = Add<UnitManager>("UnitManager", root);
		unitManager.allyParent = Node("Units", root, 0f, 0f, 1136f, 640f).transform;
		unitManager.homeObjectEnemy = Add<UnitBase>("HomeEnemy", root, 980f, 200f, 300f, 300f);
		unitManager.homeObjectEnemy.unitData = GlobalData.Get().GetUnitData(0, UnitBaseData.KIND_OBJECT_ENEMY);
		unitManager.textSortieLimit = Add<Text>("TextSortieLimit", root, 568f, 400f).gameObject;
		unitManager.textSortieLimit.AddComponent<LocalTextSetting>().ID = TextID.BATTLE_TEXTSORTIELIMIT;
		unitManager.textSortieLimit.SetActive(false);

		AutoModeManager autoMode = Add<AutoModeManager>("AutoModeManager", root, 1060f, 600f);
		autoMode.textAutoMode = Add<Text>("TextAutoMode", root, 568f, 400f).gameObject;
		autoMode.textAutoMode.AddComponent<LocalTextSetting>().ID = TextID.BATTLE_TEXTAUTOMODE;
		autoMode.textAutoMode.SetActive(false);

		Transform cells = Node("SortieCells", root, 0f, 0f, 1136f, 120f).transform;
		for (int i = 0; i < GlobalData.Get().SORTIE_UNIT_MAX; i++) {
			BattleSortieCell cell = Add<BattleSortieCell>("SortieCell" + (i + 1), cells, 58f + i * 102f, 60f, 100f, 100f);
			cell.autoModeManager = autoMode;
			Engine.FillReferences(cell);
		}

		BattleProgressAlert alert = Add<BattleProgressAlert>("BattleProgressAlert", root, 568f, 320f, 1136f, 640f);
		Engine.FillReferences(alert);
		alert.transform.Find("list_images_").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);

		GameEndEffect endEffect = Add<GameEndEffect>("GameEndEffect", root, 568f, 320f, 1136f, 640f);
		Engine.FillReferences(endEffect);
		Hide(endEffect.flash.gameObject, endEffect.loseBack, endEffect.word1, endEffect.word2, endEffect.word3, endEffect.word4);

		canvas.SetActive(true);
		GlobalData.Get().gameMain = battleMain;
		GlobalData.Get().uManager = unitManager;
	}

	/// <summary>The dispatch result: background, effect panel, home, sun, unit lanes, cannon animator, end
	/// effect, and the fade canvas whose zoom image (inactive) FadeManager holds.</summary>
	private static void DispatchResult()
	{
		GameObject canvas = Canvas();
		Transform root = canvas.transform;
		Image back = Add<Image>("BackImage", root, 568f, 320f, 1136f, 640f);
		back.gameObject.AddComponent<BattleBgAdjuster>();

		HomeDispatch home = Add<HomeDispatch>("Home", root, 100f, 150f, 300f, 300f);
		home.animeSprite = Add<Image>("AnimeSprite", home.transform);
		SunDispatch sun = Add<SunDispatch>("Sun", root, 900f, 700f, 128f, 128f);
		Transform[] lanes = new Transform[3];
		for (int i = 0; i < lanes.Length; i++) lanes[i] = Node("UnitParent" + i, root, 0f, 130f + i * 20f, 1136f, 100f).transform;
		Animator cannon = Node("ParentsCannon", root, 300f, 250f).AddComponent<Animator>();
		Transform effectPanel = Node("EffectPanel", root, 568f, 320f, 1136f, 640f).transform;

		DispatchResultEndEffect endEffect = Add<DispatchResultEndEffect>("EndEffect", root, 568f, 320f, 1136f, 640f);
		Engine.FillReferences(endEffect);
		Hide(endEffect.flash.gameObject, endEffect.loseBack, endEffect.word1, endEffect.word2, endEffect.word3, endEffect.gameObject);

		DispatchResultSceneManager manager = Add<DispatchResultSceneManager>("DispatchResultSceneManager", root);
		manager.mBackImage = back;
		manager.mEffectPanel = effectPanel;
		manager.mUnitParents = lanes;
		manager.mEndEffect = endEffect;
		manager.mHome = home;
		manager.mSun = sun;
		manager.mParentsCannon = cannon;

		FadeCanvas();
		canvas.SetActive(true);
	}

	/// <summary>The map's movie button (hidden until a walker reveals it, with its appear animation), made by
	/// MapMovieButtonManager.Create as the map does.</summary>
	private static void Map()
	{
		GameObject canvas = Canvas();
		Transform parent = Node("UnitParent", canvas.transform, 0f, 0f, 1136f, 640f).transform;
		GameObject movieButton = MovieButton(canvas.transform, 600f, 450f);
		Animation anim = movieButton.AddComponent<Animation>();
		anim.clip = anim.GetClip("MovieButton");
		movieButton.AddComponent<Button>();
		movieButton.SetActive(false);
		canvas.SetActive(true);
		MapMovieButtonManager.Create(parent, movieButton);
	}

	/// <summary>The room: RoomSceneManager with its series view, UI (pocket money, rare oden, mother, camera,
	/// movie button, hidden until RoomMovieButtonManager shows it) and camera fade.</summary>
	private static void Room()
	{
		GameObject canvas = Canvas();
		Transform root = canvas.transform;
		RoomSeriesView seriesView = Add<RoomSeriesView>("SeriesView", root, 568f, 320f, 1136f, 640f);
		seriesView.mBgImage = Add<Image>("BgImage", seriesView.transform, 0f, 0f, 1136f, 640f);
		seriesView.mUnitParent = Node("Units", seriesView.transform, -568f, -320f, 1136f, 640f).transform;

		RoomSceneManager manager = Add<RoomSceneManager>("RoomSceneManager", root);
		manager.seriesView = seriesView;
		manager.mUIParent = Node("UI", root, 568f, 320f, 1136f, 640f);
		Transform ui = manager.mUIParent.transform;
		manager.mUIMother = Add<Image>("Mother", ui, -450f, 150f).gameObject;
		manager.mUIMotherEmotion = Add<Image>("Emotion", manager.mUIMother.transform, 0f, 80f).gameObject;
		manager.mUIMotherEmotion.SetActive(false);
		manager.mUICamera = Add<Image>("ButtonCamera", ui, 500f, 250f).gameObject;
		manager.mUICamera.SetActive(false);
		manager.mPocketMoney = Add<PocketMoney>("PocketMoney", ui, -400f, 270f, 300f, 80f);
		Engine.FillReferences(manager.mPocketMoney);
		manager.mGiftRareOden = Add<GiftRareOden>("GiftRareOden", ui, 450f, -230f);
		Engine.FillReferences(manager.mGiftRareOden);
		manager.mGiftRareOden.mNeedText.gameObject.SetActive(false);
		manager.mMovieButtonObj = MovieButton(ui, 300f, 250f);
		manager.mMovieButtonObj.SetActive(false);
		manager.mCameraFade = Add<Image>("CameraFade", root, 568f, 320f, 1136f, 640f).GetComponent<CanvasRenderer>();

		FadeCanvas();
		canvas.SetActive(true);
	}

	// ---- building blocks ----

	/// <summary>The scene's inactive 1136x640 root; the recipe activates it when done.</summary>
	private static GameObject Canvas()
	{
		GameObject canvas = new GameObject("Canvas");
		canvas.SetActive(false);
		((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		return canvas;
	}

	/// <summary>The fade canvas: FadeManager holding its zoom image, inactive (no fade in progress).</summary>
	private static void FadeCanvas()
	{
		GameObject fadeCanvas = new GameObject("FadeCanvas");
		fadeCanvas.SetActive(false);
		GameObject zoom = Add<Image>("ImageZoom", fadeCanvas.transform, 0f, 0f, 1136f, 640f).gameObject;
		zoom.SetActive(false);
		fadeCanvas.AddComponent<FadeManager>().zoomImage = zoom;
		fadeCanvas.SetActive(true);
	}

	/// <summary>A movie button: a placeholder image on the button and a child image the animation plays on.</summary>
	private static GameObject MovieButton(Transform parent, float x, float y)
	{
		GameObject button = Add<Image>("MovieButton", parent, x, y).gameObject;
		Add<Image>("Image", button.transform);
		return button;
	}

	/// <summary>A child of parent at (x, y) of the given size.</summary>
	private static GameObject Node(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent, false);
		RectTransform rect = (RectTransform)go.transform;
		rect.anchoredPosition = new Vector2(x, y);
		rect.sizeDelta = new Vector2(w, h);
		return go;
	}

	/// <summary>A node carrying T (and a placeholder Image, unless T is itself a graphic).</summary>
	private static T Add<T>(string name, Transform parent, float x = 0f, float y = 0f, float w = 100f, float h = 100f) where T : Component
	{
		GameObject go = Node(name, parent, x, y, w, h);
		if (!typeof(Graphic).IsAssignableFrom(typeof(T))) go.AddComponent<Image>();
		return go.AddComponent<T>();
	}

	/// <summary>A dialog prefab: a root with an Image and T, its references filled as a blank prefab's, then set up.</summary>
	private static GameObject Modal<T>(Action<T> setup) where T : MonoBehaviour
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		go.AddComponent<Image>();
		T modal = go.AddComponent<T>();
		Engine.FillReferences(modal);
		setup(modal);
		go.SetActive(true);
		return go;
	}

	private static void Hide(params GameObject[] objects)
	{
		Array.ForEach(objects, go => go.SetActive(false));
	}
}
