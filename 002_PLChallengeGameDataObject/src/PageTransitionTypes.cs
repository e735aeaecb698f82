/*
 * Transition settings of a UI panel, used by UISystem, TempUISystem, PageManager.UITransitionSystem
 * and UIManager. The first value of each enum is what a new serialized field starts with.
 */

// How the panel moves in and out. None means no transition, so PageManager does not call
// UIController.ActivateUI for that page.
public enum TransitionType
{
    None, SLIDE, FADE, POP, FLIP
}

// The canvas edge the panel slides in from.
public enum SlideInDirection
{
    LEFT, RIGHT, TOP, BOTTOM
}

// The canvas edge the panel slides out to.
public enum SlideOutDirection
{
    LEFT, RIGHT, TOP, BOTTOM
}

// The axis a POP transition scales along (see UISystem.PopOutValue).
public enum PopDirection
{
    HORIZONTAL, VERTICAL, CENTER, REVERSE
}

// The panel's first state (see UISystem.ActivationOnStart).
public enum ActivationType
{
    STAY, HIDE, ACTIVE, DEACTIVE
}
