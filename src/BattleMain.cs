using UnityEngine;

/// <summary>
/// 戦闘本体。Registers itself as GlobalData.gameMain when created; holds the battle's own
/// values (our home, AP, the NEET gun) and the ability bonuses the result screen reads.
/// </summary>
public class BattleMain : MonoBehaviour
{
    /** AP レベルの初期値 */
    public const int AP_LEVEL_START = 1;

    /** true なら前列(上半分)の出撃枠が使える */
    public bool firstLineIsAbove;

    /** 味方拠点の HP */
    public int home_hp;
    public int home_hp_max;
    /** AP レベル */
    public int ap_level = AP_LEVEL_START;
    /** AP(GlobalData.battle_cost_point)の上限 */
    public int battle_cost_point_max;
    /** ニートガンのゲージ */
    public float neet_gun_gauge;
    public float neet_gun_gauge_max;

    /** 獲得コイン */
    public int get_money;

    public bool AbilityUpPointFlag;
    public bool AbilityUpCoinFlag;
    public int AbilityAddPoint;
    /** ポイント倍率(%)。100 で等倍 */
    public int AbilityMulRatePoint = 100;
    public int UnitHaveCountAbilitySmallUpCoin;
    public int UnitHaveCountAbilityMediumUpCoin;
    public int UnitHaveCountAbilityLargeUpCoin;
    public int UnitHaveCountAbilitySmallUpPoint;
    public int UnitHaveCountAbilityMediumUpPoint;
    public int UnitHaveCountAbilityLargeUpPoint;

    void Awake()
    {
        GlobalData.Get().gameMain = this;
    }

    /// <summary>
    /// Resumes a lost battle with our home at full HP, the AP level kept. A paid continue also
    /// fills AP and the NEET gun; a video continue leaves them as they were. The enemy keeps its
    /// state.
    /// </summary>
    public void Continue(bool paid)
    {
        GlobalData gd = GlobalData.Get();

        home_hp = home_hp_max;
        if (paid)
        {
            gd.battle_cost_point.Set(battle_cost_point_max);
            neet_gun_gauge = neet_gun_gauge_max;
        }

        gd.gameEndFlag = false;
        gd.game_result_flag = 0;
        gd.BattlePause = false;
    }
}
