/*
 * Animates the time-up sprite in four timed stages chosen by state_: a 0.25 s shake, a 0.4 s hold,
 * a fast stretch-and-fade, and a final 0.4 s wait before reporting complete. Update must run every
 * frame; Cleanup releases the sprite.
 */
using UnityEngine;

public class TimeupEffect
{
    float x_, y_;
    bool complete_;
    float elapsedTime_;
    Sprite  sprite_ ;
    int state_;

    public TimeupEffect(float x, float y)
    {
        x_ = x;
        y_ = y;

        sprite_ = ResMgr.LoadSprite("time-up", x_, y_, 90);        
        sprite_.SetImgIndex(0);
        elapsedTime_ = 0;

        SetScale(1, 1);
    }

    public void Cleanup()
    {
        ResMgr.ReleaseSprite(sprite_);
        sprite_ = null;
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

            case 3:
                UpdateState3();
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
            // Resetting to exactly 1 keeps the last shake value from lingering through the hold.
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

        // Time runs ten times faster, so alpha falls from 1 to 0 over 0.2 s of real time; at 1
        // unit, alpha is 0.5 and scaleX is 1.5, and scaleX reaches 2 when the fade is complete.
        elapsedTime_ += Time.deltaTime*10; 
        alpha = (2 -elapsedTime_)/2;
        if (alpha < 0)
        {
            alpha = 0;
        }

        scaleX = (1.0f - alpha ) * 1 + 1;

        SetScale(scaleX, 1, alpha);

        // The check comes after drawing, so the fully faded frame is shown before the final wait
        // begins.
        if (elapsedTime_ >= 2.0f)
        {
            elapsedTime_ = 0;
            state_++;
            
        }
    }

    void UpdateState3()
    {
        elapsedTime_ += Time.deltaTime;
        if (elapsedTime_ >= 0.4f)
        {
            elapsedTime_ = 0;
            complete_ = true;
        }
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
    /// Only scales and tints the sprite; unlike the combo effect, nothing is repositioned here.
    /// </summary>
    void SetScale(float scaleX, float scaleY, float alpha=1)
    {
        sprite_.SetScaleXY(scaleX, scaleY);

        sprite_.SetColor(new Color(1, 1, 1, alpha));
    }
}
