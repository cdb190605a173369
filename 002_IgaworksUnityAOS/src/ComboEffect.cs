/*
 * Shows a combo count as digits followed by a combo label, centered together on the given point,
 * and animates them in three timed stages chosen by state_: a 0.25 s shake, a 0.4 s hold, then a
 * stretch to double width while fading out. Update must run every frame until IsComplete is true;
 * Cleanup then releases both the label sprite and the number.
 */
using UnityEngine;

public class ComboEffect
{
    float x_, y_, width_;
    bool complete_;
    float elapsedTime_;

    Sprite  sprite_;
    TexNumber number_;

    int state_;
    public ComboEffect(float x, float y, int number)
    {
        x_ = x;
        y_ = y;

        sprite_ = ResMgr.LoadSprite("combo", x, y, 90);
        sprite_.SetImgIndex(0);

        number_ = new TexNumber(x, y, "combo-count-digit", TextAlign.LEFT);
        number_.SetNumber(number);

        elapsedTime_ = 0;
        width_ = 0;
        width_ += number_.GetWidth();
        // width_ is the unscaled combined width of number and label, which SetScale uses to center
        // the pair.
        width_ += sprite_.pixelWidth;

        SetScale(1, 1);
    }

    public void Cleanup()
    {
        ResMgr.ReleaseSprite(sprite_);
        sprite_ = null;

        number_.Cleanup();
        number_ = null;
    }

    public void Update()
    {
        if (complete_)
        {
            return;
        }

        switch (state_)
        {
        case 0:
            UpdateState0();
            break;

        case 1:
            UpdateState1();
            break;

        case 2:
            UpdateState2();
            break;
        }
    }

    void UpdateState0()
    {
        elapsedTime_ += Time.deltaTime;

        if (elapsedTime_ >= 0.25f)
        {
            elapsedTime_ = 0;
            state_++;
            SetScale(1, 1);
        }
        else
        {
            float scale = Util.ShakeScale(elapsedTime_, 0.25f, 0.3f);
            SetScale(scale, scale);
        }
    }

    void UpdateState1()
    {
        elapsedTime_ += Time.deltaTime;
        if (elapsedTime_ >= 0.4f)
        {
            elapsedTime_ = 0;
            state_++;
        }
    }

    void UpdateState2()
    {
        float scaleX = 1;
        float alpha = 1;

        // Time runs ten times faster here, so the 1.5-unit fade lasts 0.15 s of real time.
        elapsedTime_ += Time.deltaTime * 10.0f;
        if (elapsedTime_ >= 1.5f)
        {
            complete_ = true;
        }

        alpha = (1.5f - elapsedTime_) / 1.5f;
        if (alpha < 0)
        {
            alpha = 0;
        }

        // scaleX grows from 1 at full alpha to 2 at zero alpha; alpha 0.5 gives 1.5.
        scaleX = (1.0f - alpha) * 1 + 1;

        SetScale(scaleX, 1, alpha);
    }

    public bool IsComplete()
    {
        if (complete_)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Places the number and label side by side centered on x_: the left edge sits half the scaled
    /// total width left of x_, and each part is moved right by half the width it gains from
    /// scaling. With width_ 100, number width 60 and scale 1, the number goes to x_ - 50 and the
    /// label to x_ + 10.
    /// </summary>
    void SetScale(float scaleX, float scaleY, float alpha = 1)
    {
        float startX;
        float w;
        float offsetX;
        float ratio = scaleX;

        // TexNumber
        w = width_ * ratio / 2;
        startX = x_ - w;

        offsetX = (number_.GetWidth()*ratio  - number_.GetWidth())/2;
        number_.Move(startX+offsetX, y_);
        startX += number_.GetWidth()*ratio;

        // Text
        offsetX = (sprite_.pixelWidth*ratio - sprite_.pixelWidth)/2;
        sprite_.Move(startX+offsetX, y_);

        sprite_.SetScaleXY(scaleX, scaleY);
        number_.SetScale(scaleX, scaleY);

        sprite_.SetColor(new Color(1, 1, 1, alpha));
        number_.SetColor(new Color(1, 1, 1, alpha));
    }
}
