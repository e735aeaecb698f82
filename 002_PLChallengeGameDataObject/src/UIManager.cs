/*
 * Runs the tweens for UISystem transitions. It registers LeanTween listeners for the two event
 * ids, and each event's data is the UISystem to animate; its transitionType selects a slide, fade,
 * pop or flip tween built from that UISystem's ease, delay and speed. Before a tween starts it
 * bumps the controller's in-flight counter, and on completion it invokes the controller's
 * OnCompleteTransition and then OnTransitionCounter to decrement it.
 */
using UnityEngine;

// LeanTween event ids that UISystem.SetActive dispatches: 1 on activation, 2 on deactivation.
public enum Events { ListenerTransitionIn = 1, ListenerTransitionOut = 2 }

public class UIManager : MonoBehaviour
{
    private System.Action OnComplete;

    private UIController uiController;

    /// <summary>
    /// Called from UIController.Awake rather than Unity's Awake, so the controller reference is
    /// taken from the same GameObject at a known point.
    /// </summary>
    public void OnAwake()
    {
        uiController = GetComponent<UIController>();

        AddEventListener();
    }

    private void AddEventListener()
    {
        OnComplete += OnCompleteTween;

        // LeanTween listeners are global, which is why OnDestroy removes them again; otherwise
        // events would keep calling a destroyed manager.
        LeanTween.addListener((int)Events.ListenerTransitionIn, TransitionActive);
        LeanTween.addListener((int)Events.ListenerTransitionOut, TransitionDeactive);
    }

    private void OnDestroy()
    {
        LeanTween.removeListener((int)Events.ListenerTransitionIn, TransitionActive);
        LeanTween.removeListener((int)Events.ListenerTransitionOut, TransitionDeactive);
    }

    /// <summary>
    /// e.data must be a UISystem or the cast throws; a transitionType outside the four cases starts
    /// no tween and leaves the counter untouched.
    /// </summary>
    void TransitionActive(LTEvent e)
    {
        UISystem go = (UISystem)e.data;

        switch (go.transitionType)
        {
            case TransitionType.SLIDE:
                SlideIn(go);
                break;
            case TransitionType.FADE:
                FadeIn(go);
                break;
            case TransitionType.POP:
                PopIn(go);
                break;
            case TransitionType.FLIP:
                FlipIn(go);
                break;
        }
    }

    void TransitionDeactive(LTEvent e)
    {
        UISystem go = (UISystem)e.data;

        switch (go.transitionType)
        {
            case TransitionType.SLIDE:
                SlideOut(go);
                break;
            case TransitionType.FADE:
                FadeOut(go);
                break;
            case TransitionType.POP:
                PopOut(go);
                break;
            case TransitionType.FLIP:
                FlipOut(go);
                break;
        }
    }

    void SlideIn(UISystem _go)
    {
        // Resets to the starting position first so the slide always travels from there back to
        // originPos.
        _go.BackToStartingPosition();

        uiController.OnStartingTransitionCounter();
        LeanTween.move(_go.gameObject, _go.originPos, SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime).setOnComplete(OnComplete);
    }

    void SlideOut(UISystem _go)
    {
        Vector2 outsidePos = _go.GoToOutsidePosition();

        uiController.OnStartingTransitionCounter();
        LeanTween.move(_go.gameObject, outsidePos, SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime).setOnComplete(OnComplete);
    }

    void FadeIn(UISystem _go)
    {
        uiController.OnStartingTransitionCounter();
        // Animates the canvas group's alpha from 0 to 1; the UISystem travels as the update
        // parameter so SetAlpha knows which group to change.
        LeanTween.value(_go.gameObject, SetAlpha, 0, 1, SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime)
            .setOnUpdateParam(_go).setOnComplete(OnComplete);
    }

    void FadeOut(UISystem _go)
    {
        uiController.OnStartingTransitionCounter();
        LeanTween.value(_go.gameObject, SetAlpha, 1, 0, SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime)
            .setOnUpdateParam(_go).setOnComplete(OnComplete);
    }

    void SetAlpha(float _alpha, object _go)
    {
        UISystem go = _go as UISystem;

        go.group.alpha = _alpha;
    }

    void PopIn(UISystem _go)
    {
        uiController.OnStartingTransitionCounter();
        LeanTween.scale(_go.gameObject, new Vector2(1f, 1f), SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime).setOnComplete(OnComplete);
    }

    void PopOut(UISystem _go)
    {
        Vector2 tempPop = _go.PopOutValue();

        uiController.OnStartingTransitionCounter();
        LeanTween.scale(_go.gameObject, tempPop, SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime).setOnComplete(OnComplete);
    }

    void FlipIn(UISystem _go)
    {
        uiController.OnStartingTransitionCounter();
        // Rotates by whatever remains to a full turn: after FlipOut leaves y at 90, this turns 270
        // degrees to end at 360, facing forward again.
        LeanTween.rotateAround(_go.gameObject, Vector3.up, 360f - _go.transform.localEulerAngles.y, SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime).setOnComplete(OnComplete);
    }

    void FlipOut(UISystem _go)
    {
        uiController.OnStartingTransitionCounter();
        // Rotates a further 90 degrees relative to the current angle, so the element ends edge-on.
        LeanTween.rotateAround(_go.gameObject, Vector3.up, 90f, SetSpeed(_go)).setEase(_go.movementType).setDelay(_go.delayTime).setOnComplete(OnComplete);
    }

    /// <summary>
    /// Converts the 1 to 11 speed scale to seconds: speed 6 gives (11 - 6) / 10 = 0.5 s; 0 and
    /// values over 11 give 0 s, and negatives give more than 1.1 s, e.g. -1 gives 1.2 s.
    /// </summary>
    float SetSpeed(UISystem _go)
    {
        float temp = 0;

        if (_go.transitionSpeed != 0 && _go.transitionSpeed <= 11)
        {
            temp = (11 - _go.transitionSpeed) / 10f;
        }

        return temp;
    }


    /// <summary>
    /// Order matters: OnCompleteTransition runs before the counter is decremented, so its handlers
    /// still see the finishing tween counted.
    /// </summary>
    void OnCompleteTween()
    {
        uiController.OnCompleteTransition?.Invoke();
        uiController.OnTransitionCounter?.Invoke();
    }


}
