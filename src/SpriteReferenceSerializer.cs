/*
 * Resolves a sprite from a name of the form path@atlas and assigns it to the Image on the same
 * object when BindeSprite is called. If the name is empty or there is no Image, the component
 * destroys itself instead.
 */
using UnityEngine;

/// <summary>
/// スプライト管制用コンポーネント
/// 使うときはアタッチして
/// スプライト名 + "@" + アトラスが含まれるファイル名
/// を左側の文字列に入れる
/// </summary>
public class SpriteReferenceSerializer : MonoBehaviour
{
    public string ExpectSpriteName;
    private UnityEngine.UI.Image mImage;

    public void BindeSprite()
    {
        if (ExpectSpriteName == string.Empty)
        {
            Destroy(this);
            return;
        }

        mImage = GetComponent<UnityEngine.UI.Image>();

        if (mImage == null)
        {
            Destroy(this);
            return;
        }

        var l_stringArray = ExpectSpriteName.Split('@');
        string l_atlasPath = l_stringArray[0];

        if (l_stringArray[0].Contains("sprites/") || l_stringArray[0].Contains("Sprites/"))
        {
            // Removing textures folder path
            l_atlasPath = l_atlasPath.Remove(0, l_stringArray[0].IndexOf("/") + 1);
        }

        if (l_atlasPath.Contains("/"))
        {
            // Removing sprite name
            l_atlasPath = l_atlasPath.Remove(l_atlasPath.LastIndexOf("/") + 1);
        }
        else
        {
            l_atlasPath = string.Empty;
        }

        // Example: "Sprites/ui/icon@atlas" loses the leading "Sprites/", keeps the folder "ui/"
        // and gains the part after '@', giving atlas path "ui/atlas" and sprite name "icon"; a
        // left part with no slash gives just "atlas".
        l_atlasPath += l_stringArray[1];

        string l_spriteName = l_stringArray[0].Substring(l_stringArray[0].LastIndexOf("/") + 1);

        mImage.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.None, l_spriteName, l_atlasPath);
    }
}
