/*
 * Keeps a list of named UI entries, each either one UISystem or a group of them, with the
 * transition settings to apply. Each ActivateUI overload first checks that none of the targeted
 * UISystems is tweening, then copies an entry's settings onto its UISystem(s) and calls SetActive,
 * staggering group members by their index unless an explicit delay is given. The UIManager on the
 * same GameObject, created if missing, runs the tweens and reports starts and completions back
 * here through OnStartingTransitionCounter and the OnTransitionCounter delegate, so
 * transitionCounter tracks how many tweens are in flight.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable configuration entry; its fields are copied verbatim onto the target UISystem(s)
/// each time ActivateUI runs, so changing an entry affects the next activation, not one in
/// progress.
/// </summary>
[System.Serializable]
public class TempUISystem
{
    public string name;

    /// <summary>
    /// When true the entry drives uiSystems and ignores uiSystem; when false the reverse.
    /// </summary>
    public bool isGroup;

    public UISystem uiSystem;
    public List<UISystem> uiSystems;

    public TransitionType transitionType;
    /// <summary>
    /// Read by UIManager.SetSpeed as duration = (11 - speed) / 10 seconds: the default 6 gives 0.5
    /// s, 1 gives 1.0 s, 11 gives 0 s; 0 or values above 11 also give 0 s.
    /// </summary>
    public int transitionSpeed = 6;
    /// <summary>
    /// For a group in the overloads without an explicit delay this is a per-member step, multiplied
    /// by the member's index.
    /// </summary>
    public float delayTime;

    public LeanTweenType movementType;

    public bool isCustom;

    public SlideInDirection transitionSlideIn;
    public SlideOutDirection transitionSlideOut;

    public PopDirection popDirection;

    public Vector2 customPos;

    /// <summary>
    /// Plain setters that let code build an entry before passing it to AddUISystem.
    /// </summary>
    public void SetName(string _name)
    {
        name = _name;
    }

    public void SetIsGroup(bool _isGroup)
    {
        isGroup = _isGroup;
    }

    public void SetUISystem(UISystem _system)
    {
        uiSystem = _system;
    }

    public void SetUISystems(List<UISystem> _systems)
    {
        uiSystems = _systems;
    }

    public void SetTransitionType(TransitionType _type)
    {
        transitionType = _type;
    }

    public void SetMovementType(LeanTweenType _type)
    {
        movementType = _type;
    }

    public void SetSlide(SlideInDirection _in, SlideOutDirection _out)
    {
        transitionSlideIn = _in;
        transitionSlideOut = _out;
    }

    public void SetPop(PopDirection _direction)
    {
        popDirection = _direction;
    }

    public void SetIsCustom(bool _isCustom, Vector2 _customPos)
    {
        isCustom = _isCustom;
        customPos = _customPos;
    }

    public void SetSpeed(int _speed)
    {
        transitionSpeed = _speed;
    }

    public void SetDelayTime(float _time)
    {
        delayTime = _time;
    }
}

public class UIController : MonoBehaviour
{
    /// <summary>
    /// Invoked by UIManager once per finished tween, before the counter is decremented, so a
    /// handler reading CheckTotalTweening still counts the tween that just ended.
    /// </summary>
    public System.Action OnCompleteTransition;
    /// <summary>
    /// Subscribed in Initialize to decrement transitionCounter; UIManager invokes it after
    /// OnCompleteTransition on every tween completion.
    /// </summary>
    public System.Action OnTransitionCounter;

    /// <summary>
    /// Number of tweens started but not yet completed: incremented by UIManager before each tween,
    /// decremented on each completion.
    /// </summary>
    private int transitionCounter;

    public List<TempUISystem> allUI = new List<TempUISystem>(1);

    private UIManager uiManager;

    /// <summary>
    /// Initialize must subscribe the counter before UIManager is set up, and UIManager.OnAwake is
    /// called explicitly here so its LeanTween listeners and controller reference exist once this
    /// Awake ends.
    /// </summary>
    private void Awake()
    {
        Initialize();

        if (GetComponent<UIManager>() == null)
        {
            uiManager = gameObject.AddComponent<UIManager>();
        }
        else
        {
            uiManager = GetComponent<UIManager>();
        }

        uiManager.OnAwake();
    }

    public void AddUISystem(TempUISystem _temp)
    {
        allUI.Add(_temp);
    }

    /// <summary>
    /// Removes every entry with that name, not just the first; no match leaves the list unchanged.
    /// </summary>
    public void RemoveUISystem(string _name)
    {
        allUI.RemoveAll(temp => temp.name == _name);
    }

    void Initialize()
    {
        // Only a log at startup; entries may still be added later with AddUISystem.
        if (allUI.Count == 0) Debug.Log("No UI is assign");

        OnTransitionCounter += OnCompleteTransitionCounter;
    }

    public void OnStartingTransitionCounter()
    {
        transitionCounter++;
    }

    void OnCompleteTransitionCounter()
    {
        transitionCounter--;
    }

    /// <summary>
    /// Returns how many tweens are in flight, e.g. 3 right after a three-member group starts and 0
    /// once all have completed.
    /// </summary>
    public int CheckTotalTweening()
    {
        return transitionCounter;
    }

    /// <summary>
    /// Activates every entry with SetActive(). If any UISystem in the list is tweening, the whole
    /// call does nothing and logs nothing, so callers must retry after transitions finish.
    /// </summary>
    public void ActivateUI()
    {
        if (CheckIsDone())
        {
            // Reached only after CheckIsDone, which returns true for an empty list, so an empty
            // allUI logs an error here instead of silently doing nothing.
            if(allUI.Count == 0)
            {
                Debug.LogError("No UI is assign");
                return;
            }

            foreach (TempUISystem UI in allUI)
            {
                if (!UI.isGroup)
                {
                    // Null single targets and null group members are skipped, not reported.
                    if (UI.uiSystem != null)
                    {
                        UI.uiSystem.transitionType = UI.transitionType;
                        UI.uiSystem.movementType = UI.movementType;
                        UI.uiSystem.isCustom = UI.isCustom;
                        UI.uiSystem.transitionSlideIn = UI.transitionSlideIn;
                        UI.uiSystem.transitionSlideOut = UI.transitionSlideOut;
                        UI.uiSystem.popDirection = UI.popDirection;
                        UI.uiSystem.customPos = UI.customPos;
                        UI.uiSystem.transitionSpeed = UI.transitionSpeed;
                        UI.uiSystem.delayTime = UI.delayTime;
                        UI.uiSystem.SetActive();
                    }
                }
                else
                {
                    // uiSystems is indexed without a null check, so a group entry needs a list
                    // assigned.
                    for (int i = 0; i < UI.uiSystems.Count; i++)
                    {
                        if (UI.uiSystems[i] != null)
                        {
                            UI.uiSystems[i].transitionType = UI.transitionType;
                            UI.uiSystems[i].movementType = UI.movementType;
                            UI.uiSystems[i].isCustom = UI.isCustom;
                            UI.uiSystems[i].transitionSlideIn = UI.transitionSlideIn;
                            UI.uiSystems[i].transitionSlideOut = UI.transitionSlideOut;
                            UI.uiSystems[i].popDirection = UI.popDirection;
                            UI.uiSystems[i].customPos = UI.customPos;
                            UI.uiSystems[i].transitionSpeed = UI.transitionSpeed;
                            // Staggers group members: with delayTime 0.2 and three members the
                            // delays are 0, 0.2 and 0.4, so member 0 starts immediately.
                            UI.uiSystems[i].delayTime = UI.delayTime * i;
                            UI.uiSystems[i].SetActive();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same as ActivateUI() but passes the flag to SetActive(bool) for every entry, keeping the
    /// index-based group stagger.
    /// </summary>
    public void ActivateUI(bool _isActive)
    {
        if (CheckIsDone())
        {
            if(allUI.Count == 0)
            {
                Debug.LogError("No UI is assign");
                return;
            }

            foreach (TempUISystem UI in allUI)
            {
                if (!UI.isGroup)
                {
                    if (UI.uiSystem != null)
                    {
                        UI.uiSystem.transitionType = UI.transitionType;
                        UI.uiSystem.movementType = UI.movementType;
                        UI.uiSystem.isCustom = UI.isCustom;
                        UI.uiSystem.transitionSlideIn = UI.transitionSlideIn;
                        UI.uiSystem.transitionSlideOut = UI.transitionSlideOut;
                        UI.uiSystem.popDirection = UI.popDirection;
                        UI.uiSystem.customPos = UI.customPos;
                        UI.uiSystem.transitionSpeed = UI.transitionSpeed;
                        UI.uiSystem.delayTime = UI.delayTime;
                        UI.uiSystem.SetActive(_isActive);
                    }
                }
                else
                {
                    for (int i = 0; i < UI.uiSystems.Count; i++)
                    {
                        if (UI.uiSystems[i] != null)
                        {
                            UI.uiSystems[i].transitionType = UI.transitionType;
                            UI.uiSystems[i].movementType = UI.movementType;
                            UI.uiSystems[i].isCustom = UI.isCustom;
                            UI.uiSystems[i].transitionSlideIn = UI.transitionSlideIn;
                            UI.uiSystems[i].transitionSlideOut = UI.transitionSlideOut;
                            UI.uiSystems[i].popDirection = UI.popDirection;
                            UI.uiSystems[i].customPos = UI.customPos;
                            UI.uiSystems[i].transitionSpeed = UI.transitionSpeed;
                            UI.uiSystems[i].delayTime = UI.delayTime * i;
                            UI.uiSystems[i].SetActive(_isActive);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Activates only entries whose name is in _names, and the busy check covers only those
    /// entries, so unrelated UI still animating does not block the call.
    /// </summary>
    public void ActivateUI(params string[] _names)
    {
        // If no name matches, CheckIsDone returns true and the loops below find nothing to
        // activate.
        if (CheckIsDone(_names))
        {
            if(allUI.Count == 0)
            {
                Debug.LogError("No UI is assign");
                return;
            }

            foreach (TempUISystem UI in allUI)
            {
                // Nested loops mean a name listed twice in _names, or two entries sharing a name,
                // applies and activates the matching entries more than once.
                foreach (string name in _names)
                {
                    if (UI.name == name)
                    {
                        if (!UI.isGroup)
                        {
                            if (UI.uiSystem != null)
                            {
                                UI.uiSystem.transitionType = UI.transitionType;
                                UI.uiSystem.movementType = UI.movementType;
                                UI.uiSystem.isCustom = UI.isCustom;
                                UI.uiSystem.transitionSlideIn = UI.transitionSlideIn;
                                UI.uiSystem.transitionSlideOut = UI.transitionSlideOut;
                                UI.uiSystem.popDirection = UI.popDirection;
                                UI.uiSystem.customPos = UI.customPos;
                                UI.uiSystem.transitionSpeed = UI.transitionSpeed;
                                UI.uiSystem.delayTime = UI.delayTime;
                                UI.uiSystem.SetActive();
                            }
                        }
                        else
                        {
                            for (int i = 0; i < UI.uiSystems.Count; i++)
                            {
                                if (UI.uiSystems[i] != null)
                                {
                                    UI.uiSystems[i].transitionType = UI.transitionType;
                                    UI.uiSystems[i].movementType = UI.movementType;
                                    UI.uiSystems[i].isCustom = UI.isCustom;
                                    UI.uiSystems[i].transitionSlideIn = UI.transitionSlideIn;
                                    UI.uiSystems[i].transitionSlideOut = UI.transitionSlideOut;
                                    UI.uiSystems[i].popDirection = UI.popDirection;
                                    UI.uiSystems[i].customPos = UI.customPos;
                                    UI.uiSystems[i].transitionSpeed = UI.transitionSpeed;
                                    UI.uiSystems[i].delayTime = UI.delayTime * i;
                                    UI.uiSystems[i].SetActive();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Named variant that passes the flag to SetActive(bool); group members are still staggered by
    /// delayTime times their index.
    /// </summary>
    public void ActivateUI(bool _isActivate, params string[] _names)
    {
        if (CheckIsDone(_names))
        {
            if(allUI.Count == 0)
            {
                Debug.LogError("No UI is assign");
                return;
            }

            foreach (TempUISystem UI in allUI)
            {
                foreach (string name in _names)
                {
                    if (UI.name == name)
                    {
                        if (!UI.isGroup)
                        {
                            if (UI.uiSystem != null)
                            {
                                UI.uiSystem.transitionType = UI.transitionType;
                                UI.uiSystem.movementType = UI.movementType;
                                UI.uiSystem.isCustom = UI.isCustom;
                                UI.uiSystem.transitionSlideIn = UI.transitionSlideIn;
                                UI.uiSystem.transitionSlideOut = UI.transitionSlideOut;
                                UI.uiSystem.popDirection = UI.popDirection;
                                UI.uiSystem.customPos = UI.customPos;
                                UI.uiSystem.transitionSpeed = UI.transitionSpeed;
                                UI.uiSystem.delayTime = UI.delayTime;
                                UI.uiSystem.SetActive(_isActivate);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < UI.uiSystems.Count; i++)
                            {
                                if (UI.uiSystems[i] != null)
                                {
                                    UI.uiSystems[i].transitionType = UI.transitionType;
                                    UI.uiSystems[i].movementType = UI.movementType;
                                    UI.uiSystems[i].isCustom = UI.isCustom;
                                    UI.uiSystems[i].transitionSlideIn = UI.transitionSlideIn;
                                    UI.uiSystems[i].transitionSlideOut = UI.transitionSlideOut;
                                    UI.uiSystems[i].popDirection = UI.popDirection;
                                    UI.uiSystems[i].customPos = UI.customPos;
                                    UI.uiSystems[i].transitionSpeed = UI.transitionSpeed;
                                    UI.uiSystems[i].delayTime = UI.delayTime * i;
                                    UI.uiSystems[i].SetActive(_isActivate);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Named variant where _delayTime replaces the entry's delayTime; the stored delayTime on the
    /// entry is not changed.
    /// </summary>
    public void ActivateUI(float _delayTime, params string[] _names)
    {
        if (CheckIsDone(_names))
        {
            if(allUI.Count == 0)
            {
                Debug.LogError("No UI is assign");
                return;
            }

            foreach (TempUISystem UI in allUI)
            {
                foreach (string name in _names)
                {
                    if (UI.name == name)
                    {
                        if (!UI.isGroup)
                        {
                            if (UI.uiSystem != null)
                            {
                                UI.uiSystem.transitionType = UI.transitionType;
                                UI.uiSystem.movementType = UI.movementType;
                                UI.uiSystem.isCustom = UI.isCustom;
                                UI.uiSystem.transitionSlideIn = UI.transitionSlideIn;
                                UI.uiSystem.transitionSlideOut = UI.transitionSlideOut;
                                UI.uiSystem.popDirection = UI.popDirection;
                                UI.uiSystem.customPos = UI.customPos;
                                UI.uiSystem.transitionSpeed = UI.transitionSpeed;
                                UI.uiSystem.delayTime = _delayTime;
                                UI.uiSystem.SetActive();
                            }
                        }
                        else
                        {
                            for (int i = 0; i < UI.uiSystems.Count; i++)
                            {
                                if (UI.uiSystems[i] != null)
                                {
                                    UI.uiSystems[i].transitionType = UI.transitionType;
                                    UI.uiSystems[i].movementType = UI.movementType;
                                    UI.uiSystems[i].isCustom = UI.isCustom;
                                    UI.uiSystems[i].transitionSlideIn = UI.transitionSlideIn;
                                    UI.uiSystems[i].transitionSlideOut = UI.transitionSlideOut;
                                    UI.uiSystems[i].popDirection = UI.popDirection;
                                    UI.uiSystems[i].customPos = UI.customPos;
                                    UI.uiSystems[i].transitionSpeed = UI.transitionSpeed;
                                    // With an explicit delay every group member gets the same
                                    // value, so members start together rather than staggered.
                                    UI.uiSystems[i].delayTime = _delayTime;
                                    UI.uiSystems[i].SetActive();
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Named variant combining an explicit activation flag with a uniform explicit delay for single
    /// and group targets alike.
    /// </summary>
    public void ActivateUI(bool _isActivate, float _delayTime, params string[] _names)
    {
        if (CheckIsDone(_names))
        {
            if(allUI.Count == 0)
            {
                Debug.LogError("No UI is assign");
                return;
            }

            foreach (TempUISystem UI in allUI)
            {
                foreach (string name in _names)
                {
                    if (UI.name == name)
                    {
                        if (!UI.isGroup)
                        {
                            if (UI.uiSystem != null)
                            {
                                UI.uiSystem.transitionType = UI.transitionType;
                                UI.uiSystem.movementType = UI.movementType;
                                UI.uiSystem.isCustom = UI.isCustom;
                                UI.uiSystem.transitionSlideIn = UI.transitionSlideIn;
                                UI.uiSystem.transitionSlideOut = UI.transitionSlideOut;
                                UI.uiSystem.popDirection = UI.popDirection;
                                UI.uiSystem.customPos = UI.customPos;
                                UI.uiSystem.transitionSpeed = UI.transitionSpeed;
                                UI.uiSystem.delayTime = _delayTime;
                                UI.uiSystem.SetActive(_isActivate);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < UI.uiSystems.Count; i++)
                            {
                                if (UI.uiSystems[i] != null)
                                {
                                    UI.uiSystems[i].transitionType = UI.transitionType;
                                    UI.uiSystems[i].movementType = UI.movementType;
                                    UI.uiSystems[i].isCustom = UI.isCustom;
                                    UI.uiSystems[i].transitionSlideIn = UI.transitionSlideIn;
                                    UI.uiSystems[i].transitionSlideOut = UI.transitionSlideOut;
                                    UI.uiSystems[i].popDirection = UI.popDirection;
                                    UI.uiSystems[i].customPos = UI.customPos;
                                    UI.uiSystems[i].transitionSpeed = UI.transitionSpeed;
                                    UI.uiSystems[i].delayTime = _delayTime;
                                    UI.uiSystems[i].SetActive(_isActivate);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns false as soon as any UISystem in allUI reports it is tweening; otherwise true,
    /// including when the list is empty or every target is null.
    /// </summary>
    bool CheckIsDone()
    {
        bool temp = true;
        foreach (TempUISystem UI in allUI)
        {
            if (!UI.isGroup)
            {
                if (UI.uiSystem != null)
                {
                    if (UI.uiSystem.CheckIsTweening())
                    {
                        Debug.Log("AAA");
                        temp = false;
                        // Leaving the loop with temp false gives the same result as the early
                        // returns used for group members.
                        break;
                    }
                    else temp = true;
                }
            }
            else
            {
                for (int i = 0; i < UI.uiSystems.Count; i++)
                {
                    if (UI.uiSystems[i] != null)
                    {
                        if (UI.uiSystems[i].CheckIsTweening())
                        {
                            return false;
                        }
                        else temp = true;
                    }
                }
            }
        }
        // temp is only set to false just before leaving the loop, so reaching here after a full
        // pass means nothing was tweening.
        return temp;
    }

    /// <summary>
    /// Same busy check limited to entries whose name appears in _names; an entry listed twice is
    /// simply checked twice.
    /// </summary>
    bool CheckIsDone(params string[] _names)
    {
        bool temp = true;
        foreach (TempUISystem UI in allUI)
        {
            foreach (string name in _names)
            {
                if (UI.name == name)
                {
                    if (!UI.isGroup)
                    {
                        if (UI.uiSystem != null)
                        {
                            if (UI.uiSystem.CheckIsTweening())
                            {
                                return false;
                            }
                            else temp = true;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < UI.uiSystems.Count; i++)
                        {
                            if (UI.uiSystems[i] != null)
                            {
                                if (UI.uiSystems[i].CheckIsTweening())
                                {
                                    return false;
                                }
                                else temp = true;
                            }
                        }
                    }
                }
            }
        }
        return temp;
    }
}
