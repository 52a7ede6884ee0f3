/*
 * Plays the closing result banner of the dispatch scene: a slide-in background for failure
 * outcomes, a cycling flash for success outcomes, and one or two word images that pop in one after
 * another. EffectStart reads the result, resets the words through Init, loads sprites and
 * schedules Word1Animation with Invoke; Word1Animation may chain Word2Animation. Update then
 * advances the flash and, once the last word tween is finished, starts a looping pulse. isWord2,
 * myData and wordLastTween are the state these steps share.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ディスパッチ結果の終わりの演出
/// </summary>
public class DispatchResultEndEffect : MonoBehaviour 
{
	//バック
	public RectTransform back;
	//フラッシュ
	public Image flash;
	//フラッシュ間隔
	public float interval = 0.1f;


	//失敗バック
	public GameObject loseBack;
	//1行目
	public GameObject word1;
	//2行目
	public GameObject word2;
	//3行目
	public GameObject word3;



	private float time;
	private float flashTimer;
	private int flashCounter;
	private bool isWord3;
	private MyTween wordLastTween;
	private bool isWord2;
	/// <summary>
	/// Result captured in EffectStart so Init can read it; Init uses it, so it must be set first.
	/// </summary>
	private DispatchResultData.Data myData;




	/// <summary>
	/// 演出開始
	/// </summary>
	public float EffectStart()
	{
		var data = DispatchResultData.Get();
		myData = data;

		//準備
		if(data.IsGreat() || data.IsWorst())
		{
			// Two word images are used for the great and worst outcomes and one for the others.
			// For any other result isWord2 keeps its previous value.
			isWord2 = true;
		}
		else if(data.IsSuccess() || data.IsFailure())
		{
			isWord2 = false;
		}
		//初期化
		Init();

		//表示物
		string resultName = string.Empty;
		float delay = 0f;
		if(data.IsSuccess())
		{
			loseBack.SetActive(false);
			resultName = "success";
			flash.gameObject.SetActive(true);
		}
		else if(data.IsGreat())
		{
			loseBack.SetActive(false);
			resultName = "greatsuccess";
			flash.gameObject.SetActive(true);
		}
		else if(data.IsFailure())
		{
			resultName = "failure";
			flash.gameObject.SetActive(false);
			var trans = loseBack.GetComponent<RectTransform>();
			trans.anchoredPosition = new Vector2(0f, 370f);
			loseBack.SetActive(true);
			// The failure background starts 370 units above its resting place and slides down to
			// zero over one second; the word animation is delayed by that second.
			MyTween.Add(loseBack, 1.0f).Move2D(Vector2.zero);
			delay = 1.0f;
		}
		else
		{
			// Every result that is not success, great or failure takes this branch and uses the
			// "ebacle" sprite set.
			resultName = "ebacle";
			flash.gameObject.SetActive(false);
			var trans = loseBack.GetComponent<RectTransform>();
			trans.anchoredPosition = new Vector2(0f, 370f);
			loseBack.SetActive(true);
			MyTween.Add(loseBack, 1.0f).Move2D(Vector2.zero);
			delay = 1.0f;
		}

		//テキスト
		if(isWord2)
		{
			var image1 = word1.GetComponent<Image>();
			// Sprite names are built from the result name plus a line suffix, for example
			// "failure_text_01".
			image1.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.Mission, resultName+ "_text_01", "/dispatch_result");
			image1.SetNativeSize();
			var image2 = word2.GetComponent<Image>();
			image2.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.Mission, resultName+ "_text_02", "/dispatch_result");
			image2.SetNativeSize();
		}
		else
		{
			var image1 = word1.GetComponent<Image>();
			image1.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.Mission, resultName+ "_text_01", "/dispatch_result");
			image1.SetNativeSize();
		}

		Invoke("Word1Animation", delay);

		// Returns when the first word has appeared: 1.5 seconds for the two failure outcomes and
		// 0.5 for the success ones.
		return delay+0.5f;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init()
	{
		MyTween tween = null;

		//Word1
		tween = word1.GetComponent<MyTween>();
		// Removes any MyTween left from an earlier run so the pulse and pop tweens do not carry
		// over into a replay.
		if(tween != null)Destroy(tween);

		//Word2
		tween = word2.GetComponent<MyTween>();
		if(tween != null)Destroy(tween);

		//Word3
		tween = word3.GetComponent<MyTween>();
		if(tween != null)Destroy(tween);

		//Word2
		if(isWord2)
		{
			if(myData.IsWorst())
			{
				// Two-word layouts place the words either side of the centre, with different
				// offsets for worst and great; scales are reset to one so the pop in
				// Word1Animation starts from a known size.
				RectTransform wordTrans1 = word1.transform as RectTransform;
				wordTrans1.anchoredPosition = new Vector2(-206f, 0f);
				wordTrans1.localScale = Vector3.one;
				RectTransform wordTrans2 = word2.transform as RectTransform;
				wordTrans2.anchoredPosition = new Vector2(250f, 0f);
				wordTrans2.localScale = Vector3.one;
			}
			else if(myData.IsGreat())
			{
				RectTransform wordTrans1 = word1.transform as RectTransform;
				wordTrans1.anchoredPosition = new Vector2(-296f, 0f);
				wordTrans1.localScale = Vector3.one;
				RectTransform wordTrans2 = word2.transform as RectTransform;
				wordTrans2.anchoredPosition = new Vector2(221f, 0f);
				wordTrans2.localScale = Vector3.one;
			}
		}
		else
		{
			RectTransform wordTrans1 = word1.transform as RectTransform;
			wordTrans1.anchoredPosition = new Vector2(0f, 0f);
			wordTrans1.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// 1
	/// </summary>
	private void Word1Animation()
	{
		// Records the resting scale, starts the word at twice that size and tweens it back over
		// 0.2 seconds.
		Vector3 scale = word1.transform.localScale;

		word1.transform.localScale	= scale*2f;
		word1.SetActive(true);
		MyTween.Add(word1, 0.2f).Scale(scale);

		if(isWord2)
		{
			// With two words, the second one starts 0.3 seconds later and its tween becomes the
			// one Update watches.
			Invoke("Word2Animation", 0.3f);
		}
		else
		{
			// Kept so Update can detect when this tween has finished.
			wordLastTween = MyTween.Add(word1, 0.2f).Scale(scale);
		}
	}

	/// <summary>
	/// 2
	/// </summary>
	private void Word2Animation()
	{
		Vector3 scale = word2.transform.localScale;

		word2.transform.localScale	= scale*2f;
		word2.SetActive(true);
		MyTween.Add(word2, 0.2f).Scale(scale);

		wordLastTween = MyTween.Add(word2, 0.2f).Scale(scale);
	}

	/// <summary>
	/// 3
	/// </summary>
	private void Word3Animation()
	{
		Vector3 scale = word3.transform.localScale;

		word3.transform.localScale	= scale*2f;
		word3.SetActive(true);
		wordLastTween = MyTween.Add(word3, 0.2f).Scale(scale);
	}

	//Update
	void Update()
	{
		// Flash and pulse are both skipped while the global effect switch is 0.
		if(GlobalData.Get().effect_switch == 0)return;

		//フラッシュ
		flashTimer += Time.deltaTime;
		// The flash frame advances every interval seconds (0.1 by default); the counter is
		// incremented before use and reset after 5, so frames cycle light_01 to light_05.
		if(flashTimer > interval)
		{
			flashTimer = 0f;
			flashCounter++;
			flash.sprite = SpriteManager.GetSprite(SpriteManager.Atlas.BattleEffect, "light_"+flashCounter.ToString("D2"));
			flash.SetNativeSize();
			if(flashCounter >= 5)
			{
				flashCounter = 0;
			}
		}

		//揺らす
		if(wordLastTween != null && !wordLastTween.enabled)
		{
			wordLastTween = null;
			if(DispatchResultData.Get().IsSuccess() || DispatchResultData.Get().IsGreat())
			{
				// Success outcomes then pulse the words between their current size and 1.5 times
				// normal size without end.
				MyTween.Add(word1, 0.5f, 0f, MyTween.Loop.PING_PONG_LOOP).Scale(Vector3.one*1.5f);
				if(isWord2)
				{
					MyTween.Add(word2, 0.5f, 0f, MyTween.Loop.PING_PONG_LOOP).Scale(Vector3.one*1.5f);
				}
			}
		}
	}

	//テキストを消す
	public void HideWords()
	{
		// Only the first two words are hidden here.
		word1.SetActive(false);
		word2.SetActive(false);
	}
}
