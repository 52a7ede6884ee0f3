/*
 * Binds the assigned sprite references on Start. BomAnimeEnd forwards to the bomAnimeEnd callback
 * only when one is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class F6Effect : MonoBehaviour
{
    public delegate void BomCutInAnimeEnd();
    public BomCutInAnimeEnd bomAnimeEnd;

    public SpriteReferenceSerializer spriteRefLoad;

    void Start() {
        if (spriteRefLoad != null)
        {
            spriteRefLoad.BindeSprite();
        }
    }

    public void BomAnimeEnd()
    {
        if (bomAnimeEnd != null)
        {
            bomAnimeEnd();
        }
    }
}
