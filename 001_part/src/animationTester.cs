/*
 * Plays one named clip on the attached Animation component for testing. Each frame it sets the
 * wrap mode from the loop flag and cross-fades the clip back in when a looping clip has stopped.
 * Space replays the clip, Left Shift stops or resumes playback, and the inspector speed value is
 * pushed onto the clip.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Animation))]
public class animationTester : MonoBehaviour
{
    public Animation animRef;
    public string whichAnimation;
    public float speed;
    public bool loop;
    public bool play;

    public animationTester()
    {
        whichAnimation = "001";
    }

    public virtual void Awake()
    {
        animRef = this.GetComponent(typeof(Animation)) as Animation;
        if (animRef == null) Debug.LogError("No Object of Type \"" + typeof(Animation) + "\" was found.");

        // Seeds the editable speed from the clip's current speed, so Update writes to the clip
        // only after the value is changed.
        speed = animRef[whichAnimation].speed;
    }

    public virtual void Update()
    {
        int animCount = animRef.GetClipCount();

        if (!loop)
            animRef.wrapMode = WrapMode.Once;
        else
            animRef.wrapMode = WrapMode.Loop;

        // The play flag stops the cross-fade from restarting every frame.
        if (!play && animRef.wrapMode == WrapMode.Loop)
        {
            animRef.CrossFade(whichAnimation);
            play = true;
        }

        // Clearing play once a looping clip has stopped lets the check above cross-fade it back in
        // on the next frame.
        if (animRef.wrapMode == WrapMode.Loop && !animRef.isPlaying)
            play = false;

        for (int i = 0; i < animCount; i++)
        {
            if (Input.GetKeyDown("space")) animRef.Play(whichAnimation);
            if (i == 0 && Input.GetKeyDown(KeyCode.LeftShift))
                if (animRef.isPlaying)
                    animRef.Stop();
                else
                    animRef.Play();
        }   
        

        if (speed != animRef[whichAnimation].speed) animRef[whichAnimation].speed = speed;
    }

    public virtual void Main()
    {
    }

}
