/*
 * Shows a score number that drifts by decreasing y_ at 200 units per second while fading out over
 * 0.8 s, then reports complete. The scale stays at multRatio_, which is 1.
 */
using UnityEngine;

public class ScoreEffect
{
    float x_, y_, width_;
    float leftLifeTime_;
    float elapsedTime_;
    bool complete_;
    TexNumber number_;

    float multRatio_;

    public ScoreEffect(float x, float y, int number)
    {
        x_ = x;
        y_ = y;

        complete_ = false;

        leftLifeTime_ = 0.8f;

        elapsedTime_ = 0;

        multRatio_ = 1.0f;

        number_ = new TexNumber(x, y, "link-count-digit", TextAlign.CENTER);
        number_.SetNumber(number, true);

        width_ = 0;
        width_ += number_.GetWidth();

        // (0.8 / 0.8) * 1 gives scale 1, and the first draw is at full alpha.
        SetScale((leftLifeTime_ / 0.8f) * multRatio_);
    }

    public void Cleanup()
    {
        if(number_ != null)
        {
            number_.Cleanup();
            number_ = null;
        }
    }

    public void Update()
    {
        if (complete_)
        {
            return;
        }

        elapsedTime_ += Time.deltaTime;

        leftLifeTime_ -= Time.deltaTime;
        // The frame in which leftLifeTime_ drops below zero is clamped and drawn fully transparent
        // before updates stop.
        if (leftLifeTime_ < 0.0f)
        {
            leftLifeTime_ = 0f;
            complete_ = true;
        }

        y_ -= Time.deltaTime * 200;

        SetScale(multRatio_);
    }

    public bool IsComplete()
    {
        if (complete_)
        {
            return true;
        }
        return false;
    }

    void SetScale(float scale)
    {
        float startX, w;
        w = 0;
        // w is 0, so the number is placed at x_ itself.
        startX = x_ +w;

        number_.Move(startX, y_);

        float ratio = leftLifeTime_ / 0.8f;
        // Alpha is cos(90 - 90r)°, which equals sin(90r)°: 1 at r = 1, about 0.71 at r = 0.5 and 0
        // at r = 0, so the fade speeds up towards the end.
        ratio = Mathf.Cos((90 - ratio * 90) * Mathf.Deg2Rad);

        number_.SetScale(scale, scale);

        number_.SetColor(new Color(1, 1, 1, ratio));
    }
}
