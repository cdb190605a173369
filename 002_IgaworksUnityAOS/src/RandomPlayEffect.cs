/*
 * Fires at random intervals: Update returns true once each time a duration drawn from [min, max]
 * has elapsed, then draws the next duration and restarts the timer.
 */
using System;
using UnityEngine;

public class RandomPlayEffect
{
    float min;
    float max;

    float targetTime;
    float currentTime;

    public RandomPlayEffect(float _min, float _max)
    {
        min = _min;
        max = _max;

        targetTime = UnityEngine.Random.Range(min, max);
        currentTime = 0;
    }

    public bool Update()
    {
        currentTime += Time.deltaTime;

        if (currentTime >= targetTime)
        {
            targetTime = UnityEngine.Random.Range(min, max);
            currentTime = 0;

            return true;
        }

        return false;
    }
}
