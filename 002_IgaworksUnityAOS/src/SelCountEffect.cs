/*
 * Displays a count as digits plus a ghost or second unit sprite, centered together on the given
 * point. It shrinks to normal size over 0.1 s, then stays there while holding_ is set; after
 * ReleaseHolding, the next Update completes it. Cleanup releases both the unit sprite and the
 * number.
 */
using UnityEngine;

public class SelCountEffect
{
    public enum UnitType
    {
        GHOST = 0,
        SECOND,
    }

    float x_, y_, width_, leftLifeTime_;
    bool complete_;

    TexNumber number_;
    Sprite unitSprite_;

    float multRatio_;
    bool holding_;
    int state_;

    public SelCountEffect(float x, float y, int number, UnitType unitType)
    {
        x_ = x;
        y_ = y;

        complete_ = false;

        holding_ = true;
        state_ = 0;

        leftLifeTime_ = 0.1f;

        multRatio_ = 1.5f;

        switch (unitType)
        {
            case UnitType.GHOST:
                number_ = new TexNumber(x, y, "ghost-count-digit", TextAlign.LEFT);
                number_.SetNumber(number);

                unitSprite_ = ResMgr.LoadSprite("ghost-unit", x, y, Util.Z_LAYER_SEL_COUNT_EFFECT);
                break;

            case UnitType.SECOND:
                number_ = new TexNumber(x, y, "second-count-digit", TextAlign.LEFT);
                number_.SetNumber(number, true);

                unitSprite_ = ResMgr.LoadSprite("second-unit", x, y, Util.Z_LAYER_SEL_COUNT_EFFECT);
                break;
        }
        unitSprite_.SetImgIndex(0);

        width_ = 0;
        width_ += number_.GetWidth();
        width_ += unitSprite_.pixelWidth;

        // The constructor draws at scale 1.5, while UpdateState0 adds 1, so the first update draws
        // at about 2.5.
        SetScale((leftLifeTime_ / 0.1f) * multRatio_);
    }

    public void Cleanup()
    {
        if (unitSprite_ != null)
        {
            ResMgr.ReleaseSprite(unitSprite_);
            unitSprite_ = null;
        }

        if (number_ != null)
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

        switch (state_)
        {
            case 0: UpdateState0(); break;
            case 1: UpdateState1(); break;
        }        
    }

    public void UpdateState0()
    {
        leftLifeTime_ -= Time.deltaTime;
        if (leftLifeTime_ < 0.0f)
        {
            leftLifeTime_ = 0f;
            state_ = 1;
        }

        // Scale falls from 2.5 to 1 as leftLifeTime_ goes from 0.1 to 0; with 0.05 s left it is
        // 1.75.
        SetScale(leftLifeTime_ / 0.1f * multRatio_ + 1);
    }

    public void UpdateState1()
    {
        if (holding_)
        {
            return;
        }

        leftLifeTime_ -= Time.deltaTime;
        if (leftLifeTime_ < 0.0f)
        {
            leftLifeTime_ = 0f;
            complete_ = true;
        }
    }

    public void ReleaseHolding()
    {
        holding_ = false;
        // With the time at 0, any positive deltaTime in the next UpdateState1 call sets complete_.
        // If called during the shrink, UpdateState0 ends the shrink on its next frame, and
        // completion follows one frame later.
        leftLifeTime_ = 0;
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
    /// Places the number and unit side by side centered on x_: the left edge sits half the scaled
    /// total width left of x_, and each part is moved right by half the width it gains from
    /// scaling. With width_ 100, number width 60 and scale 2: startX is x_ - 100, the number goes
    /// to x_ - 70, and the unit (width 40) goes to x_ + 20 + 20 = x_ + 40.
    /// </summary>
    void SetScale(float scale)
    {
        float startX;
        float w;

        // TexNumber
        w = width_ * scale / 2;
        startX = x_ - w;

        float offsetX = (number_.GetWidth()*scale - number_.GetWidth())/2;
        number_.Move(startX+offsetX, y_);
        startX += number_.GetWidth()*scale;

        // Text
        offsetX = (unitSprite_.pixelWidth*scale - unitSprite_.pixelWidth) / 2;
        unitSprite_.Move(startX+offsetX, y_);

        unitSprite_.SetScaleXY(scale, scale);
        number_.SetScale(scale, scale);
    }
}
