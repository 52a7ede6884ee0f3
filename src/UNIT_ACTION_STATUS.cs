/// <summary>
/// ユニットの行動状態。UnitBaseSimple.SetState に int として渡す。
/// Values are fixed: staging data passes them as plain numbers (0 idle, 1 walk, 2 and 3 the
/// attack pair, 6 knockback, 7 dead). 4 and 5 are not used by the units here.
/// </summary>
public enum UNIT_ACTION_STATUS
{
    IDLE = 0,
    MOVE = 1,
    /// <summary>Wind-up pose before an attack.</summary>
    ATTACK_BEFORE = 2,
    ATTACK = 3,
    KNOCKBACK = 6,
    DEAD = 7,
}
