/*
 * Attack-type filter options, numbered 1 to 3 rather than from 0.
 */
using UnityEngine;

public enum CharaAttackTypeFilterValue
{
    Normal      = 0x0001,
    Flying      = 0x0002,
    Antiair     = 0x0003,
}
