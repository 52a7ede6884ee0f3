/*
 * Moves a UI sun according to its state: Fall tweens it to y 200 with a bounce, Roll moves it
 * along its direction and spins it every frame, and Wait does nothing. Init must run before Fall
 * or Roll, because both use the RectTransform and direction that Init caches.
 */
using UnityEngine;

public class SunDispatch : MonoBehaviour
{
    public const int STATE_WAIT = 1;
    public const int STATE_FALL = 2;
    public const int STATE_ROLL = 3;

    private const float SUN_SPEED = 250f;
    private const float SUN_ROTATE = -2f;

    private int state = STATE_WAIT;
    private Vector2 moveVec;
    private RectTransform rectTrans;

    public void Awake()
    {
    }

    public void Update()
    {
        if (state == STATE_ROLL)
        {
            Move(SUN_SPEED);
            Rotate();
        }
    }

    public void Init(Vector2 pos)
    {
        rectTrans = this.transform as RectTransform;
        rectTrans.anchoredPosition = pos;

        moveVec = new Vector2(1, 0);
    }

    public void SetState(int _state)
    {
        state = _state;

        if (_state == STATE_WAIT)
        {
        }
        else if (_state == STATE_FALL)
        {
            MyTween.Add(gameObject, 0.5f, 0, MyTween.Loop.ONCE).Move2D(new Vector2(rectTrans.anchoredPosition.x, 200), MyTween.EaseBounceOut);
        }
        else if (_state == STATE_ROLL)
        {
        }
    }

    public void Move(float _spd)
    {
        Vector2 pos = rectTrans.anchoredPosition;
        // Scaled by frame time, so at SUN_SPEED 250 the sun covers 250 units a second along
        // moveVec, which Init points right.
        pos.x += moveVec.x * _spd * Time.deltaTime;
        pos.y += moveVec.y * _spd * Time.deltaTime;
        rectTrans.anchoredPosition = pos;
    }

    public void Rotate()
    {
        // Turns by -2 degrees each frame, with no frame-time scaling.
        rectTrans.Rotate(new Vector3(0, 0, SUN_ROTATE));
    }
}
