/*
 * Spawns UI prefabs through the asset loader, calls their setters as their lists would, and checks
 * the bound sprites, colors, active flags and texts. Expected sprites are loaded from Resources
 * and compared with Assert.Same, so a pass means the component took that exact asset. The list
 * cell test also restarts to check that the unlocked set is read from PlayerPrefs and saved back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Unit cells and icons spawned as the host's spawn does (a blank prefab through the asset loader) and called as
/// their lists would; sprite binding and localized labels.
/// </summary>
public class UnitCellTests : GameTest
{
	[Fact]
	public void ListCellShowsThePortraitAndLocksUnitsThePlayerHasNotUnlocked()
	{
		CharaListCell cell = Spawn<CharaListCell>("CharaListCell");
		Image portrait = cell.charaListButton.GetComponent<Image>();

		// SetData reports whether the unit is unlocked. The expected portraits put group plus one
		// in the thousands and id plus one below it, so unit 4 of group 0 is chara_1005 and unit
		// 130 of group 1 is chara_2131.
		Assert.True(cell.SetData(4, 0), "a new game has the first six allies");
		Assert.Same(SpriteAt("Sprites/CharaList_1_1/chara_1005_l"), portrait.sprite);
		Assert.False(cell.lockImage.activeSelf);
		Assert.True(cell.charaListButton.interactable);

		Assert.False(cell.SetData(130, 1));
		Assert.Same(SpriteAt("Sprites/CharaList_2_2/chara_2131_l"), portrait.sprite);
		Assert.True(cell.lockImage.activeSelf);
		Assert.False(cell.charaListButton.interactable);

		// The unlocked units are the player's saved data: read back on the next start and saved again.
		PlayerPrefs.SetString("unit_open", "{\"1\":[130]}");
		// The first restart reads the preset unlock. Saving and restarting again checks that the
		// value survives a save and reload.
		Restart();
		GlobalData.Get().GameDataSave();
		Restart();
		Assert.True(cell.SetData(130, 1));
		Assert.False(cell.lockImage.activeSelf);
		// Unit 4 is now locked, so the saved set replaces the new game's unlocks rather than
		// adding to them.
		Assert.False(cell.SetData(4, 0));
	}

	[Fact]
	public void GachaCellShowsTheDrawAndATapOpensTheUnitsDetail()
	{
		Load("Title");
		GachaUnitCell cell = Spawn<GachaUnitCell>("GachaUnitCell");

		cell.SetData(6, 1, 3, true, 1);
		Assert.Same(SpriteAt("Sprites/CharaCircle_2_1/chara_2007_c"), cell.UnitImage.sprite);
		Assert.True(cell.NewIcon.activeSelf);
		// The fourth argument drives NewIcon. Here the values 4 and 3 are expected back as
		// raritystar_04 and AttackTypeIcon3.
		cell.SetData(130, 1, 4, false, 3);
		Assert.Same(SpriteAt("Sprites/CharaCircle_2_2/chara_2131_c"), cell.UnitImage.sprite);
		Assert.Same(SpriteAt("Sprites/Team/raritystar_04"), cell.RareImage.sprite);
		Assert.Same(SpriteAt("Sprites/common_icon/AttackTypeIcon3"), cell.TypeImage.sprite);
		Assert.False(cell.NewIcon.activeSelf);

		// The tap opens the level-up modal under ModalCanvas, filled from the last SetData.
		cell.OnTap_Button();
		ModalCharaLevelUp modal = Find<ModalCharaLevelUp>("ModalCanvas/ModalCharaLevelUp(Clone)");
		Assert.Equal("Mushroom Kid", modal.unitName.text);
		Assert.Same(SpriteAt("Sprites/Team/raritystar_04"), modal.rarity.sprite);
		Assert.Same(SpriteAt("Sprites/common_icon/AttackTypeIcon3"), modal.attackType.sprite);
	}

	[Fact]
	public void CharaImageGraysTheUnitsThePlayerHasNotUnlocked()
	{
		Load("Title");
		CharaImage open = Spawn<CharaImage>("CharaImage");
		open.CharaImageCreate(new UnitData(4, 0));
		Assert.Same(SpriteAt("Sprites/CharaCircle_1_1/chara_1005_c"), Child(open, "chara_Image").sprite);
		Assert.Same(SpriteAt("Sprites/common_icon/AttackTypeIcon2"), Child(open, "move_Type_Image").sprite);
		Assert.Equal(Color.white, Child(open, "chara_Image").color);
		Assert.Equal(Color.white, Child(open, "move_Type_Image").color);

		CharaImage locked = Spawn<CharaImage>("CharaImage");
		locked.CharaImageCreate(new UnitData(130, 1));
		Assert.Same(SpriteAt("Sprites/CharaCircle_2_2/chara_2131_c"), Child(locked, "chara_Image").sprite);
		// A locked unit grays both the portrait and its type icon, while an unlocked one keeps
		// them white.
		Assert.Equal(Color.gray, Child(locked, "chara_Image").color);
		Assert.Equal(Color.gray, Child(locked, "move_Type_Image").color);
	}

	[Fact]
	public void AbilityIconTakesItsSpritesAndIsDestroyedWhenItBecomesInvisible()
	{
		AbilityIcon icon = Spawn<AbilityIcon>("AbilityIcon");
		Image image = Child(icon, "icon_Image");
		icon.AbilitySpriteCreate(3);
		Assert.Same(SpriteAt("Sprites/team/ability_icon/ability_icon_3"), image.sprite);
		// All three setters write to the same icon_Image, so each call replaces the previous
		// sprite.
		icon.AttackTypeSpriteCreate(SpriteAt("Sprites/common_icon/AttackTypeIcon2"));
		Assert.Same(SpriteAt("Sprites/common_icon/AttackTypeIcon2"), image.sprite);
		icon.MoveTypeSpriteCreate(SpriteAt("Sprites/common_icon/AttackTypeIcon1"));
		Assert.Same(SpriteAt("Sprites/common_icon/AttackTypeIcon1"), image.sprite);

		GameObject go = icon.gameObject;
		go.SetActive(false);
		Frames(1);
		// Unity's overloaded == reports a destroyed object as null even though the reference
		// remains.
		Assert.True(go == null, "the whole icon object is destroyed");
	}

	[Fact]
	public void SpriteReferenceBindsTheSpriteBeforeTheAtlasOrRemovesItself()
	{
		// The battle's coin, "Sprites/Battle/coin@battle_effect", binds on Start.
		Image coin = Spawn<Image>("Prefabs/Battle/CoinEffect");
		Frames(1);
		Assert.Same(SpriteAt("Sprites/Battle/battle_effect/coin"), coin.sprite);

		SpriteReferenceSerializer bound = Spawn<SpriteReferenceSerializer>("SpriteReferenceSerializer");
		// The part after @ is inserted as a folder just before the sprite name, so ui/icon@atlas
		// loads Sprites/ui/atlas/icon and icon@atlas loads Sprites/atlas/icon.
		bound.ExpectSpriteName = "ui/icon@atlas";
		bound.BindeSprite();
		Assert.Same(SpriteAt("Sprites/ui/atlas/icon"), bound.GetComponent<Image>().sprite);
		bound.ExpectSpriteName = "icon@atlas";
		bound.BindeSprite();
		Assert.Same(SpriteAt("Sprites/atlas/icon"), bound.GetComponent<Image>().sprite);

		SpriteReferenceSerializer empty = Spawn<SpriteReferenceSerializer>("SpriteReferenceSerializer");
		empty.ExpectSpriteName = string.Empty;
		empty.BindeSprite();
		SpriteReferenceSerializer noImage = new GameObject("NoImage").AddComponent<SpriteReferenceSerializer>();
		noImage.ExpectSpriteName = "icon@atlas";
		noImage.BindeSprite();
		GameObject emptyGo = empty.gameObject, noImageGo = noImage.gameObject;
		Frames(1);
		// An empty name or a missing Image makes the component remove itself within a frame, and
		// the empty case leaves the sprite unset.
		Assert.True(empty == null && noImage == null, "the component is removed");
		Assert.False(emptyGo == null || noImageGo == null, "its object stays");
		Assert.Null(emptyGo.GetComponent<Image>().sprite);
	}

	[Fact]
	public void LocalizedLabelShowsItsTextIdsDescriptionWhenItWakes()
	{
		Load("Title");
		Load("Battle");
		Find<AutoModeManager>("Canvas/AutoModeManager").DispAutoModeText();
		Assert.Equal("Auto Mode Enabled", Find<Text>("Canvas/TextAutoMode").text);
	}

	/// <summary>The prefab at path instantiated as the host's spawn does, and its component T.</summary>
	private static T Spawn<T>(string path) where T : Component
	{
		// The cast is needed because Instantiate returns Object here. GetComponent gives null if
		// the prefab lacks T.
		return ((GameObject)Object.Instantiate(AssetManager.instance.GetAssetFromBundle<GameObject>(path))).GetComponent<T>();
	}

	/// <summary>The one sprite asset at that Resources path.</summary>
	private static Sprite SpriteAt(string path)
	{
		// Loading a path again yields the same asset object, which is what makes the Assert.Same
		// checks work.
		return Resources.Load<Sprite>(path);
	}

	private static Image Child(Component owner, string name)
	{
		// transform.Find returns null for a missing child, so a wrong name fails with a
		// NullReferenceException.
		return owner.transform.Find(name).GetComponent<Image>();
	}
}
