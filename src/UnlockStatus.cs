/*
 * Unlock states with explicit values 1 to 3, so 0 matches none.
 */
using UnityEngine;

// 解放状態
public enum UnlockStatus
{
    LOCK = 0x01,
    STANDBY = 0x02,
    UNLOCK = 0x03,
}
