/*
 * Positions a UI panel for its opening and closing transitions and reports when it becomes active
 * or inactive. OnAwake must run first: Initialize finds the parent canvas, derives the canvas
 * edges in its space and records the panel's original position, rotation and size.
 * ActivationOnStart then places, fades or scales the panel according to the chosen activation and
 * transition types. The off-screen slide positions, pop values and activation events all read that
 * shared state, so they are only meaningful after initialization, and ReInitialize repeats the
 * measurements.
 */
using UnityEngine;

public class UISystem : MonoBehaviour
{
    public ActivationType activationType;// default first activtion of the object
    public TransitionType transitionType;// default type of the transition
    public LeanTweenType movementType; // default lean tween movement
    public SlideInDirection transitionSlideIn; // default direction for sliding in
    public SlideOutDirection transitionSlideOut;// default direction for sliding out
    /// <summary>
    /// Used in place of the computed edge positions when isCustom is set, for both the starting
    /// point and the outside point.
    /// </summary>
    public Vector3 customPos;
    public PopDirection popDirection; // default pop direction for transition type poppin
    public float delayTime;// default delay time before the transition perform
    public int transitionSpeed = 6; // default transition speed
    /// <summary>
    /// A zero value counts as unset and is replaced with the panel's current position during
    /// Initialize, so a value left at zero is filled in automatically.
    /// </summary>
    public Vector3 originPos; // default position of the object
    public Quaternion originRot;
    public Vector2 originSize;
    /// <summary>
    /// Canvas edges in the same space as RectTransform.position. Initialize fills them, and they
    /// are used to place the panel just beyond an edge.
    /// </summary>
    public float minBoundX;
    public float maxBoundX;
    public float minBoundY;
    public float maxBoundY;
    /// <summary>
    /// Last requested state; the parameterless SetActive flips it.
    /// </summary>
    public bool isActive = true;
    public Canvas myCanvas;
    public RectTransform myCanvasRectTransform;
    public RectTransform myRect;
    /// <summary>
    /// CanvasGroup used for fading; Initialize adds one when the panel has none.
    /// </summary>
    public CanvasGroup group;
    public bool isCustom;

    /// <summary>
    /// This is a public method, not Unity's Awake message, so something must call it before the
    /// other methods, since it fills the canvas, rect, group and bounds they read.
    /// </summary>
    public void OnAwake()
    {
        Initialize();
        ActivationOnStart();
    }

    public void SetOriginPosition(Vector3 _origin)
    {
        originPos = _origin;
	}

    public void ReInitialize()
    {
        Initialize();
    }

    void Initialize()
    {
        // A Canvas on this object or an ancestor is required, because the next line dereferences
        // it.
        myCanvas = gameObject.GetComponentInParent<Canvas>();
        myCanvasRectTransform = myCanvas.GetComponent<RectTransform>();

        // Bounds are the canvas centre plus or minus half its scaled size; for example, width 800,
        // scale 1 and centre x 400 give minBoundX 0 and maxBoundX 800.
        if (myCanvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            minBoundX = (myCanvasRectTransform.position.x - ((myCanvasRectTransform.rect.width * myCanvasRectTransform.localScale.x) / 2));
            maxBoundX = (myCanvasRectTransform.position.x + ((myCanvasRectTransform.rect.width * myCanvasRectTransform.localScale.x) / 2));
            minBoundY = (myCanvasRectTransform.position.y - ((myCanvasRectTransform.rect.height * myCanvasRectTransform.localScale.y) / 2));
            maxBoundY = (myCanvasRectTransform.position.y + ((myCanvasRectTransform.rect.height * myCanvasRectTransform.localScale.y) / 2));
        }
        else if (myCanvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            minBoundX = (myCanvasRectTransform.position.x - ((myCanvasRectTransform.rect.width * myCanvasRectTransform.localScale.x) / 2));
            maxBoundX = (myCanvasRectTransform.position.x + ((myCanvasRectTransform.rect.width * myCanvasRectTransform.localScale.x) / 2));
            minBoundY = (myCanvasRectTransform.position.y - ((myCanvasRectTransform.rect.height * myCanvasRectTransform.localScale.y) / 2));
            maxBoundY = (myCanvasRectTransform.position.y + ((myCanvasRectTransform.rect.height * myCanvasRectTransform.localScale.y) / 2));
        }
        else if (myCanvas.renderMode == RenderMode.WorldSpace)
        {

            // In world space, half the screen size is added outward on each side, which widens the
            // range. Screen.width / 2 is integer division, so a width of 1081 contributes 540.
            minBoundX = (-(Screen.width / 2)) + (myCanvasRectTransform.position.x - ((myCanvasRectTransform.rect.width * myCanvasRectTransform.localScale.x) / 2));
            maxBoundX = ((Screen.width / 2)) + (myCanvasRectTransform.position.x + ((myCanvasRectTransform.rect.width * myCanvasRectTransform.localScale.x) / 2));
            minBoundY = (-(Screen.height / 2)) + (myCanvasRectTransform.position.y - ((myCanvasRectTransform.rect.height * myCanvasRectTransform.localScale.y) / 2));
            maxBoundY = ((Screen.height / 2)) + (myCanvasRectTransform.position.y + ((myCanvasRectTransform.rect.height * myCanvasRectTransform.localScale.y) / 2));
        }

        myRect = GetComponent<RectTransform>();
        // Reuses an existing CanvasGroup, so any settings already on it are kept.
        if (GetComponent<CanvasGroup>() == null)
        {
            group = gameObject.AddComponent<CanvasGroup>();
        }
        else
        {
            group = GetComponent<CanvasGroup>();
        }
        if (myRect == null)
        {
            Debug.LogError("No Rect Transform is found.");
        }
        else
        {
            // if origin position is equal to 0, then set this with the object original position;
            if (originPos == Vector3.zero)
            {
                originPos = myRect.position;
            }
            // Rotation and size are re-read on every Initialize, unlike the origin position, which
            // is kept once it is non-zero.
            originRot = myRect.rotation;
            originSize = myRect.sizeDelta;
        }
    }

