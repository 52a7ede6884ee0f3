/*
 * Runs the battle result display. EffectStart resets the words, picks win or lose sprites and
 * schedules a chain of Invoke calls that pop each word in at double scale and shrink it back.
 * While the game has ended with a nonzero result and effects are on, Update cycles flash sprites
 * and spawns falling coins. Once word4's pop tween has stopped, Update also starts looping pulses
 * on every word.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndEffect : MonoBehaviour
{
    public RectTransform back;
    public GameObject coinObj;
    public Image flash;
    public GameObject loseBack;
    public GameObject word1;
    public GameObject word2;
    public GameObject word3;
    public GameObject word4;

    public float interval = 0.1f;


    float time;
    float flashTimer;
    int flashCounter;
    MyTween wordLastTween;

    /// <summary>
    /// Returns the schedule delay plus 0.5: 0.5 for a win and 1.5 for a loss. On a loss, the lose
    /// banner slides from y 370 to 0 over one second before the words start.
    /// </summary>
    public float EffectStart()
    {
        Init();
        string resultName = string.Empty;
        float delay = 0f;
        if (GlobalData.Get().game_result_flag == 1)
        {
            loseBack.SetActive(false);
            resultName = "win";
            flash.gameObject.SetActive(true);
        }
        else
        {
            resultName = "lose";
            loseBack.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 370f);
            loseBack.SetActive(true);
            MyTween.Add(loseBack, 1f).Move2D(Vector2.zero);
            delay = 1f;
        }
        word1.GetComponent<Image>().sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleEffect, resultName + "_text_01");
        word2.GetComponent<Image>().sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleEffect, resultName + "_text_02");

        if (word3 != null)
			word3.GetComponent<Image>().sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleEffect, resultName + "_text_03");
        if (word4 != null)
			word4.GetComponent<Image>().sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleEffect, resultName + "_text_04");

        Invoke("Word1Animation", delay);
		return ( delay + 0.5f );
    }

    /// <summary>
    /// Removes leftover tweens on the first two words and resets their +20 and -20 offsets and
    /// their scale, so a second run starts from the same layout.
    /// </summary>
    void Init()
    {
        MyTween tween = word1.GetComponent<MyTween>();
        if (tween != null)
            Destroy(tween);
        tween = word2.GetComponent<MyTween>();
        if (tween != null)
            Destroy(tween);

        RectTransform rect = word1.transform as RectTransform;
        rect.anchoredPosition = new Vector2(20, 0);
        rect.localScale = Vector3.one;

        rect = word2.transform as RectTransform;
        rect.anchoredPosition = new Vector2(-20, 0);
        rect.localScale = Vector3.one;
    }

    void Word1Animation()
    {
        Vector3 v = word1.transform.localScale;
        word1.transform.localScale = v * 2;
        word1.SetActive(true);
        MyTween.Add(word1, 0.2f).Scale(v);
        // Each step waits 0.3 s, which leaves time for the 0.2 s shrink to finish before the next
        // word pops.
        Invoke("Word2Animation", 0.3f);
    }

    void Word2Animation()
    {
        Vector3 v = word2.transform.localScale;
        word2.transform.localScale = v * 2;
        word2.SetActive(true);
        // Without word3 the chain ends here.
        if (word3 != null)
        {
            MyTween.Add(word2, 0.2f).Scale(v);
            Invoke("Word3Animation", 0.3f);
        }
    }

    void Word3Animation()
    {
        Vector3 v = word3.transform.localScale;
        word3.transform.localScale = v * 2;
        word3.SetActive(true);
        MyTween.Add(word3, 0.2f).Scale(v);
        // word4 runs only when EffectStart gave it a sprite. Without that art the chain ends at
        // word3 and no looping pulse starts.
        if ((word4 != null) && (word4.GetComponent<Image>().sprite != null))
        {
            Invoke("Word4Animation", 0.3f);
        }
    }

    void Word4Animation()
    {
        Vector3 v = word4.transform.localScale;
        word4.transform.localScale = v * 2;
        word4.SetActive(true);
        // wordLastTween holds word4's tween; Update waits for it to finish before starting the
        // looping pulses.
        wordLastTween = MyTween.Add(word4, 0.2f).Scale(v);
    }

    void Update()
    {
        if (GlobalData.Get().effect_switch == 0) return;
        if (!GlobalData.Get().gameEndFlag) return;
        if (GlobalData.Get().game_result_flag == 0) return;

        flashTimer += Time.deltaTime;
        // Frames run from light_01 to light_05. The counter increments before the name is built
        // and wraps to 0 after 5, so the next frame is 01 again.
        if (flashTimer > 0.1f)
        {
            flashTimer = 0f;
            flashCounter++;
            flash.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleEffect, "light_" + flashCounter.ToString("D2"));
            flash.SetNativeSize();
            if (flashCounter >= 5)
            {
                flashCounter = 0;
            }
        }
        if ((wordLastTween != null) && (wordLastTween.enabled == false))
        {
            wordLastTween = null;
            MyTween.Add(word1, 0.5f, 0f, MyTween.Loop.PING_PONG_LOOP).Scale(Vector3.one * 1.5f);
            MyTween.Add(word2, 0.5f, 0f, MyTween.Loop.PING_PONG_LOOP).Scale(Vector3.one * 1.5f);
            if (word3 != null)
                MyTween.Add(word3, 0.5f, 0f, MyTween.Loop.PING_PONG_LOOP).Scale(Vector3.one * 1.5f);
            if (word4 != null)
                MyTween.Add(word4, 0.5f, 0f, MyTween.Loop.PING_PONG_LOOP).Scale(Vector3.one * 1.5f);
        }
        // Coin timing uses unscaled frame time, with one coin per interval (0.1 s by default).
        time += Time.deltaTime;

        if (time > interval)
        {
            time = 0;
            CreateCoinEffect();
        }
    }

    void CreateCoinEffect()
    {
        // The coin gets a random scale between 0.3 and 1.0 and a random x across the screen width.
        // With its pivot at zero, it starts 128 units up from its anchor under back.
        float size = Random.Range(0.3f, 1.0f);
        float anchorX = Random.Range(0.0f, Screen.width);


        GameObject obj = Instantiate(AssetManager.instance.GetAssetFromBundle<GameObject>("Prefabs/Battle/CoinEffect"));

        obj.transform.SetParent(back);
        obj.transform.localScale = Vector3.one * size;

        RectTransform rectTrans = obj.GetComponent<RectTransform>();
        rectTrans.pivot = Vector2.zero;

        rectTrans.anchoredPosition = new Vector2(anchorX, 128);
    }
    public void HideWords()
    {
        word1.SetActive(false);
        word2.SetActive(false);
        word3.SetActive(false);
        word4.SetActive(false);
    }
}
