/*
 * On Awake, replaces the text of a Text component on the same object with the description of the
 * TextID chosen in ID; with no Text component it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalTextSetting : MonoBehaviour
{
    private Text m_TextComponent = null;

    public TextID ID;

    private void Awake()
    {
        // Textを取得し言語設定に変更
        m_TextComponent = this.GetComponent<Text>();

        if (m_TextComponent != null)
        {
            m_TextComponent.text = StringEnum.GetDescription(ID);
        }
    }
}