    /// <summary>
    /// Moves the panel to just outside the canvas edge named by transitionSlideIn, keeping the
    /// origin's other coordinates, or to customPos when isCustom is set.
    /// </summary>
    public void BackToStartingPosition()
    {
        if (isCustom)
        {
            myRect.position = customPos;
        }
        else
        {
            switch (transitionSlideIn)
            {
                case SlideInDirection.LEFT:
                    // The centre goes half the panel width beyond the edge, so the panel's near
                    // side touches the edge. With minBoundX 0, width 200 and canvas scale 1, x is
                    // -100. The width is scaled by the canvas scale, not the panel's.
                    myRect.position = new Vector3((minBoundX - (myRect.rect.width * myCanvasRectTransform.localScale.x) / 2), originPos.y, originPos.z);
                    break;
                case SlideInDirection.RIGHT:
                    myRect.position = new Vector3((maxBoundX + (myRect.rect.width * myCanvasRectTransform.localScale.x) / 2), originPos.y, originPos.z);
                    break;
                case SlideInDirection.TOP:
                    myRect.position = new Vector3(originPos.x, (maxBoundY + (myRect.rect.height * myCanvasRectTransform.localScale.y) / 2), originPos.z);
                    break;
                case SlideInDirection.BOTTOM:
                    myRect.position = new Vector3(originPos.x, (minBoundY - (myRect.rect.height * myCanvasRectTransform.localScale.y) / 2), originPos.z);
                    break;
            }
        }
    }

    /// <summary>
    /// Computes, without moving the panel, the point just beyond the edge named by
    /// transitionSlideOut, using the same offsets as BackToStartingPosition. Only x and y are
    /// returned, so the z of originPos or customPos is dropped.
    /// </summary>
    public Vector2 GoToOutsidePosition()
    {
        Vector2 value = Vector2.zero;
        if (isCustom)
        {
            value = customPos;
        }
        else
        {
            switch (transitionSlideOut)
            {
                case SlideOutDirection.LEFT:
                    value = new Vector3((minBoundX - (myRect.rect.width * myCanvasRectTransform.localScale.x) / 2), originPos.y, originPos.z);
                    break;
                case SlideOutDirection.RIGHT:
                    value = new Vector3((maxBoundX + (myRect.rect.width * myCanvasRectTransform.localScale.x) / 2), originPos.y, originPos.z);
                    break;
                case SlideOutDirection.TOP:
                    value = new Vector3(originPos.x, (maxBoundY + (myRect.rect.height * myCanvasRectTransform.localScale.y) / 2), originPos.z);
                    break;
                case SlideOutDirection.BOTTOM:
                    value = new Vector3(originPos.x, (minBoundY - (myRect.rect.height * myCanvasRectTransform.localScale.y) / 2), originPos.z);
                    break;
            }
        }
        return value;
    }

