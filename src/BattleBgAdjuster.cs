using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背景画像を画面に合わせる。
/// </summary>
public class BattleBgAdjuster : MonoBehaviour
{
    /// <summary>
    /// Sizes the Image to its sprite, scales it evenly so it covers the whole screen, and places
    /// it at offset. For example, a 1024x512 sprite on a 1136x640 screen is scaled by 1.25.
    /// </summary>
    public void Adjust(Vector2 offset)
    {
        RectTransform rectTrans = transform as RectTransform;
        GetComponent<Image>().SetNativeSize();
        Vector2 size = rectTrans.sizeDelta;
        float scale = Mathf.Max(Screen.width / size.x, Screen.height / size.y);
        rectTrans.localScale = Vector3.one * scale;
        rectTrans.anchoredPosition = offset;
    }
}
