using UnityEngine;

/// <summary>
/// 戦闘ユニット。affiliat values tell the sides apart (DeadObject picks its sprite by them).
/// </summary>
public class UnitBase : MonoBehaviour
{
    public const int AFFILIAT_ALLY = 0;
    public const int AFFILIAT_ENEMY = 1;

    public UnitData unitData;
}
