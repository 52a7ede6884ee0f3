using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ユニットの頭上に出す感情アイコン。Shown by SetEmotion and hidden again after its time.
/// </summary>
public class Emotion : MonoBehaviour
{
    /// <summary>
    /// The value is the sprite number: EXCLAMATION_2 shows "emotion_17". Staging data passes
    /// these as plain numbers.
    /// </summary>
    public enum eType
    {
        EXCLAMATION_2 = 17,
        GOOD_2 = 18,
        BAD_2 = 19,
    }

    private float dispTime;

    /// <summary>
    /// Shows the icon for the given seconds. A new call replaces the icon and restarts the time.
    /// </summary>
    public void SetEmotion(Emotion.eType type, float time)
    {
        Image image = gameObject.SafeGetComponent<Image>();
        image.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.None, "emotion_" + ((int)type).ToString("D2"), "emotion");
        image.SetNativeSize();
        dispTime = time;
        gameObject.SetActive(true);
    }

    void Update()
    {
        dispTime -= Time.deltaTime;
        if (dispTime <= 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
