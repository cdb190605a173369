/*
 * Moves an animated sausage sprite in a straight line from its spawn point to the fixed target
 * (-36, -37) over 0.5 s, then flags itself complete and keeps the sausage amount for the caller.
 * The caller calls Update each frame until IsComplete is true, reads GetSausage, then calls
 * Cleanup to release the sprite.
 */
using UnityEngine;

public class SausageMoveEffect
{
    Sprite  sausageSprite;
    int     sausage;
    bool    complete;

    float   currentTime;
    Vector2 startPos = new Vector2(0, 0);
    Vector2 targetPos = new Vector2(-36, -37);
    Vector2 currentPos = new Vector2(0, 0);
    Vector2 direction = new Vector2(0, 0);
    float   lifeTime = 0.5f;

    public SausageMoveEffect(float x, float y, int _sausage)
    {
        sausageSprite = ResMgr.LoadSprite("gem-sausage", x, y, 20);
        sausageSprite.manager.MoveToFront(sausageSprite);
        sausageSprite.PlayAnim("gem-sausage-anim");
        sausageSprite.SetRandomFrame();

        startPos = new Vector2(x, y);
        currentPos = startPos;
        // Full offset to the target, scaled in Update by currentTime/lifeTime: spawning at (0, 0)
        // puts the sprite at (-18, -18.5) after 0.25 s.
        direction = targetPos - startPos;
        
        sausage = _sausage;

        complete = false;
        currentTime = 0;
    }

    public void Cleanup()
    {
        if (sausageSprite != null)
        {
            ResMgr.ReleaseSprite(sausageSprite);
            sausageSprite = null;
        }
    }

    public void Update()
    {
        if (complete)
        {
            return;
        }

        currentTime += Time.deltaTime;

        float ratio = currentTime/lifeTime;
        // Once ratio reaches 1 the sprite snaps exactly onto targetPos, and complete stops any
        // later updates.
        if (ratio < 1)
        {
            currentPos = startPos + direction*ratio;
        }
        else
        {
            currentPos = targetPos;
            complete = true;
        }

        sausageSprite.Move(currentPos.x, currentPos.y);
    }

    public bool IsComplete()
    {
        if (complete)
        {
            return true;
        }
        return false;
    }

    public int GetSausage()
    {
        return sausage;
    }
}
