/*
 * Blinks the first Light on this object or its children by toggling it whenever a countdown ends.
 * It stays lit when FlashRateHz is 0 or less, and dark when PowerOn is false.
 */
using UnityEngine;

public class LightControl : MonoBehaviour
{
    public Light Source;
    public bool FlashState;

    public bool PowerOn = true;
    public float FlashRateHz = 1f;
    public bool RandomFlash = true;
    public float FlashTime = 1f;


    void Start()
    {
        Source = GetComponentInChildren<Light>();
        // Replaces any inspector rate, so each light gets its own rate.
        FlashRateHz = Random.Range(0.5f, 1.5f); // @ Random flash rate
    }


    void Update()
    {
        if (PowerOn)
        {
            if (FlashRateHz > 0f)
            {
                FlashTime -= Time.deltaTime;

                if (FlashTime <= 0f)
                {
                    FlashState = !FlashState;

                    if (RandomFlash)
                    {
                        // Intervals run from one frame up to the full period; 1.25 Hz gives a 0.8
                        // s period.
                        FlashTime = Random.Range(Time.deltaTime, (1.0f / FlashRateHz));
                    }
                    else
                    {
                        FlashTime = (1.0f / FlashRateHz);
                    }

                    if (FlashState)
                    {
                        Source.enabled = true;
                    }
                    else
                    {
                        Source.enabled = false;
                    }
                }
            }
            else
            {
                Source.enabled = true;
            }
        }
        else
        {
            Source.enabled = false;
        }
    }
}