    /// <summary>
    /// Returns the pair for the current pop direction; any unlisted value falls back to
    /// Vector2.zero, the same as CENTER.
    /// </summary>
    public Vector2 PopOutValue()
    {
        Vector2 value = Vector2.zero;
        switch (popDirection)
        {
            case PopDirection.HORIZONTAL:
                value = new Vector2(1, 0);
                break;
            case PopDirection.VERTICAL:
                value = new Vector2(0, 1);
                break;
            case PopDirection.CENTER:
                value = new Vector2(0, 0);
                break;
            case PopDirection.REVERSE:
                value = new Vector2(1.5f, 1.5f);
                break;
        }
        return value;
    }

    /// <summary>
    /// Sets the panel's first state. STAY and HIDE only set isActive and raise no event, while
    /// ACTIVE and DEACTIVE go through SetActive and so dispatch one. HIDE and ACTIVE leave the
    /// panel off-screen, transparent or at zero scale.
    /// </summary>
    void ActivationOnStart()
    {
        switch (activationType)
        {
            // --------------------------------------------------------------------------------------------------- STAY
            case ActivationType.STAY:
                switch (transitionType)
                {
                    case TransitionType.SLIDE:
                        myRect.position = originPos;
                        isActive = true;
                        break;
                    case TransitionType.FADE:
                        group.alpha = 1;
                        isActive = true;
                        break;
                    case TransitionType.POP:
                        // POP leaves the scale untouched and only marks the panel active.
                        isActive = true;
                        break;
                }
                break;
            //---------------------------------------------------------------------------------------------------- HIDE                
            case ActivationType.HIDE:
                switch (transitionType)
                {
                    case TransitionType.SLIDE:
                        BackToStartingPosition();
                        isActive = false;
                        break;
                    case TransitionType.FADE:
                        myRect.position = originPos;
                        group.alpha = 0;
                        isActive = false;
                        break;
                    case TransitionType.POP:
                        myRect.position = originPos;
                        // Zero scale hides the panel; the Vector2 converts to a Vector3 with z set
                        // to 0, so z scale becomes 0 too.
                        myRect.localScale = Vector2.zero;
                        isActive = false;
                        break;
                }
                break;
            //---------------------------------------------------------------------------------------------------- ACTIVE
            case ActivationType.ACTIVE:
                switch (transitionType)
                {
                    case TransitionType.SLIDE:
                        BackToStartingPosition();
                        SetActive(true);
                        break;
                    case TransitionType.FADE:
                        myRect.position = originPos;
                        group.alpha = 0;
                        SetActive(true);
                        break;
                    case TransitionType.POP:
                        myRect.position = originPos;
                        myRect.localScale = Vector2.zero;
                        SetActive(true);
                        break;
                }
                break;
            //---------------------------------------------------------------------------------------------------- DEACTIVE
            case ActivationType.DEACTIVE:
                switch (transitionType)
                {
                    // Only the event is raised here; position is left as it is.
                    case TransitionType.SLIDE:
                        SetActive(false);
                        break;
                    case TransitionType.FADE:
                        myRect.position = originPos;
                        group.alpha = 1;
                        SetActive(false);
                        break;
                    case TransitionType.POP:
                        myRect.position = originPos;
                        // Full x and y scale, with z scale 0 from the Vector2 conversion.
                        myRect.localScale = new Vector2(1, 1);
                        SetActive(false);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Toggles the state, so each call dispatches either the activation event or the deactivation
    /// event.
    /// </summary>
    public void SetActive()
    {
        SetActive(!isActive);
    }

    // get the component from this object and send it with event dispatcher
    public void SetActive(bool _isActive)
    {
        isActive = _isActive;
        if (isActive)
        {
            // Event id 1 is sent on activation and 2 on deactivation. Listeners registered with
            // LeanTween for those ids receive this object's UISystem as the event data.
            LeanTween.dispatchEvent((int)Events.ListenerTransitionIn, GetComponent<UISystem>());
        }
        else
        {
            LeanTween.dispatchEvent((int)Events.ListenerTransitionOut, GetComponent<UISystem>());
        }
    }

    public bool CheckIsTweening()
    {
        // True while any LeanTween tween is running on this GameObject.
        return LeanTween.isTweening(this.gameObject);
    }
}
