using UnityEngine;

/// <summary>
/// 拡張メソッド集。
/// </summary>
public static class ExtensionMethodUtil
{
    /// <summary>
    /// Returns the component of type T on the object, adding one first when there is none.
    /// </summary>
    public static T SafeGetComponent<T>(this GameObject go) where T : Component
    {
        T com = go.GetComponent<T>();
        if (com == null)
        {
            com = go.AddComponent<T>();
        }
        return com;
    }
}
