/*
 * Makes the attached Light's intensity rise and fall between min and max by variance, taking one
 * step every speed+1 frames.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Light))]
public class pulsingLight : MonoBehaviour
{
    public Light theLight;
    public float min;
    public float max;
    public bool direction;
    public int speed;
    public int counter;
    public float variance;
    public pulsingLight()
    {
        min = 1;
        max = 2;
        direction = true;
        speed = 1;
        variance = 0.01F;
    }

    public virtual void Start()
    {
        theLight = (Light)this.GetComponent(typeof(Light));
    }

    public virtual void Update()
    {
        // The comparison uses counter before the increment, so with speed 1 a step happens every
        // second frame; counter then resets to 0.
        if (speed == counter++)
        {
            if(direction)
            {
                theLight.intensity = theLight.intensity + variance;

                // The direction flips only once a limit is reached or passed, so the intensity can
                // end up one step beyond min or max.
                if (theLight.intensity >= max)
                    direction = false;
            }
            else
            {
                theLight.intensity = theLight.intensity - variance;

                if (theLight.intensity <= min)
                    direction = true;
            }

            counter = 0;
        }
    }

    public virtual void Main()
    {
    }
}
