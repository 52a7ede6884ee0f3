/*
 * Blinks a set of UI images once. StartEffect arms a delegate, and each unpaused frame Update
 * advances it by game-speed-scaled time. The delegate first points at Update_BlinkOn, which raises
 * alpha from 0 to 1, and then at Update_BlinkOff, which lowers it back to 0 and clears the
 * delegate so the next StartEffect can run.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class BattleProgressAlert : MonoBehaviour
{
    [SerializeField]
    List<Image> list_images_;

    Action<float> update_function_;

    float total_animation_time_;

    static readonly float kBlinkOnDuration  = 0.1f;
    static readonly float kBlinkOffDuration = 0.2f;

    public void StartEffect()
    {
        // A call while a blink is running is ignored rather than restarting it.
        if (update_function_ != null) { return; }

        total_animation_time_ = 0.0f;
        update_function_ = Update_BlinkOn;
    }

    bool IsPaused()
    {
        if (GlobalData.Get().BattlePause) { return true; }
        if (GlobalData.Get().gameEndFlag) { return true; }
        return false;
    }


    void Update_BlinkOn(float delta_time)
    {
        // Alpha uses the time before this frame's delta, so the first frame shows 0; at 0.05 s it
        // is 0.5.
        float alpha = Mathf.Min(total_animation_time_ / kBlinkOnDuration, 1.0f);
        UpdateImageAlpha(alpha);

        total_animation_time_ += delta_time;

        if (kBlinkOnDuration <= total_animation_time_)
        {
            total_animation_time_ = 0.0f;
            // Running the off phase with zero elapsed time shows alpha 1 on the frame where the
            // phases switch.
            Update_BlinkOff(0.0f);

            update_function_ = Update_BlinkOff;
        }
    }

    void Update_BlinkOff(float delta_time)
    {
        float alpha = Mathf.Max(1.0f - (total_animation_time_ / kBlinkOffDuration), 0.0f);
        UpdateImageAlpha(alpha);

        total_animation_time_ += delta_time;

        if (kBlinkOffDuration <= total_animation_time_)
        {
            UpdateImageAlpha(0.0f);
            update_function_ = null;
        }
    }

    void UpdateImageAlpha(float alpha)
    {
        foreach (Image image in list_images_)
        {
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }
    }

	void Update()
    {
        if (IsPaused()) { return; }
        if (update_function_ == null) { return; }

        float delta_time = Time.deltaTime / GlobalData.Get().game_speed;
        update_function_(delta_time);
    }
}
