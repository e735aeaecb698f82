/*
 * Blends an object's world position, scale and rotation between two reference transforms as its
 * tweener advances.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Transform")]
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	Transform mTrans;

	protected override void OnUpdate (float factor)
	{
		// If either reference is missing, the update does nothing and the object stays where it
		// is.
		if (from != null && to != null)
		{
			if (mTrans == null) mTrans = transform;
			mTrans.position = from.position * (1f - factor) + to.position * factor;
			// Scale blends the references' local scales, while position and rotation use world
			// values.
			mTrans.localScale = from.localScale * (1f - factor) + to.localScale * factor;
			mTrans.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
		}
	}

	static public TweenTransform Begin (GameObject go, float duration, Transform from, Transform to)
	{
		TweenTransform comp = UITweener.Begin<TweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
		return comp;
	}
}
