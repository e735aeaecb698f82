/*
 * Holds a camera-shake pattern as an array of step codes and turns each code into a small offset
 * scaled by size. A caller runs initAnim to load the pattern, then playAnim to store the starting
 * position and reset currentStep. It reads codes with nthStep and converts them with getStep.
 * stopAnim ends playback and returns the stored origin so the camera can be put back.
 */
using System;
using UnityScript.Lang;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class camAnim : MonoBehaviour
{
    public int size;
    public bool isPlaying;
    public int currentStep;
    int[] steps ;
    Vector3 origin;

    public camAnim()
    {
        size = 1;
    }

    public virtual void playAnim(Vector3 ori)
    {
        isPlaying = true;
        currentStep = 0;
        origin = ori;
    }

    public virtual Vector3 stopAnim()
    {
        isPlaying = false;
        return origin;

    }

    /// <summary>
    /// Codes 0 to 7 move by 0.005 times size up, down, right, left or diagonally, and 8 or any
    /// other code gives no move; for example, size 2 with code 4 gives (0.01, 0.01, 0).
    /// </summary>
    public virtual Vector3 getStep(int index)
    {
        Vector3 retVec = default(Vector3);

        switch (index)
        {
            case 0:
                retVec = new Vector3(0, size * .005F, 0);
                break;
            case 1:
                retVec = new Vector3(0, size * -.005F, 0);
                break;
            case 2:
                retVec = new Vector3(size * .005F, 0, 0);
                break;
            case 3:
                retVec = new Vector3(size * -.005F, 0, 0);
                break;
            case 4:
                retVec = new Vector3(size * .005F, size * .005F, 0);
                break;
            case 5:
                retVec = new Vector3(size * -.005F, size * -.005F, 0);
                break;
            case 6:
                retVec = new Vector3(size * -.005F, size * .005F, 0);
                break;
            case 7:
                retVec = new Vector3(size * .005F, size * -.005F, 0);
                break;
            case 8:
                retVec = new Vector3(0, 0, 0);
                break;
        }

        return retVec;
    }

    /// <summary>
    /// Reaching the end wraps the pattern: index and currentStep both go back to 0, so a three-step
    /// pattern read at index 3 returns steps[0].
    /// </summary>
    public virtual int nthStep(int index)
    {
        if (index==steps.Length)
        {
            currentStep = 0;
            index = 0;
        }
        return steps[index];
    }

    public virtual camAnim initAnim(Array newAnim, int sz)
    {
        steps = (int[])newAnim.ToBuiltin(typeof(int));
        size = sz;
        return this;
    }

    public virtual void Main()
    {
    }
}
