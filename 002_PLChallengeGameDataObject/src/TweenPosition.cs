/*
 * Moves an object's local position in a straight line between two points as its tweener advances.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Position")]
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    Transform mTrans;

    /// <summary>
    /// Looks up the transform once and reuses it.
    /// </summary>
    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
    public Vector3 position { get { return cachedTransform.localPosition; } set { cachedTransform.localPosition = value; } }

    protected override void OnUpdate(float factor)
    {
        cachedTransform.localPosition = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Starts from the object's current local position. For example, from (0,0,0) to (10,0,0) at
    /// factor 0.3 places it at (3,0,0).
    /// </summary>
    static public TweenPosition Begin (GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        return comp;
    }
}
