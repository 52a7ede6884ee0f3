using UnityEngine;

/// <summary>
/// オートモード。While IsAuto is on, tapping a sortie cell only shows the auto-mode text.
/// </summary>
public class AutoModeManager : MonoBehaviour
{
    public bool IsAuto;

    /** 「オートモード中」の表示 */
    public GameObject textAutoMode;

    /// <summary>
    /// Shows the text at full alpha, then fades it out over 0.2s after 1s.
    /// </summary>
    public void DispAutoModeText()
    {
        textAutoMode.SetActive(true);
        textAutoMode.SafeGetComponent<CanvasRenderer>().SetColor(Color.white);
        MyTween.Add(textAutoMode, 0.2f, 1.0f).FadeOut();
    }
}
