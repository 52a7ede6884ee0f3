/*
 * Moves a coin image straight down at 600 units per second of unscaled frame time. The coin is
 * destroyed once it falls 128 units below the negative screen height.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinEffect : MonoBehaviour {

	Vector2 pos;
    SpriteReferenceSerializer mSprite;

    float speed = 600;

    void Start()
	{
        mSprite = GetComponent<SpriteReferenceSerializer>();
        mSprite.BindeSprite();

        pos = GetComponent<RectTransform>().anchoredPosition;
	}

    void Update () {

        pos = new Vector2(pos.x, pos.y - Time.deltaTime * speed);

        GetComponent<RectTransform>().anchoredPosition = pos;
        if(pos.y < -Screen.height-128)
	    {
	        Destroy(gameObject);
	    }
	}
}
