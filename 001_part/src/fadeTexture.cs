/*
 * Draws a texture over the whole screen and fades its alpha over a set duration. fadeIn and
 * fadeOut record the start time, duration and direction. OnGUI turns the elapsed time into alpha
 * on each GUI pass. Once the duration has passed, Update either sets faded or destroys the object,
 * according to the flag given to the call.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class fadeTexture : MonoBehaviour
{
    public Texture2D theTexture;
    public bool faded;
    bool initiated;
    bool fadeInOut;
    bool returnOrDestroy;
    float StartTime;
    float duration;

    public fadeTexture()
    {
    }

    public virtual IEnumerator Start()
    {
        Debug.Log("Instantiated Fader");
        // Start only logs, polling every half second until fadeIn or fadeOut sets initiated.
        while (!initiated)
        {
            Debug.Log("Waiting Fader..");
            yield return new WaitForSeconds(.5F);
        }
        Debug.Log("Initiated Fader Object");
    }

    public virtual void OnGUI()
    {
        GUI.color = Color.white;
        if (fadeInOut)
        {
            // For fadeIn, alpha runs from 1 to 0, so 1 second into a 2-second fade it is 0.5; Lerp
            // holds it at the end value afterwards.
            float alpha = Mathf.Lerp(1, 0, (Time.time - StartTime)/duration);
            Color newColor = GUI.color;
            newColor.a = alpha;
            GUI.color = newColor;
        }
        else
        {
            float alpha = Mathf.Lerp(0, 1, (Time.time - StartTime) / duration);
            Color newColor = GUI.color;
            newColor.a = alpha;
            GUI.color = newColor;
        }

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), theTexture);

    }

    public virtual void fadeOut(float length, bool rod)
    {
        StartTime = Time.time;
        initiated = true;
        fadeInOut = false;
        duration = length;
        returnOrDestroy = rod;

    }

    public virtual void fadeIn(float length, bool rod)
    {
        StartTime = Time.time;
        initiated = true;
        fadeInOut = true;
        duration = length;
        returnOrDestroy = rod;

    }

    public virtual void destroy()
    {
        Debug.Log("Destoryed Fader");
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Update()
    {
        if (!(Time.time - StartTime < duration))
        {
            if (returnOrDestroy)
                faded = true;
            else
                destroy();
            
        }
    }

    public virtual void Main()
    {
    }

}
