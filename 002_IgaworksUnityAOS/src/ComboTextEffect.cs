/*
 * Shows one frame of the combo-text GUI sprite and, over 1.5 s, grows it from scale 1 to 1.2 while
 * its alpha rises from 0 to 1, then reports complete; it is drawn only when OnGUI is called.
 */
using UnityEngine;

public class ComboTextEffect
{
    GUISprite       sprite_;
    bool complete_;
    float leftLifeTime_ = 1.5f;

    public ComboTextEffect(float x, float y, uint comboTextIdx)
    {
        sprite_ = GUIResMgr.LoadSprite("combo-text", x, y);
        sprite_.SetImgIndex(comboTextIdx);
    }

    public void Cleanup()
    {
        sprite_ = null;
    }

    public void Update()
    {
        if(complete_)
        {
            return;
        }

        leftLifeTime_ -= Time.deltaTime;
        if (leftLifeTime_ <= 0.0f)
        {
            leftLifeTime_ = 0.0f;
            complete_ = true;
        }

        // With 0.75 s left the factor is 0.5, giving scale 1.1 and alpha 0.5.
        float scale = 1.0f + (1.0f - leftLifeTime_ / 1.5f) * 0.2f;
        sprite_.scale = new Vector2(scale, scale);
        sprite_.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - leftLifeTime_ / 1.5f);
    }

    public void OnGUI()
    {	
        sprite_.OnGUI();
    }

    public bool IsComplete()
    {
        if(complete_)
        {
            return true;
        }
        return false;
    }
}
