using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 簡易トゥイーン。Add puts a new component on the target; Scale, Move2D and FadeOut choose what
/// it animates (several may be chained on one tween). Start values are taken when the delay
/// ends. A finished ONCE or PING_PONG_ONCE tween calls OnFinish and disables itself;
/// PING_PONG_LOOP never finishes.
/// </summary>
public class MyTween : MonoBehaviour
{
    public enum Loop
    {
        /// <summary>Start to target once.</summary>
        ONCE,
        /// <summary>Start to target and back, each way taking the duration.</summary>
        PING_PONG_ONCE,
        /// <summary>Start to target and back, forever.</summary>
        PING_PONG_LOOP,
    }

    public Action OnFinish;

    private float duration;
    private float delay;
    private Loop loop;
    private float time;
    private bool isStarted;

    private bool isScale;
    private Vector3 scaleFrom;
    private Vector3 scaleTo;
    private Func<float, float> scaleEase;

    private bool isMove;
    private Vector2 moveFrom;
    private Vector2 moveTo;
    private Func<float, float> moveEase;

    private bool isFade;
    private float fadeFrom;
    private CanvasRenderer fadeRenderer;
    private Image fadeImage;
    private Text fadeText;

    public static MyTween Add(GameObject target, float duration, float delay = 0, Loop loop = Loop.ONCE)
    {
        MyTween tween = target.AddComponent<MyTween>();
        tween.duration = duration;
        tween.delay = delay;
        tween.loop = loop;
        return tween;
    }

    /// <summary>
    /// Animates localScale to the given value.
    /// </summary>
    public MyTween Scale(Vector3 to, Func<float, float> ease = null)
    {
        isScale = true;
        scaleTo = to;
        scaleEase = ease;
        return this;
    }

    /// <summary>
    /// Animates the RectTransform's anchoredPosition to the given value.
    /// </summary>
    public MyTween Move2D(Vector2 to, Func<float, float> ease = null)
    {
        isMove = true;
        moveTo = to;
        moveEase = ease;
        return this;
    }

    /// <summary>
    /// Fades to alpha 0: the CanvasRenderer's alpha from 1 when the object has one, otherwise
    /// the Image or Text colour's alpha from its current value.
    /// </summary>
    public MyTween FadeOut()
    {
        isFade = true;
        return this;
    }

    /// <summary>
    /// Bounce ease: reaches 1 with three shrinking rebounds.
    /// </summary>
    public static float EaseBounceOut(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        else if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        else if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time < delay)
        {
            return;
        }
        if (!isStarted)
        {
            StartValues();
            isStarted = true;
        }

        // rate runs 0..1 towards the target; the ping-pong modes run it back to 0 in the second
        // half. For example, PING_PONG_ONCE with duration 0.2 is at the target after 0.2s and back
        // at the start after 0.4s.
        float elapsed = time - delay;
        bool isEnd = false;
        float rate;
        if (loop == Loop.ONCE)
        {
            rate = elapsed / duration;
            if (rate >= 1f)
            {
                rate = 1f;
                isEnd = true;
            }
        }
        else
        {
            if (loop == Loop.PING_PONG_ONCE && elapsed >= duration * 2f)
            {
                elapsed = duration * 2f;
                isEnd = true;
            }
            else
            {
                elapsed = elapsed % (duration * 2f);
            }
            rate = elapsed / duration;
            if (rate > 1f)
            {
                rate = 2f - rate;
            }
        }

        Apply(rate);

        if (isEnd)
        {
            enabled = false;
            if (OnFinish != null)
            {
                OnFinish();
            }
        }
    }

    private void StartValues()
    {
        if (isScale)
        {
            scaleFrom = transform.localScale;
        }
        if (isMove)
        {
            moveFrom = (transform as RectTransform).anchoredPosition;
        }
        if (isFade)
        {
            fadeRenderer = GetComponent<CanvasRenderer>();
            fadeImage = GetComponent<Image>();
            fadeText = GetComponent<Text>();
            if (fadeRenderer != null)
            {
                fadeFrom = 1f;
            }
            else if (fadeImage != null)
            {
                fadeFrom = fadeImage.color.a;
            }
            else if (fadeText != null)
            {
                fadeFrom = fadeText.color.a;
            }
        }
    }

    private void Apply(float rate)
    {
        if (isScale)
        {
            float t = scaleEase == null ? rate : scaleEase(rate);
            transform.localScale = new Vector3(
                Mathf.Lerp(scaleFrom.x, scaleTo.x, t),
                Mathf.Lerp(scaleFrom.y, scaleTo.y, t),
                Mathf.Lerp(scaleFrom.z, scaleTo.z, t));
        }
        if (isMove)
        {
            float t = moveEase == null ? rate : moveEase(rate);
            (transform as RectTransform).anchoredPosition = new Vector2(
                Mathf.Lerp(moveFrom.x, moveTo.x, t),
                Mathf.Lerp(moveFrom.y, moveTo.y, t));
        }
        if (isFade)
        {
            float alpha = Mathf.Lerp(fadeFrom, 0f, rate);
            if (fadeRenderer != null)
            {
                fadeRenderer.SetAlpha(alpha);
            }
            else if (fadeImage != null)
            {
                Color color = fadeImage.color;
                color.a = alpha;
                fadeImage.color = color;
            }
            else if (fadeText != null)
            {
                Color color = fadeText.color;
                color.a = alpha;
                fadeText.color = color;
            }
        }
    }
}
