/*
 * Loads a sprite from Resources at Sprites/atlasName/spriteName; the result is null when nothing
 * is there.
 */
using UnityEngine;

/// <summary>
/// アトラス名(SpriteManager.GetAtlasName)とスプライト名でスプライトを読む。
/// </summary>
public static class SpriteLoader
{
	public static Sprite getSpriteFromAB(string atlasName, string spriteName)
	{
		return Resources.Load<Sprite>("Sprites/" + atlasName + "/" + spriteName);
	}
}
