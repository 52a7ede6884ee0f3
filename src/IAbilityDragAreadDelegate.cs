using UnityEngine;

/// <summary>
/// ドラッグエリアに影響があたえられたらコールさせるコールバック関数群
/// </summary>
public interface IAbilityDragAreadDelegate
{
    /// <summary>
    /// 指の動きに反応して実行してくれます
    /// </summary>
    /// <param name="position"></param>
    void OnChangePointer(Vector2 position);

    /// <summary>
    /// エリア外に指が移動したら実行してくれます
    /// </summary>
    void OnExitPointer();
}
