/*
 * Character group filter options numbered 0 to 5, with OTHER set apart at -1.
 */
using UnityEngine;

public enum CharaGroupFilterValue
{
    OSO     = 0x0000,
    KARA    = 0x0001,
    CHORO   = 0x0002,
    ICHI    = 0x0003,
    JUSHI   = 0x0004,
    TODO    = 0x0005,

    OTHER   = -1,
}
