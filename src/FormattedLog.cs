/*
 * Writes tagged messages to the Unity console: Log picks a prefix from Tag, prepends it to the
 * format string and passes the result with the arguments to Debug.LogFormat. LogScene and
 * LogAssetBundles are shortcuts that call Log with a fixed tag.
 */
using UnityEngine;

/// <summary>
/// ロギング用のタグ付け
/// </summary>
public static class FormattedLog
{
    public enum Tag
    {
        ASSETBUNDLE,
        NETWORK,
        SCENE
    }

    public static void LogScene(string iLog, params object[] iObjects)
    {
        Log(Tag.SCENE, iLog, iObjects);
    }

    public static void LogAssetBundles(string iLog, params object[] iObjects)
    {
        Log(Tag.ASSETBUNDLE, iLog, iObjects);
    }

    public static void Log(Tag iTag, string iLog, params object[] iObjects)
    {
        string l_tag = string.Empty;
        switch (iTag)
        {
            case Tag.ASSETBUNDLE:
                l_tag = "[Bundles:g]";
                break;
            case Tag.NETWORK:
                l_tag = "[Network:c]";
                break;
            case Tag.SCENE:
                l_tag = "[Scene]";
                break;
        }

        // The prefix is added before formatting, so {0}-style placeholders in iLog still line up
        // with iObjects; a Tag value the switch does not list gets an empty prefix.
        iLog = l_tag + iLog;
        Debug.LogFormat(iLog, iObjects);
    }
}
