using UnityEngine;

/// <summary>
/// ゲーム内時間での待ち。Each checkWaitTime call adds one frame of game time (Time.deltaTime
/// divided by game_speed), so a wait only advances on frames where it is checked; callers that
/// pause simply stop checking.
/// </summary>
public class WaitGameTimeObject
{
    private float waitTime;
    private float elapsedTime;

    /// <summary>
    /// Starts a new wait of the given seconds of game time.
    /// </summary>
    public void startTime(float _time)
    {
        waitTime = _time;
        elapsedTime = 0f;
    }

    /// <summary>
    /// Adds this frame's game time and returns true once the wait has passed. A wait that was
    /// never started is over at once.
    /// </summary>
    public bool checkWaitTime()
    {
        elapsedTime += Time.deltaTime / GlobalData.Get().game_speed;
        return elapsedTime >= waitTime;
    }

    /// <summary>
    /// Restarts the same wait from zero.
    /// </summary>
    public void reset()
    {
        elapsedTime = 0f;
    }

    public JSONObject getInterruptData()
    {
        JSONObject s = new JSONObject();
        s.AddField("wTime", waitTime);
        s.AddField("eTime", elapsedTime);
        return s;
    }

    /// <summary>
    /// Keys must match getInterruptData.
    /// </summary>
    public void setInterruptData(JSONObject s)
    {
        waitTime = float.Parse(s.GetField("wTime").print());
        elapsedTime = float.Parse(s.GetField("eTime").print());
    }
}
