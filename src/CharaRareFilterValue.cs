/*
 * Rarity filter options with explicit values 0 to 2 in ascending order.
 */
using UnityEngine;

public enum CharaRareFilterValue
{
    // レアリティ
    ONE_TWO     = 0x0000,
    THREE       = 0x0001,
    FOUR        = 0x0002
};
