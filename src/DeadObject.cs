/*
 * Plays a death effect frame by frame. createObject places an instance at 0.8 scale and records
 * the side, and Start picks dead_02 for enemies and dead_01 otherwise. Update sways and lifts the
 * image for 100 unpaused frames and then destroys it, so the effect's length depends on frame
 * rate.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeadObject : MonoBehaviour
{
    private int animeCounter;
    private Image animeSprite;
    private int affiliat;
    private Vector2 pos;
    private Vector2 dis;
    void Start()
    {
        animeSprite = GetComponent<Image>();
        animeCounter = 0;
        if (affiliat == UnitBase.AFFILIAT_ENEMY)
        {
            animeSprite.sprite = SpriteManager.GetSprite(
                SpriteManager.Atlas.BattleEffect2, "dead_02");
        }
        else
        {
            animeSprite.sprite = SpriteManager.GetSprite(
                SpriteManager.Atlas.BattleEffect2, "dead_01");
        }
        pos = GetComponent<RectTransform>().anchoredPosition;
        dis = Vector2.zero;
    }

    void Update()
    {
        if (GlobalData.Get().BattlePause)
        {
            return;
        }
        if (animeSprite != null)
        {
            if (100 <= animeCounter)
            {
                Destroy(gameObject);
            }
            else if (50 <= animeCounter)
            {
                // The sway amplitude shrinks by 0.3 per frame, from 30 at frame 0 to 15 at frame
                // 50. Meanwhile y rises 2 units a frame, 200 in all.
                dis.x = Mathf.Sin(0.15f * animeCounter) * (30 - animeCounter * 0.3f);
                dis.y += 2;

                GetComponent<RectTransform>().anchoredPosition = pos + dis;
                // Alpha fades by 0.01 per frame, from 1 at frame 50 to 0.51 at frame 99, the last
                // frame before destruction.
                animeSprite.color = new Color(1,1,1, 1-(animeCounter - 50)*0.01f);
                animeCounter++;
            }
            else
            {
                dis.x = Mathf.Sin(0.15f * animeCounter) * (30 - animeCounter * 0.3f);
                dis.y += 2;

                GetComponent<RectTransform>().anchoredPosition = pos+dis;
                animeCounter++;
            }
        }
    }

    public static DeadObject createObject(Vector2 _v, Transform _parent,int affiliat)
    {
        GameObject prefab = AssetManager.instance.GetAssetFromBundle<GameObject>("Prefabs/Battle/DeadObject");
        GameObject go = Instantiate(prefab);
        go.transform.SetParent(_parent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one* 0.8f;
        go.GetComponent<RectTransform>().anchoredPosition = _v;
        DeadObject deadObject = go.GetComponent<DeadObject>();
        deadObject.affiliat = affiliat;

        return deadObject;
    }
}
