/*
 * Turns an object's local rotation between two orientations stored as Euler angles.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Rotation")]
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    Transform mTrans;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
    public Quaternion rotation { get { return cachedTransform.localRotation; } set { cachedTransform.localRotation = value; } }

    protected override void OnUpdate(float factor)
    {
        // Slerp takes the shortest path between the two orientations, so going from 0 to 270
        // degrees about y turns 90 degrees the other way.
        cachedTransform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
    }

    static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        // Stores the current and target rotations as Euler angles, which OnUpdate turns back into
        // quaternions every frame.
        comp.from = comp.rotation.eulerAngles;
        comp.to = rot.eulerAngles;
        return comp;
    }
}
