using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image のコマ送りアニメーション。Each frame is shown for its own time; the resting sprite is
/// shown while stopped.
/// </summary>
public class AutoSpriteAnimation : MonoBehaviour
{
    private Image image;
    private Sprite restSprite;
    private Sprite[] sprites;
    private float[] frameTimes;
    private bool isLoop;
    private bool isPlaying;
    private int frame;
    private float time;

    /// <summary>
    /// restSprite is shown while stopped; sprites and frameTimes run in parallel. Unless isStop,
    /// the frames start at once. Without isLoop the last frame stays once reached.
    /// </summary>
    public void SetData(Sprite restSprite, Sprite[] sprites, float[] frameTimes, bool isStop, bool isLoop)
    {
        image = gameObject.SafeGetComponent<Image>();
        this.restSprite = restSprite;
        this.sprites = sprites;
        this.frameTimes = frameTimes;
        this.isLoop = isLoop;
        if (isStop)
        {
            StopAnimation();
        }
        else
        {
            StartAnimation();
        }
    }

    /// <summary>
    /// Plays from the first frame.
    /// </summary>
    public void StartAnimation()
    {
        isPlaying = true;
        frame = 0;
        time = 0f;
        image.sprite = sprites[frame];
    }

    /// <summary>
    /// Stops and shows the resting sprite.
    /// </summary>
    public void StopAnimation()
    {
        isPlaying = false;
        image.sprite = restSprite;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        time += Time.deltaTime;
        // A long frame may pass several frames at once.
        while (time >= frameTimes[frame])
        {
            if (frame + 1 >= sprites.Length && !isLoop)
            {
                isPlaying = false;
                return;
            }
            time -= frameTimes[frame];
            frame = (frame + 1) % sprites.Length;
            image.sprite = sprites[frame];
        }
    }
}
