/*
 * Shows the dispatch home sprite, sized from its native size times a scale, and plays a short
 * grow-and-return pulse on request.
 */
using UnityEngine;

public class HomeDispatch : MonoBehaviour
{
    public UnityEngine.UI.Image animeSprite;

    public void Init(float scale)
    {
        this.animeSprite.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleBase, "base_4001", "1");
        this.animeSprite.SetNativeSize();

        RectTransform baseRectTrans = this.animeSprite.transform as RectTransform;

        Vector2 sizeDelta = baseRectTrans.sizeDelta;
        sizeDelta *= scale;
        baseRectTrans.sizeDelta = sizeDelta;
    }

    public void Animation()
    {
        // Resetting localScale first makes each pulse start from normal size even if an earlier
        // pulse is still running.
        this.animeSprite.transform.localScale = Vector3.one;
        MyTween.Add(this.animeSprite.gameObject, 0.2f, 0, MyTween.Loop.PING_PONG_ONCE).Scale(Vector3.one * 1.2f, null);
    }
}
