/*
 * Produces a value that, after an initial delay, sweeps linearly between a minimum and a maximum
 * and back again without end. Callers call Update once per frame and use its return value; nothing
 * here ever marks completion.
 */
using UnityEngine;

public class PingPongEffect
{
    bool enable;
    float activityTime;
    float delayTime;
    float minValue = 0.8f;
    float maxValue = 1.0f;
    float pingPongHalfTime = 1.0f;
    float value_ = 1.0f;
    bool increaseScale = true;

    public PingPongEffect(float min, float max, float pingPong_time, float delay_time, bool increase)
    {
        this.minValue = min;
        this.maxValue = max;
        // Only half the period is stored because each leg is timed on its own: a period of 2 s
        // gives 1 s rising and 1 s falling.
        this.pingPongHalfTime = pingPong_time*0.5f;

        if (increase)
        {
            this.value_ = this.minValue;
            this.increaseScale = true;
        }
        else
        {
            this.value_ = this.maxValue;
            this.increaseScale = false;
        }
        this.delayTime = delay_time;
    }

    public float value
    {
        get
        {
            return value_;
        }
    }

    public float Update()
    {
        this.PingpongAni();
        return value;
    }

    private void PingpongAni()
    {
        // activityTime first measures the delay, then restarts at 0 for every leg.
        this.activityTime += Time.deltaTime;

        if (this.enable)
        {
            if (this.increaseScale)
            {
                float percent = this.activityTime / this.pingPongHalfTime;
                if (percent < 1.0f)
                {
                    this.value_ = this.minValue + (this.maxValue - this.minValue) * percent;
                }
                else
                {
                    // At each end the value snaps to the limit and any time left over in that
                    // frame is dropped.
                    this.value_ = this.maxValue;
                    this.increaseScale = false;
                    this.activityTime = 0.0f;
                }
            }
            else
            {
                float percent = this.activityTime / this.pingPongHalfTime;
                if (percent < 1.0f)
                {
                    this.value_ = this.maxValue - (this.maxValue - this.minValue) * percent;
                }
                else
                {
                    this.value_ = this.minValue;
                    this.increaseScale = true;
                    this.activityTime = 0.0f;
                }
            }
        }
        else
        {
            // Until delayTime has passed, value_ stays at the starting extreme picked by the
            // increase flag.
            if (this.activityTime >= this.delayTime)
            {
                this.enable = true;
                this.activityTime = 0.0f;
            }
        }
    }
}
