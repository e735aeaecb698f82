// Stand-in for Unity's uGUI (UnityEngine.UI) and UnityEngine.EventSystems: components that hold
// their values, with Button.onClick / Toggle.onValueChanged / InputField events that the start fires.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
    public class MaskableGraphic : Graphic { }
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite, overrideSprite;
        public Type type;
        public bool fillCenter = true, preserveAspect;
        public float fillAmount = 1f;
    }
    public class RawImage : MaskableGraphic { public Texture texture; }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool resizeTextForBestFit, supportRichText;
        public float lineSpacing = 1f;
        public int resizeTextMinSize, resizeTextMaxSize;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
    }
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1, fadeDuration = .1f }; } }
    }
    public struct SpriteState { public Sprite highlightedSprite, pressedSprite, disabledSprite; }
    public class Selectable : Behaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        public Transition transition = Transition.ColorTint;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public SpriteState spriteState;
        public Graphic targetGraphic;
        public bool interactable = true;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool IsInteractable() { return interactable && enabled; }
        /// <summary>
        /// Select does nothing in this stub, while in Unity it makes this object the EventSystem's
        /// selected object.
        /// </summary>
        public void Select() { }
    }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>What a tap does: runs onClick when the button can be used.</summary>
        public void Press() { if (IsInteractable() && gameObject.activeInHierarchy) onClick.Invoke(); }
    }
    public class ToggleGroup : Behaviour { public bool allowSwitchOff; }
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public Graphic graphic;
        public ToggleGroup group;
        bool on;
        /// <summary>Turning on a toggle of a group turns the group's others off first.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value && group != null) foreach (var t in GameObject.All.SelectMany(g => g.GetComponents<Toggle>()).ToArray()) if (t != this && t.group == group) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
        /// <summary>What a tap does: flips the toggle, or only turns it on in a group.</summary>
        public void Press() { if (IsInteractable() && gameObject.activeInHierarchy) isOn = (group != null && !group.allowSwitchOff) || !isOn; }
    }
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent, placeholderText;
        public ContentType contentType;
        public InputType inputType;
        public int characterLimit;
        string value = "";
        public Graphic placeholder;
        /// <summary>
        /// Unlike Unity's InputField, this setter raises onValueChanged even when the text is
        /// unchanged, and it ignores characterLimit and contentType.
        /// </summary>
        public string text { get { return value; } set { this.value = value ?? ""; if (textComponent != null) textComponent.text = this.value; onValueChanged.Invoke(this.value); } }
        public bool isFocused;
        public float caretBlinkRate;
        public Color selectionColor;
        public void ActivateInputField() { isFocused = true; }
        public void DeactivateInputField() { isFocused = false; }
    }
    /// <summary>
    /// Here value is a plain field, so nothing clamps it to minValue and maxValue, nothing rounds
    /// it for wholeNumbers, and no event fires, all of which Unity's Slider does.
    /// </summary>
    public class Slider : Selectable { public float value, minValue, maxValue = 1f; public bool wholeNumbers; }
    public class Scrollbar : Selectable { public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom } public Direction direction; public float value, size = 1f; public int numberOfSteps; }
    public class ScrollRect : Behaviour { public enum MovementType { Unrestricted, Elastic, Clamped } public MovementType movementType; public bool inertia = true; public float decelerationRate = .135f, scrollSensitivity = 1f; public RectTransform content; public bool horizontal, vertical = true; public float verticalNormalizedPosition = 1f, horizontalNormalizedPosition; public Scrollbar verticalScrollbar, horizontalScrollbar; }
    public class LayoutElement : Behaviour { public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight; public bool ignoreLayout; }
    public class ContentSizeFitter : Behaviour { public enum FitMode { Unconstrained, MinSize, PreferredSize } public FitMode horizontalFit, verticalFit; }
    public class CanvasScaler : Behaviour { }
    public class Mask : Behaviour { }
    public class VerticalLayoutGroup : Behaviour { public float spacing; public bool childForceExpandHeight, childForceExpandWidth; }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
    public class Canvas : Behaviour { public RenderMode renderMode; public Camera worldCamera; public int sortingOrder; public bool overrideSorting; }
    public class CanvasGroup : Behaviour { public float alpha = 1f; public bool interactable = true, blocksRaycasts = true; }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    public class PointerEventData : BaseEventData { public Vector2 position; public GameObject pointerPress; }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData e); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData e); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData e); }
    /// <summary>
    /// In Unity, current is set when an EventSystem is enabled; this stub's field stays null until
    /// code assigns it.
    /// </summary>
    public class EventSystem : Behaviour { public static EventSystem current; public GameObject currentSelectedGameObject; public void SetSelectedGameObject(GameObject g) { currentSelectedGameObject = g; } }
}
