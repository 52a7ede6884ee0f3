/*
 * Filter categories; with no explicit values they take 0, 1 and 2 in declaration order.
 */
using UnityEngine;

// キャラクターの絞込み条件の項目ID
public enum CharaFilterType
{
    RARE,
    CHARA_GROUP,
    ATTACK_TYPE
};
