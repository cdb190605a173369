/*
 * Plays a two-part start cue: the ready sprite grows from half to full size in 0.3 s and holds for
 * 1 s, then the go sprite replaces it, shakes for 0.3 s and holds for 0.4 s, and the effect
 * completes. state_ steps from 0 to 4; both delay states share UpdateStateDelay, with delaySec_
 * set by the stage before them.
 */
using UnityEngine;

public class ReadyGoEffect
{
    float x_, y_;
    bool complete_;

    Sprite readySprite_;
    Sprite goSprite_;

    float elapsedTime_;
    int state_;
    float delaySec_;

    public ReadyGoEffect(float x, float y)
    {
        x_ = x;
        y_ = y;

        readySprite_ = ResMgr.LoadSprite("ready", x, y, 10);
    }

    public void Cleanup()
    {
        if (readySprite_ != null)
        {
            ResMgr.ReleaseSprite(readySprite_);
            readySprite_ = null;
        }

        if (goSprite_ != null)
        {
            ResMgr.ReleaseSprite(goSprite_);
            goSprite_ = null;
        }
    }

    public void Update()
    {
        if(IsComplete())
        {
            return;
        }

        switch(state_)
        {
            case 0: UpdateState0();         break;
            case 1: UpdateStateDelay();     break;
            case 2: UpdateState1();         break;
            case 3: UpdateStateDelay();     break;
            case 4: UpdateState2();         break;
        }
    }

    public void UpdateStateDelay()
    {
        delaySec_ -= Time.deltaTime;
        if (delaySec_ <= 0.0f)
        {
            delaySec_ = 0.0f;

            state_++;
        }
    }

    public void UpdateState0()
    {
        elapsedTime_ += Time.deltaTime;

        if (elapsedTime_ >= 0.3f)
        {
            elapsedTime_ = 0;
            state_++;

            delaySec_ = 1.0f;
        }
        else
        {
            // Scale goes from 0.5 towards 1.0; at 0.15 s it is 0.75.
            float scale = elapsedTime_ / 0.3f / 2 + 0.5f;

            readySprite_.SetScaleXY(scale, scale);
        }
    }

    public void UpdateState1()
    {
        if (goSprite_ == null)
        {
            // goSprite_ is still null here, so Cleanup releases only the ready sprite before the
            // go sprite is loaded.
            Cleanup();
            goSprite_ = ResMgr.LoadSprite("go", x_, y_, 90);
        }

        elapsedTime_ += Time.deltaTime;

        if (elapsedTime_ >= 0.3f)
        {
            elapsedTime_ = 0;
            state_++;

            delaySec_ = 0.4f;
        }
        else
        {
            float scale = Util.ShakeScale(elapsedTime_, 0.3f, 0.2f);

            goSprite_.SetScaleXY(scale, scale);
        }
    }

    public void UpdateState2()
    {
        // Moving state_ past 4 leaves no matching case in Update's switch.
        ++state_;
        complete_ = true;
    }

    public bool IsComplete()
    {
        return complete_;
    }
}
