/*
 * Bounces the fever-time sprite along half a sine arc over 0.25 s so it leaves and returns to its
 * starting y, then waits 0.4 s before reporting complete. Update drives the two stages through
 * state_; Cleanup releases the sprite.
 */
using UnityEngine;

public class LastFeverEffect
{
    float x_, y_, width_;
    bool complete_;
    float elapsedTime_;
    Sprite  sprite_ ;
    int state_;

    public LastFeverEffect(float x, float y)
    {        
        x_ = x;
        y_ = y;

        sprite_ = ResMgr.LoadSprite("fever-time", x, y, 90);        
        sprite_.SetImgIndex(0);
        elapsedTime_ = 0;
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
        }
    }

    void UpdateState0()
    {
        elapsedTime_ += Time.deltaTime;

        if (elapsedTime_ >= 0.25f)
        {
            // Clamping to 0.25 makes the last bounce frame evaluate sin(180°), so the sprite lands
            // exactly back on y_.
            elapsedTime_ = 0.25f;

            ++state_;
        }

        // t runs from 0 up to 1 at 0.125 s and back to 0; multiplied by -50 it offsets y by up to
        // -50.
        float t = Mathf.Sin((elapsedTime_ / 0.25f)*180.0f*Mathf.Deg2Rad);
        t = t * (-50);
        sprite_.Move(x_, y_+t);
    }

    void UpdateState1()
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
}
