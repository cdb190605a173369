/*
 * Moves an animated coin sprite in a straight line from its spawn point to the fixed target (54,
 * -37) over 0.5 s, then flags itself complete and keeps the coin amount for the caller. The caller
 * calls Update each frame until IsComplete is true, reads GetCoin, then calls Cleanup to release
 * the sprite.
 */
using UnityEngine;

public class CoinMoveEffect
{
    Sprite  coinSprite;
    int     coin;
    bool    complete;

    float   currentTime;
    Vector2 startPos = new Vector2(0, 0);
    Vector2 targetPos = new Vector2(54, -37);
    Vector2 currentPos = new Vector2(0, 0);
    Vector2 direction = new Vector2(0, 0);
    float   lifeTime = 0.5f;

    public CoinMoveEffect(float x, float y, int _coin)
    {
        coinSprite = ResMgr.LoadSprite("gem-coin", x, y, 20);
        coinSprite.manager.MoveToFront(coinSprite);
        coinSprite.PlayAnim("gem-coin-anim");
        coinSprite.SetRandomFrame();

        startPos = new Vector2(x, y);
        currentPos = startPos;
        // Full offset to the target, scaled in Update by currentTime/lifeTime: spawning at (0, 0)
        // puts the coin at (27, -18.5) after 0.25 s.
        direction = targetPos - startPos;
        
        coin = _coin;

        complete = false;
        currentTime = 0;
    }

    public void Cleanup()
    {
        if (coinSprite != null)
        {
            ResMgr.ReleaseSprite(coinSprite);
            coinSprite = null;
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
        // Once ratio reaches 1 the coin snaps exactly onto targetPos rather than overshooting on a
        // long frame.
        if (ratio < 1)
        {
            currentPos = startPos + direction*ratio;
        }
        else
        {
            currentPos = targetPos;
            complete = true;
        }

        coinSprite.Move(currentPos.x, currentPos.y);
    }

    public bool IsComplete()
    {
        if (complete)
        {
            return true;
        }
        return false;
    }

    public int GetCoin()
    {
        return coin;
    }
}
