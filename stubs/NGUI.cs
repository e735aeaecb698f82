// Stand-in for NGUI (UISprite, UILabel, UITweener, UICamera, UIButtonMessage): widgets that hold their values,
// and a tweener that samples its OnUpdate from Time in the engine stand-in's Update loop.
using UnityEngine;

public class UIWidget : MonoBehaviour { public Color color = Color.white; public float alpha = 1f; public int depth; public int width, height; }
public class UISprite : UIWidget { public string spriteName; }
public class UILabel : UIWidget { public string text = ""; }
public class UICamera : MonoBehaviour { }
/// <summary>On a click, sends functionName to the target object, with the clicked object.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    void OnClick() { if (target != null) target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }
    public Method method;
    public Style style;
    public float delay, duration = 1f;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float startTime;
    public float factor;
    protected abstract void OnUpdate(float factor);
    public void Reset() { startTime = Time.time + delay; factor = 0f; }
    public void Sample(float f) { factor = f; OnUpdate(f); }
    public void Update()
    {
        float f = duration <= 0f ? 1f : Mathf.Clamp01((Time.time - startTime) / duration);
        if (Time.time < startTime) return;
        // The method and ignoreTimeScale fields are never read here, so the factor always grows
        // linearly with Time.time, whereas NGUI shapes it by the chosen method.
        if (style == Style.Loop) f = duration <= 0f ? 1f : ((Time.time - startTime) / duration) % 1f;
        else if (style == Style.PingPong) f = duration <= 0f ? 1f : Mathf.PingPong((Time.time - startTime) / duration, 1f);
        Sample(f);
        if (style == Style.Once && f >= 1f)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this);
        }
    }
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        comp.Reset();
        if (duration <= 0f) { comp.Sample(1f); comp.enabled = false; }
        return comp;
    }
}
