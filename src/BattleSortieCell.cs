/*
 * Drives one unit-deployment button in battle. SetData loads the unit from the normal or rare
 * table, sizes a cooldown slider and sets the cost text and icons. Update refills the slider by
 * game-speed-scaled time and turns the button on or off by cooldown, available cost points and
 * which half of the sortie slots is active. SortieUnit spends the cost, spawns the ally through
 * the unit manager and restarts the cooldown. The interrupt-data pair saves and restores the
 * cell's id, kind, slot and slider value.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleSortieCell : MonoBehaviour
{
	public Button button;
	public Slider slider;
	public Text costText;
	public GameObject fill;
    public Image typeImage;

    [SerializeField] protected Selectable selectable_attack_type_;

    [SerializeField] protected Image image_coll_time_mask_;

    public AutoModeManager autoModeManager;

	bool initialize;

	/// <summary>
	/// unit_id stays -1 until SetData or a restore with a valid id, and Update does nothing while
	/// it is -1.
	/// </summary>
	int kind = -1;
	int unit_id = -1;
	int sortie_id;
	UnitData ud;
	public UnitData Unit { get { return ud; } }

	public void SetData(int kind, int unit_id, int sortie_id)
	{
        Debug.Log("SetData : " + kind + "    id : " + unit_id);
		if (!initialize)
			Initialize();
		this.kind = kind;
		this.unit_id = unit_id;
		this.sortie_id = sortie_id;
		if (kind == 0)
		{
			ud = GlobalData.Get().unit_data[unit_id];
		}
		else
		{
			ud = GlobalData.Get().rare_unit_data[unit_id];
		}
		int base_speed = BaseLvProductSpeed.Get(GlobalData.Get().base_lv[4]).product_speed;
		// Example: reproduct_speed 10 and product_speed 150 give a maximum of 15 with the value
		// starting at 10, so 5 game seconds remain. At product_speed 100 or less the cell is ready
		// at once, because the Unity slider clamps its value to the maximum.
		slider.maxValue = (float)ud.reproduct_speed * base_speed / 100f;
		slider.value = ud.reproduct_speed;
		costText.text = ud.cost.Get() + "AP";
		costText.gameObject.SetActive(true);
        typeImage.gameObject.SetActive(true);

        typeImage.sprite = 
            SpriteManager.GetSprite(SpriteManager.Atlas.None, "AttackTypeIcon" + (int)ud.attack_type, "common_icon");

        image_coll_time_mask_.sprite =
            SpriteManager.GetSprite(SpriteManager.Atlas.Battle, "chara_circle_gauge_" + (int)ud.attack_type);
    }

	private void Initialize()
	{
		if (initialize)
			return;
		fill.SetActive(false);
		costText.gameObject.SetActive(false);
		button.interactable = false;
        selectable_attack_type_.interactable = false;
        initialize = true;
	}

	void Update()
	{
		if (!initialize)
		{
			Initialize();
			return;
		}
		GlobalData gd = GlobalData.Get();
		if (gd.BattlePause || gd.gameEndFlag || unit_id == -1)
			return;
		if (slider.value < slider.maxValue)
		{
			slider.value += Time.deltaTime / gd.game_speed;
		}
		else if (fill.activeSelf)
		{
			fill.SetActive(false);
		}
		// Only half of the slots may deploy. With SORTIE_UNIT_MAX 10, integer division gives 5, so
		// ids up to 5 are active when firstLineIsAbove is set and ids above 5 are active
		// otherwise. Cells in the other half, and every cell when gameMain is null, are disabled.
		if (gd.gameMain == null || (gd.gameMain.firstLineIsAbove && (sortie_id > gd.SORTIE_UNIT_MAX / 2)) ||
			(!gd.gameMain.firstLineIsAbove && (sortie_id <= gd.SORTIE_UNIT_MAX / 2)))
		{
			
			if (button.interactable)
			{
				button.interactable = false;
                selectable_attack_type_.interactable = false;
			}
		}
		if (gd.battle_cost_point.GetUncheck() < ud.cost.GetUncheck() && button.interactable)
		{
			button.interactable = false;
            selectable_attack_type_.interactable = false;
        }
        else if (gd.battle_cost_point.GetUncheck() >= ud.cost.GetUncheck() && !button.interactable && slider.value >= slider.maxValue)
		{
			if (gd.gameMain != null && ((gd.gameMain.firstLineIsAbove && (sortie_id <= gd.SORTIE_UNIT_MAX / 2)) ||
			( ! gd.gameMain.firstLineIsAbove && (sortie_id > gd.SORTIE_UNIT_MAX/2))))
			{
				button.interactable = true;
                selectable_attack_type_.interactable = true;

                if (!gd.checkTutorialFlag(17))
				{
					gd.checkTutorialFlag(18);
				}
			}
		}
    }

	/// <summary>
	/// Readiness test that combines cost, the unit manager's ally limit and a full cooldown. Unlike
	/// SortieUnit, it checks the slider and has no side effects.
	/// </summary>
	public bool IsSortieUnit()
	{
		GlobalData gd = GlobalData.Get();
		if (gd.battle_cost_point.GetUncheck() < ud.cost.GetUncheck())
		{
			return false;
		}
		UnitManager um = gd.uManager;
		if (um.IsAllyCounterLimit())
		{
			return false;
		}
		if (slider.value < slider.maxValue)
		{
			return false;
		}
		return true;
    }

    public void TouchSortieCell()
    {
        if (autoModeManager.IsAuto)
        {
            autoModeManager.DispAutoModeText();
        }
        else
        {
            SortieUnit();
        }
    }

	public bool SortieUnit()
	{
		GlobalData gd = GlobalData.Get();
		SoundManager sm = SingletonMonoBehaviour<SoundManager>.Instance;

		if (gd.battle_cost_point.GetUncheck() < ud.cost.GetUncheck())
		{
			return false;
		}
		UnitManager um = gd.uManager;
		if (um.IsAllyCounterLimit())
		{
			um.textSortieLimit.SetActive(true);
			um.textSortieLimit.GetComponent<CanvasRenderer>().SetColor(Color.white);
			MyTween.Add(um.textSortieLimit, 0.2f, 1.0f).FadeOut();
			return false;
		}
		// Once past the checks, the ally counter, the spawn and the cost deduction happen
		// together. The button stays off until Update sees a full slider again.
		um.ally_counter++;
		sm.playSe(SoundManager.SE.BUTTON_OK);
		button.interactable = false;
        selectable_attack_type_.interactable = false;

        um.addUnitAlly(unit_id, kind, sortie_id);
		gd.battle_cost_point.Set(gd.battle_cost_point.GetUncheck() - ud.cost.GetUncheck());
		slider.value = 0;
		fill.SetActive(true);
		sm.playCharaVoice(SoundManager.VOICE.SORTIE, ud.group_id);
		return true;
	}

	public JSONObject getInterruptData()
    {
        JSONObject s = new JSONObject();
        s.AddField("uid", unit_id);
        s.AddField("kind", kind);
        s.AddField("sval", slider.value);
        s.AddField("sid", sortie_id);
        return s;
    }

    public void setInterruptData(JSONObject s)
    {
        unit_id = int.Parse(s.GetField("uid").print());
        kind = int.Parse(s.GetField("kind").print());
        sortie_id = int.Parse(s.GetField("sid").print());

        Button button = GetComponentInChildren<Button>();
        Image image = button.transform.GetComponent<Image>();
        if (unit_id < 0)
        {
            button.interactable = false;
            selectable_attack_type_.interactable = false;

            image.sprite =
                SpriteManager.GetSprite(SpriteManager.Atlas.CharaCircle, "chara_none_c", "_1_1");
        }
        else
        {
            Debug.Log("set slider   kind : " + kind + "   unit_id : " + unit_id);
            SetData(kind, unit_id, sortie_id);
            slider.value = float.Parse(s.GetField("sval").print());
            if (slider.value >= slider.maxValue)
                fill.SetActive(false);
            else
                fill.SetActive(true);
            
            // Example: kind 0 and unit_id 4 give the sprite name chara_1005_c with suffix _1_1.
            // The last number grows by one for each 100 ids.
            image.sprite =
                SpriteManager.GetSprite(
                    SpriteManager.Atlas.CharaCircle, "chara_" + (kind + 1) + (unit_id + 1).ToString("D3") + "_c", "_" + (kind + 1) + "_" + (unit_id / 100 + 1));
        }
    }
}
