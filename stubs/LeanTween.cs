// Stand-in for LeanTween: tweens of position, scale, rotation and values stepped each frame by the
// engine stand-in (LeanTween.Update), with delay, ease (kept, applied linearly) and onComplete, and its event listeners.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo, easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic, punch, once, clamp, pingPong, animationCurve }

public class LTEvent
{
    public int id;
    public object data;
    public LTEvent(int id, object data) { this.id = id; this.data = data; }
}

public class LTDescr
{
    internal GameObject target;
    internal float start, duration, delay;
    internal Action<float> apply;
    internal Action onComplete;
    internal object onUpdateParam;
    internal LeanTweenType ease;
    /// <summary>
    /// The ease is stored but Update never reads it, so every tween here runs linearly, whereas
    /// LeanTween shapes each tween's progress by the chosen curve.
    /// </summary>
    public LTDescr setEase(LeanTweenType t) { ease = t; return this; }
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setOnUpdateParam(object p) { onUpdateParam = p; return this; }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static readonly Dictionary<int, List<Action<LTEvent>>> listeners = new Dictionary<int, List<Action<LTEvent>>>();

    static LTDescr Add(GameObject go, float time, Action<float> apply)
    {
        var d = new LTDescr { target = go, start = Time.time, duration = time, apply = apply };
        tweens.Add(d);
        return d;
    }
    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.position;
        return Add(go, time, f => go.transform.position = Vector3.Lerp(from, to, f));
    }
    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        Vector3 from = go.transform.localScale;
        return Add(go, time, f => go.transform.localScale = Vector3.Lerp(from, to, f));
    }
    public static LTDescr rotateAround(GameObject go, Vector3 axis, float degrees, float time)
    {
        Vector3 from = go.transform.localEulerAngles;
        return Add(go, time, f => go.transform.localEulerAngles = from + axis * (degrees * f));
    }
    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(go, time, f => callOnUpdate(from + (to - from) * f));
    }
    public static LTDescr value(GameObject go, Action<float, object> callOnUpdate, float from, float to, float time)
    {
        LTDescr d = null;
        return d = Add(go, time, f => callOnUpdate(from + (to - from) * f, d.onUpdateParam));
    }
    public static bool isTweening(GameObject go) { return tweens.Exists(t => t.target == go); }

    /// <summary>Steps every tween; called once a frame by the engine stand-in.</summary>
    public static void Update()
    {
        foreach (var t in tweens.ToArray())
        {
            float elapsed = Time.time - t.start - t.delay;
            if (elapsed < 0f) continue;
            float f = t.duration <= 0f ? 1f : Mathf.Clamp01(elapsed / t.duration);
            if (t.target != null) t.apply(f);
            if (f >= 1f || t.target == null) { tweens.Remove(t); if (t.onComplete != null) t.onComplete(); }
        }
    }

    public static void addListener(int eventId, Action<LTEvent> callback)
    {
        if (!listeners.TryGetValue(eventId, out var list)) listeners[eventId] = list = new List<Action<LTEvent>>();
        list.Add(callback);
    }
    public static bool removeListener(int eventId, Action<LTEvent> callback)
    {
        return listeners.TryGetValue(eventId, out var list) && list.Remove(callback);
    }
    public static void dispatchEvent(int eventId, object data)
    {
        if (listeners.TryGetValue(eventId, out var list))
            foreach (var l in list.ToArray()) l(new LTEvent(eventId, data));
    }
}
