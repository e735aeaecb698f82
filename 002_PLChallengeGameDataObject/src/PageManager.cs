#pragma warning disable 0618
#pragma warning disable 0649

using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects these to be set in the inspector: canvasCamera, uiController, pageList, and fontType
/// with an entry for every index TranslateManager.SelectLanguage can return. It also expects the
/// prefabs Canvas, Image, Button, Toggle, DropDownMenu, ScrollBar, InputField, Text and
/// DropDownButton under a Resources/Prefabs folder.
/// </summary>
public class PageManager : MonoBehaviour
{
    /// <summary>
    /// When not null, this becomes the worldCamera of every built canvas; when null, each canvas
    /// keeps whatever camera its prefab has.
    /// </summary>
    [SerializeField] public Camera canvasCamera;
    /// <summary>
    /// TextFormat.FormatSetting indexes this with TranslateManager.Instance.SelectLanguage(), so an
    /// index past the end throws while a page is being built.
    /// </summary>
    [SerializeField] public UnityEngine.Font[] fontType;
    [SerializeField] public UIController uiController;
    /// <summary>
    /// Order matters: CallChangeUI uses the position in this list when intFlag is true, and Init
    /// and RefreshCanvas build pages in this order.
    /// </summary>
    [SerializeField] public List<CanvasList> pageList;

    /// <summary>
    /// Keyed by canvasName; the element dictionaries below are keyed by the element's name. A name
    /// must be unique within its kind across all pages, because a duplicate is logged and only the
    /// first registration is kept.
    /// </summary>
    private Dictionary<string, CanvasList> canvasDictionary = new Dictionary<string, CanvasList>();
    private Dictionary<string, ButtonSetting> buttonDictionary = new Dictionary<string, ButtonSetting>();
    private Dictionary<string, DropDownMenuSetting> dropDownDictionary = new Dictionary<string, DropDownMenuSetting>();
    private Dictionary<string, ToggleSetting> toggleDictionary = new Dictionary<string, ToggleSetting>();
    private Dictionary<string, InputFieldSetting> inputfieldDictionary = new Dictionary<string, InputFieldSetting>();
    private Dictionary<string, TextSetting> textDictionary = new Dictionary<string, TextSetting>();
    private Dictionary<string, ImageSetting> imageDictionary = new Dictionary<string, ImageSetting>();

    /// <summary>
    /// Prefix for Resources.Load; for example "Prefabs/" + "Button" loads the asset at
    /// Resources/Prefabs/Button.
    /// </summary>
    private string UIPrefabsPath = "Prefabs/";

    // temporary group for only one toggle in one canvas
    private ToggleGroup tempToggleGroup = null;


    /// <summary>
    /// Set in Awake. CheckNeedPanel and TextFormat read it while a page is being built, so it must
    /// be set before Init or RefreshCanvas runs.
    /// </summary>
    public static PageManager Instance { get; private set; }

    // To change Rect surface
    public static void AnchorsToCorners(RectTransform t)
    {
        // Turns pixel offsets into anchor fractions so the rect covers the same area but stretches
        // with its parent. Each anchor moves by its offset divided by the parent size, and then
        // the offsets are zeroed. Example: parent width 200, anchorMin.x 0.5 and offsetMin.x -50
        // give 0.5 + (-50 / 200) = 0.25.
        RectTransform parent = t.parent as RectTransform;

        // Without a RectTransform parent there is no size to divide by, so the rect is left as it
        // is.
        if (t == null || parent == null)
        {
            return;
        }

        Vector2 newAnchorsMin = new Vector2(t.anchorMin.x + t.offsetMin.x / parent.rect.width,
                                            t.anchorMin.y + t.offsetMin.y / parent.rect.height);
        Vector2 newAnchorsMax = new Vector2(t.anchorMax.x + t.offsetMax.x / parent.rect.width,
                                            t.anchorMax.y + t.offsetMax.y / parent.rect.height);

        t.anchorMin = newAnchorsMin;
        t.anchorMax = newAnchorsMax;
        // The offsets must be zeroed only after both anchors are computed, because the new anchors
        // are derived from the old offsets.
        t.offsetMin = t.offsetMax = new Vector2(0, 0);
    }

    /// <summary>
    /// Keeps the first instance and destroys the whole GameObject of any later copy.
    /// IOManager.Instance is read here, so it must already exist when this Awake runs.
    /// </summary>
    private void Awake()
    {
        if (Instance)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            Instance = this;

            // These delegates let IOManager request page changes and input-field text without
            // holding a PageManager reference. Assigning replaces any handlers stored there
            // before.
            IOManager.Instance.changeUISceneAction = new Action<string, bool>(CallChangeUI);
            IOManager.Instance.inputFieldDataAction = new Action<string>(GetInputField);
        }
    }

    /// <summary>
    /// Builds every page in pageList order. Nothing shown here calls it, so the caller must invoke
    /// it after Awake. A second call creates a second set of canvases and logs a duplicate-name
    /// error for each page and element.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < pageList.Count; i++)
        {
            CreateCanvas(i);
        }
    }

    private void Start()
    {
        
    }

    private void Update()
    {

    }

    /// <summary>
    /// data is either a page index (when intFlag is true) or a canvasName. int.Parse throws
    /// FormatException for non-numeric text, a bad index throws ArgumentOutOfRangeException, and an
    /// unknown name throws KeyNotFoundException. Null or empty data does nothing.
    /// </summary>
    private void CallChangeUI(string data, bool intFlag)
    {
        if (string.IsNullOrEmpty(data))
        {
            return;
        }

        CanvasList canvasObject;

        if (intFlag)
        {
            canvasObject = pageList[int.Parse(data)];
        }
        else
        {
            canvasObject = canvasDictionary[data];
        }

        // Hiding everything first leaves only the requested page, plus its parent, active. It also
        // empties every input field on every page.
        HidePage();

        // A page with a canvasParent shows that page first and then itself, so both are active
        // together. For example, a page whose canvasParent is "Menu" activates Menu and then
        // itself. The parent name must be a registered canvasName.
        if (!string.IsNullOrEmpty(canvasObject.canvasParent))
        {
            CanvasList canvasParentObject = canvasDictionary[canvasObject.canvasParent];
            ShowPage(canvasParentObject.canvasGO);
        }

        ShowPage(canvasObject.canvasGO);

        // The transition is started only when the target page's own transition is not None; the
        // page is already active either way.
        if (canvasObject.transitionSystem.transitionType != TransitionType.None)
        {
            uiController.ActivateUI();
        }
    }

    // Hide all the Page
    public void HidePage()
    {
        // Deactivates every page in pageList and clears every input field, not just those of the
        // visible page. Code that needs typed text, such as a GetInputField request, must read it
        // before the page switch.
        foreach (CanvasList i in pageList)
        {
            i.canvasGO.SetActive(false);

            foreach(var j in i.inputFieldList)
            {
                j.ClearField();
            }
        }
    }

    // Show the Page we want to show
    private void ShowPage(GameObject obj)
    {
        // canvasGO stays null until CreateCanvas has run for that page, so an unbuilt page is
        // skipped here.
        if (obj == null)
        {
            return;
        }

        obj.SetActive(true);
    }

    /// <summary>
    /// Rebuilds each page from its settings, which re-applies the translated text, sprites and
    /// fonts that are read only at build time. Names are removed before each rebuild so that
    /// re-registering does not log duplicates. Object.Destroy is deferred to the end of the frame,
    /// so old and new objects coexist until then. Every rebuilt page ends hidden.
    /// </summary>
    public void RefreshCanvas()
    {
        for (int i = 0; i < pageList.Count; i++)
        {
            // canvasRef is the Canvas on the same object as canvasGO, so this removes the whole
            // page together with its elements.
            GameObject.Destroy(pageList[i].canvasRef.gameObject);

            DestroyDictionaryCanvas(i);

            CreateCanvas(i);
        }
    }

    /// <summary>
    /// Removes only the names listed in this page's settings; the ContainsKey guards make names
    /// that were never registered harmless.
    /// </summary>
    private void DestroyDictionaryCanvas(int _canvasIndex)
    {
        CanvasList tempCanvasref = pageList[_canvasIndex];

        if (canvasDictionary.ContainsKey(tempCanvasref.canvasName))
        {
            canvasDictionary.Remove(tempCanvasref.canvasName);
        }
        foreach (ImageSetting i in tempCanvasref.imageList)
        {
            if (imageDictionary.ContainsKey(i.name))
            {
                imageDictionary.Remove(i.name);
            }
        }
        foreach (ButtonSetting i in tempCanvasref.buttonList)
        {
            if (buttonDictionary.ContainsKey(i.name))
            {
                buttonDictionary.Remove(i.name);
            }
        }
        foreach (ToggleSetting i in tempCanvasref.toggleList)
        {
            if (toggleDictionary.ContainsKey(i.name))
            {
                toggleDictionary.Remove(i.name);
            }
        }
        foreach (DropDownMenuSetting i in tempCanvasref.dropDownList)
        {
            if (dropDownDictionary.ContainsKey(i.name))
            {
                dropDownDictionary.Remove(i.name);
            }
        }
        foreach (InputFieldSetting i in tempCanvasref.inputFieldList)
        {
            if (inputfieldDictionary.ContainsKey(i.name))
            {
                inputfieldDictionary.Remove(i.name);
            }
        }
        foreach (TextSetting i in tempCanvasref.textList)
        {
            if (textDictionary.ContainsKey(i.name))
            {
                textDictionary.Remove(i.name);
            }
        }
    }

    // Created all Canvas UI
    private void CreateCanvas(int index)
    {
        // The canvas is instantiated and bound to its settings first. Elements are later parented
        // under GetChild(0), so the Canvas prefab needs at least one child.
        GameObject obj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "Canvas"));

        CanvasList tempCanvasref = pageList[index];

        tempCanvasref.SetupCanvas(obj, canvasCamera);
        // A page with a duplicate canvasName is still built, but name lookups always reach the
        // first page that used the name.
        if (!canvasDictionary.ContainsKey(tempCanvasref.canvasName))
        {
            canvasDictionary.Add(tempCanvasref.canvasName, tempCanvasref);
        }
        else
        {
            DictionaryErrorMsg(tempCanvasref.canvasName);
        }

        // check need create ToggleGroup or not
        // (toggle in group can only select one toggle)
        if (tempCanvasref.toggleGroup)
        {
            // A page that asks for a group gets one ToggleGroup on its canvas root, and all its
            // toggles share it, so turning one on switches the others off. The field is reset to
            // null otherwise, so a group from an earlier page is never reused.
            tempToggleGroup = tempCanvasref.CreateToggleGroup(obj);
        }
        else
        {
            tempToggleGroup = null;
        }

        // Element kinds are built in a fixed order: images, buttons, toggles, drop-downs, input
        // fields, then texts. Each element becomes a later sibling under the same container, and
        // UGUI draws later siblings over earlier ones, so texts draw above images on a page.
        foreach (ImageSetting i in tempCanvasref.imageList)
        {
            // Each element follows the same steps: instantiate, configure from its settings,
            // parent under the page container, attach a UISystem carrying its transition data,
            // register its name, and apply its CanvasGroup flags.
            GameObject imageObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "Image"));

            i.SettingUpImage(imageObj);
            imageObj.transform.SetParent(obj.transform.GetChild(0));

            // SettingUpUITransition fills a TempUISystem from the element's transition data and
            // reinitializes the new UISystem; uiController keeps the result.
            uiController.AddUISystem(i.transitionSystem.SettingUpUITransition(imageObj.AddComponent<UISystem>()));

            if (!imageDictionary.ContainsKey(i.name))
            {
                imageDictionary.Add(i.name, i);
            }
            else
            {
                DictionaryErrorMsg(i.name);
            }

            // SetInteractable reads a CanvasGroup from the prefab root, so every element prefab
            // must carry one.
            i.SetInteractable(imageObj);
        }

        foreach (ButtonSetting i in tempCanvasref.buttonList)
        {
            GameObject buttonObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "Button"));

            i.SettingUpButton(buttonObj);
            buttonObj.transform.SetParent(obj.transform.GetChild(0));

            uiController.AddUISystem(i.transitionSystem.SettingUpUITransition(buttonObj.AddComponent<UISystem>()));

            if (!buttonDictionary.ContainsKey(i.name))
            {
                buttonDictionary.Add(i.name, i);
            }
            else
            {
                DictionaryErrorMsg(i.name);
            }

            i.SetInteractable(buttonObj);
        }

        foreach (ToggleSetting i in tempCanvasref.toggleList)
        {
            GameObject toggleObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "Toggle"));

            // When tempToggleGroup is null the toggle stays independent of the others.
            i.SettingUpToggle(toggleObj, tempToggleGroup);
            toggleObj.transform.SetParent(obj.transform.GetChild(0));

            uiController.AddUISystem(i.transitionSystem.SettingUpUITransition(toggleObj.AddComponent<UISystem>()));

            if (!toggleDictionary.ContainsKey(i.name))
            {
                toggleDictionary.Add(i.name, i);
            }
            else
            {
                DictionaryErrorMsg(i.name);
            }

            i.SetInteractable(toggleObj);
        }

        foreach (DropDownMenuSetting i in tempCanvasref.dropDownList)
        {
            // Each drop-down needs two prefabs; SettingUpDropDown hands the ScrollBar instance to
            // ScrollFormat as the menu's vertical scrollbar.
            GameObject dropDownObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "DropDownMenu"));
            GameObject dropDownScrollbarObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "ScrollBar"));

            i.SettingUpDropDown(dropDownObj, dropDownScrollbarObj);
            dropDownObj.transform.SetParent(obj.transform.GetChild(0));

            uiController.AddUISystem(i.transitionSystem.SettingUpUITransition(dropDownObj.AddComponent<UISystem>()));

            if (!dropDownDictionary.ContainsKey(i.name))
            {
                dropDownDictionary.Add(i.name, i);
            }
            else
            {
                DictionaryErrorMsg(i.name);
            }

            i.SetInteractable(dropDownObj);
        }

        foreach (InputFieldSetting i in tempCanvasref.inputFieldList)
        {
            GameObject inputfieldObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "InputField"));

            i.SettingUpInputField(inputfieldObj);
            inputfieldObj.transform.SetParent(obj.transform.GetChild(0));

            uiController.AddUISystem(i.transitionSystem.SettingUpUITransition(inputfieldObj.AddComponent<UISystem>()));

            if (!inputfieldDictionary.ContainsKey(i.name))
            {
                inputfieldDictionary.Add(i.name, i);
            }
            else
            {
                DictionaryErrorMsg(i.name);
            }

            i.SetInteractable(inputfieldObj);
        }

        foreach (TextSetting i in tempCanvasref.textList)
        {
            GameObject textObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "Text"));

            i.SettingUpText(textObj);
            textObj.transform.SetParent(obj.transform.GetChild(0));

            uiController.AddUISystem(i.transitionSystem.SettingUpUITransition(textObj.AddComponent<UISystem>()));

            if (!textDictionary.ContainsKey(i.name))
            {
                textDictionary.Add(i.name, i);
            }
            else
            {
                DictionaryErrorMsg(i.name);
            }

            i.SetInteractable(textObj);
        }

        // The finished canvas is parented under this manager, which keeps all pages together in
        // the hierarchy.
        obj.transform.SetParent(transform);

        // Every page starts hidden and appears only through CallChangeUI or by being activated
        // directly.
        tempCanvasref.SetCanvasActive(false);
    }

    /// <summary>
    /// The result is delivered through IOManager.Instance.inputFieldData rather than returned. An
    /// empty or unknown name leaves the previous value in that field.
    /// </summary>
    public void GetInputField(string inputName)
    {
        if (string.IsNullOrEmpty(inputName))
        {
            return;
        }

        if (inputfieldDictionary.ContainsKey(inputName))
        {
            var tempInputField = inputfieldDictionary[inputName];
            IOManager.Instance.inputFieldData = tempInputField.GetInputFieldString();
        }
    }

    /// <summary>
    /// This getter and the ones below return null for names that are not registered, so callers
    /// must check the result. They reflect the state after the last Init or RefreshCanvas.
    /// </summary>
    public GameObject GetCanvasGameObject(string name)
    {
        if (canvasDictionary.ContainsKey(name))
        {
            return canvasDictionary[name].canvasGO;
        }

        return null;
    }

    public ButtonSetting GetButtonGameObject(string name)
    {
        if (buttonDictionary.ContainsKey(name))
        {
            return buttonDictionary[name];
        }

        return null;
    }

    public ToggleSetting GetToggleGameObject(string name)
    {
        if (toggleDictionary.ContainsKey(name))
        {
            return toggleDictionary[name];
        }

        return null;
    }

    public InputFieldSetting GetInputfieldGameObject(string name)
    {
        if (inputfieldDictionary.ContainsKey(name))
        {
            return inputfieldDictionary[name];
        }

        return null;
    }

    public TextSetting GetTextGameObject(string name)
    {
        if (textDictionary.ContainsKey(name))
        {
            return textDictionary[name];
        }

        return null;
    }

    public ImageSetting GetImageGameObject(string name)
    {
        if (imageDictionary.ContainsKey(name))
        {
            return imageDictionary[name];
        }

        return null;
    }

    public DropDownMenuSetting GetDropDownGameObject(string name)
    {
        if (dropDownDictionary.ContainsKey(name))
        {
            return dropDownDictionary[name];
        }

        return null;
    }

    // Display Dictionary Error
    private void DictionaryErrorMsg(string name)
    {
        Debug.LogError("UI Object name '" + name + "' have been used");
    }

    /// <summary>
    /// A coroutine that waits for the WWW download. On success it builds a sprite covering the
    /// whole texture, with a centred pivot and 100 pixels per unit, and assigns it to the Image on
    /// _imageGO. Any error leaves the image unchanged.
    /// </summary>
    IEnumerator GetUrlImage(GameObject _imageGO, string path)
    {
        WWW www = new WWW(path);
        yield return www;
        if (www.isDone && www.error == null)
        {
            Texture2D texture = www.texture;
            Sprite newSprite = Sprite.Create(
                texture,
                new Rect(0, 0, texture.width, texture.height),
                new Vector2(0.5f, 0.5f),
                100.0f);

            _imageGO.GetComponent<Image>().sprite = newSprite;
        }
    }

    public void ChangeUserImage(string ImageNameGO, string path)
    {
        // The name must belong to a registered image: for an unknown name the lookup returns null
        // and reading imageGO throws NullReferenceException before the download starts.
        GameObject tempImageGO = GetImageGameObject(ImageNameGO).imageGO;
        StartCoroutine(GetUrlImage(tempImageGO, path));
    }

    // to set object which the drop down panel can be changed
    public void SetDropDownPanel()
    {
        // Fills the drop-down registered as RegisterPage_Country_DropDown with one child button
        // per entry of CountryData.Instance.CountryList. It must run after Init, and each call
        // instantiates another full set of child buttons.
        DropDownMenuSetting tempRegisterCountry = GetDropDownGameObject("RegisterPage_Country_DropDown");

        if (tempRegisterCountry.name == "RegisterPage_Country_DropDown")
        {
            tempRegisterCountry.SetMaxContent(CountryData.Instance.CountryList);
        }

        // When no content list is set, no child buttons are created.
        if (tempRegisterCountry.GetMaxContent() != null)
        {
            for (int i = 0; i < tempRegisterCountry.GetMaxContent().Count; i++)
            {
                GameObject dropDownButtonObj = (GameObject)Instantiate(Resources.Load(UIPrefabsPath + "DropDownButton"));
                // The drop-down passes itself as _dropDown, so its child buttons use its own child
                // formats and open and close its own panel.
                tempRegisterCountry.SettingUpDropDownPanel(dropDownButtonObj, tempRegisterCountry, tempRegisterCountry.GetMaxContent()[i]);
            }
        }
    }

    /// <summary>
    /// Describes one page. SetupCanvas fills canvasGO and canvasRef; the arrays hold the elements
    /// CreateCanvas builds on this page.
    /// </summary>
    [Serializable]
    public class CanvasList
    {
        public string canvasName;
        public bool canvasActive;
        /// <summary>
        /// canvasName of another page that CallChangeUI shows together with this one; an empty
        /// value means none.
        /// </summary>
        public string canvasParent;
        public Sprite panelTexture;
        public Vector3 panelPos;
        public Vector2 panelSize;
        public Vector2 panelPivot = new Vector2(0.5f, 0.5f);
        public Color panelColor = Color.white;
        public Material panelShader;
        public Image.Type panelType = Image.Type.Sliced;
        public bool panelFillCenter = true;
        public GameObject canvasGO;
        public Canvas canvasRef;
        /// <summary>
        /// When true, CreateCanvas gives this page's toggles a shared ToggleGroup.
        /// </summary>
        public bool toggleGroup = false;

        public UITransitionSystem transitionSystem;

        public ButtonSetting[] buttonList;
        public DropDownMenuSetting[] dropDownList;
        public ToggleSetting[] toggleList;
        public InputFieldSetting[] inputFieldList;
        public TextSetting[] textList;
        public ImageSetting[] imageList;

        /// <summary>
        /// obj must carry a Canvas. The method forces ScreenSpaceCamera mode, zero position and
        /// unit scale, names the canvas after canvasName, and then styles the backdrop panel. A
        /// null camera keeps the prefab's worldCamera.
        /// </summary>
        public void SetupCanvas(GameObject obj, Camera camera)
        {
            Canvas tempCanvas = obj.GetComponent<Canvas>();
            if (camera != null)
            {
                tempCanvas.worldCamera = camera;
            }
            canvasGO = obj;
            canvasRef = tempCanvas;
            tempCanvas.renderMode = RenderMode.ScreenSpaceCamera;
            tempCanvas.name = canvasName;
            tempCanvas.transform.position = Vector3.zero;
            tempCanvas.transform.localScale = Vector3.one;

            CheckNeedPanel();
        }

        public ToggleGroup CreateToggleGroup(GameObject obj)
        {
            return obj.AddComponent<ToggleGroup>();
        }

        /// <summary>
        /// Styles the first Image found in the canvas hierarchy as the page backdrop. Without a
        /// panelTexture the panel is made fully transparent with Color.clear, but it stays in place
        /// and still gets a UISystem, so the page transition also drives it.
        /// </summary>
        private void CheckNeedPanel()
        {
            Image panelImage = canvasGO.GetComponentInChildren<Image>();

            if (panelTexture != null)
            {
                panelImage.sprite = panelTexture;
                panelImage.rectTransform.localPosition = panelPos;
                panelImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, panelSize.x);
                panelImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, panelSize.y);
                panelImage.rectTransform.pivot = panelPivot;
                panelImage.color = panelColor;
                panelImage.material = panelShader;
                panelImage.type = panelType;
                panelImage.fillCenter = panelFillCenter;
            }
            else
            {
                panelImage.color = Color.clear;
            }
            
            PageManager.Instance.uiController.AddUISystem(transitionSystem.SettingUpUITransition(panelImage.gameObject.AddComponent<UISystem>()));
        }

        public void SetCanvasActive(bool show)
        {
            canvasGO.SetActive(show);
        }
    }

    /// <summary>
    /// Describes one button. SettingUpButton fills buttonGO and buttonRef, which later listener
    /// setup depends on.
    /// </summary>
    [Serializable]
    public class ButtonSetting
    {
        public string name;
        public bool buttonActive;
        public GameObject buttonGO;
        public Button buttonRef;
        public Vector3 buttonPos;
        public Vector2 buttonSize;
        /// <summary>
        /// Only ColorTint and SpriteSwap receive colours or sprites from this class; any other mode
        /// keeps the prefab's values.
        /// </summary>
        public Selectable.Transition buttonTransitionType = Selectable.Transition.SpriteSwap;
        /// <summary>
        /// On click, the method named by callbackFunction is sent via SendMessage to every
        /// MonoBehaviour on this object; both fields must be set for the listener to be added.
        /// </summary>
        public GameObject targetCallbackFunction;
        public string callbackFunction;
        public bool interactable;
        public bool blockRaycast;

        public TransitionColor colorTint;
        public TransitionImage spriteSwap;

        public ImageFormat imageData;
        public TextFormat textData;
        public UITransitionSystem transitionSystem;

        /// <summary>
        /// The listener reads this field at click time, so assigning a new action after
        /// AddUIButtonListener takes effect without adding the listener again.
        /// </summary>
        public Action buttonAction;
        public Action<int> buttonIntAction;

        int buttonId;

        /// <summary>
        /// Removes every onClick listener, including the SendMessage one added during setup, so a
        /// button runs either the inspector callback or buttonAction, whichever was wired last. If
        /// buttonAction is null the button ends up with no listener.
        /// </summary>
        public void AddUIButtonListener()
        {
            buttonRef.onClick.RemoveAllListeners();

            if (buttonAction != null)
            {
                buttonRef.onClick.AddListener(() => { buttonAction(); });
            }
        }

        /// <summary>
        /// SendMessage uses the default option, so Unity logs an error at click time when no
        /// component on the target has a method with that name.
        /// </summary>
        private void AddCustomUIButtonListener(Button buttons)
        {
            if (buttons == null)
            {
                return;
            }

            buttons.onClick.RemoveAllListeners();

            if (!string.IsNullOrEmpty(callbackFunction) && targetCallbackFunction != null)
            {
                buttons.onClick.AddListener(() => { targetCallbackFunction.SendMessage(callbackFunction); });
            }
        }

        /// <summary>
        /// Applies settings in this order: position and scale, transition, background image, label,
        /// stored references, optional callback, and finally the active state.
        /// </summary>
        public void SettingUpButton(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }

            Button tempButton = obj.GetComponent<Button>();
            Image tempImage = obj.GetComponent<Image>();

            tempImage.rectTransform.anchoredPosition3D = buttonPos;
            tempButton.transform.localScale = Vector3.one;
            tempButton.transition = buttonTransitionType;

            // The size must be stored before FormatSetting because FormatSetting writes imageSize
            // into sizeDelta; buttonSize therefore overrides any size held in imageData.
            imageData.SetImageSize(buttonSize);
            tempImage = imageData.FormatSetting(tempImage);

            // The enum is compared by name, so "ColorTint" matches
            // Selectable.Transition.ColorTint.
            if(buttonTransitionType.ToString() == "ColorTint")
            {
                tempButton.colors = colorTint.SetupTransition();
            }else if(buttonTransitionType.ToString() == "SpriteSwap")
            {
                tempButton.spriteState = spriteSwap.SetupTransition();
            }

            // The first Text found in the button's children is treated as its label, so the prefab
            // must contain one.
            Text tempText = obj.GetComponentInChildren<Text>();

            tempText = textData.FormatSetting(tempText);

            buttonGO = obj;
            buttonRef = tempButton;
            tempButton.name = name;

            if (targetCallbackFunction != null)
            {
                AddCustomUIButtonListener(tempButton);
            }

            // buttonGO is assigned above before this call, because SetButtonActive works through
            // it.
            SetButtonActive(buttonActive);
        }

        public void SetButtonActive(bool show)
        {
            buttonGO.SetActive(show);
        }

        /// <summary>
        /// CanvasGroup flags apply to the whole element subtree: interactable false disables its
        /// selectables, and blockRaycast false lets clicks pass through to whatever is behind it.
        /// </summary>
        public void SetInteractable(GameObject Obj)
        {
            CanvasGroup tempCanvasGroup = Obj.GetComponent<CanvasGroup>();

            tempCanvasGroup.interactable = interactable;
            tempCanvasGroup.blocksRaycasts = blockRaycast;
        }
    }

    /// <summary>
    /// Describes a drop-down. A main button opens and closes a panel; the panel holds a ScrollRect
    /// whose content sub-panel stacks one child button per entry vertically.
    /// </summary>
    [Serializable]
    public class DropDownMenuSetting
    {
        public string name;
        public bool buttonActive;
        /// <summary>
        /// Sets the panel's initial visibility and then tracks whether the panel is open, flipped
        /// by ShowDropMenu.
        /// </summary>
        public bool buttonPanelActive;
        public GameObject buttonGO;
        public Button buttonRef;
        public Vector3 buttonPos;
        public Vector2 buttonSize;

        /// <summary>
        /// Size of the visible panel; its y value is also used as the scrollbar height.
        /// </summary>
        public Vector2 dropDownPanelSize;
        /// <summary>
        /// The y value times the number of entries gives the height of the scrolling content.
        /// </summary>
        public Vector2 dropDownButtonSize;
        public Selectable.Transition buttonTransitionType = Selectable.Transition.SpriteSwap;
        public Selectable.Transition childButtonTransitionType = Selectable.Transition.SpriteSwap;
        public bool interactable;
        public bool blockRaycast;

        public TransitionColor colorTint;
        public TransitionImage spriteSwap;

        public TransitionColor childColorTint;
        public TransitionImage childSpriteSwap;

        public ContentSizeFitter.FitMode horizontalFitMode;
        public ContentSizeFitter.FitMode verticalFitMode;

        public ImageFormat imageData;
        public ImageFormat childImageData;
        public TextFormat textData;
        public LayoutElementFormat layoutData;
        public ScrollFormat scrollData;
        public UITransitionSystem transitionSystem;

        public Action buttonAction;
        GameObject dropDownPanel;
        GameObject dropDownSubPanel;

        /// <summary>
        /// The entry list, stored by reference through SetMaxContent. It must be set before
        /// SettingUpDropDownPanel, which reads its Count.
        /// </summary>
        private List<string> maxContents;

        /// <summary>
        /// Each click first opens or closes the panel and then, if passData is not empty, writes it
        /// into the main label. The main button is wired with an empty value so it only opens and
        /// closes the panel. A child button passes its entry, so picking one closes the open panel
        /// and shows the choice.
        /// </summary>
        private void AddDropDownListener(Button _dropDownButton, string passData = "")
        {
            if (_dropDownButton == null)
            {
                return;
            }

            _dropDownButton.onClick.RemoveAllListeners();
            _dropDownButton.onClick.AddListener(() => { ShowDropMenu(); DisplayTextOnDropDownMenu(passData); });
        }

        private void DisplayTextOnDropDownMenu(string _data)
        {
            if (!string.IsNullOrEmpty(_data))
            {
                buttonGO.GetComponentInChildren<Text>().text = _data;
            }
        }

        /// <summary>
        /// Flips the flag and the panel's active state together, which keeps the two in step.
        /// </summary>
        private void ShowDropMenu()
        {
            if (buttonPanelActive)
            {
                buttonPanelActive = false;
                dropDownPanel.SetActive(false);
            }
            else
            {
                buttonPanelActive = true;
                dropDownPanel.SetActive(true);
            }
        }

        /// <summary>
        /// Returns the main label: the last picked entry, or before any pick, the text textData
        /// gave it.
        /// </summary>
        public string GetText()
        {
            return buttonRef.GetComponentInChildren<Text>().text;
        }

        public List<string> GetMaxContent()
        {
            return maxContents;
        }

        public void SetMaxContent(List<string> _max)
        {
            maxContents = _max;
        }

        /// <summary>
        /// The first ContentSizeFitter found in the prefab's children becomes the drop-down panel.
        /// The panel gets a new sub-panel, and both are handed to ScrollFormat before the main
        /// button is styled.
        /// </summary>
        public void SettingUpDropDown(GameObject obj, GameObject scrollBar)
        {
            if (obj == null)
            {
                return;
            }

            Button tempButton = obj.GetComponent<Button>();
            Image tempImage = obj.GetComponent<Image>();

            ContentSizeFitter tempSizeFitter = obj.GetComponentInChildren<ContentSizeFitter>();
            tempSizeFitter.horizontalFit = horizontalFitMode;
            tempSizeFitter.verticalFit = verticalFitMode;

            dropDownPanel = tempSizeFitter.gameObject;
            dropDownPanel.GetComponent<RectTransform>().sizeDelta = dropDownPanelSize;
            // The panel's initial visibility comes from buttonPanelActive.
            dropDownPanel.SetActive(buttonPanelActive);

            // The new object is created at the scene root and then moved under the panel; its
            // RectTransform is required so it can serve as the ScrollRect content.
            dropDownSubPanel = new GameObject();
            dropDownSubPanel.AddComponent<RectTransform>();
            dropDownSubPanel.transform.SetParent(dropDownPanel.transform);

            // Passing null as the horizontal bar means only a vertical scrollbar is set up, with
            // its height equal to the panel's height.
            scrollData.FormatSetting(null, scrollBar, dropDownPanel, dropDownSubPanel, dropDownPanelSize.y);

            tempImage.rectTransform.anchoredPosition3D = buttonPos;
            tempButton.transform.localScale = Vector3.one;
            tempButton.transition = buttonTransitionType;

            imageData.SetImageSize(buttonSize);
            tempImage = imageData.FormatSetting(tempImage);

            if (buttonTransitionType.ToString() == "ColorTint")
            {
                tempButton.colors = colorTint.SetupTransition();
            }
            else if (buttonTransitionType.ToString() == "SpriteSwap")
            {
                tempButton.spriteState = spriteSwap.SetupTransition();
            }

            Text tempText = obj.GetComponentInChildren<Text>();

            tempText = textData.FormatSetting(tempText);

            buttonGO = obj;
            buttonRef = tempButton;
            tempButton.name = name;

            // Wired with an empty passData, so clicking the main button only opens and closes the
            // panel.
            AddDropDownListener(tempButton);

            SetButtonActive(buttonActive);
        }

        /// <summary>
        /// Recomputes the content height on each call; for example, a dropDownButtonSize of (200,
        /// 30) and 5 entries give (200, 150). The button itself is configured by _dropDown, not by
        /// this instance.
        /// </summary>
        public void SettingUpDropDownPanel(GameObject _dropDownButtonObj, DropDownMenuSetting _dropDown, string _name)
        {
            dropDownSubPanel.GetComponent<RectTransform>().sizeDelta = 
                new Vector2(dropDownButtonSize.x, dropDownButtonSize.y * maxContents.Count);

            // setup button
            _dropDown.SettingUpDropDownButton(_dropDownButtonObj, _name);
        }

        /// <summary>
        /// Styles one entry button with the child transition, the shared label format, a layout
        /// element and the child image format. It then places the button under the sub-panel so the
        /// VerticalLayoutGroup stacks it with the other entries.
        /// </summary>
        private void SettingUpDropDownButton(GameObject obj, string _text)
        {
            if (obj == null)
            {
                return;
            }

            Button tempButton = obj.GetComponent<Button>();
            Image tempImage = obj.GetComponent<Image>();

            tempButton.transition = childButtonTransitionType;

            if (childButtonTransitionType.ToString() == "ColorTint")
            {
                tempButton.colors = childColorTint.SetupTransition();
            }
            else if (childButtonTransitionType.ToString() == "SpriteSwap")
            {
                tempButton.spriteState = childSpriteSwap.SetupTransition();
            }

            Text tempText = obj.GetComponentInChildren<Text>();

            // The main label's format is reused, so every entry shares its font, size and colour.
            // FormatSetting writes the translated textData text, which the next line replaces with
            // the entry.
            tempText = textData.FormatSetting(tempText);

            tempText.text = _text;

            LayoutElement tempElement = obj.GetComponent<LayoutElement>();

            // LayoutElementFormat overrides only the values that are not -1, so any others keep
            // the prefab's settings.
            tempElement = layoutData.FormatSetting(tempElement);

            // Set Panel to button
            obj.transform.SetParent(dropDownSubPanel.transform);

            tempImage.rectTransform.anchoredPosition3D = buttonPos;
            tempImage.rectTransform.localScale = Vector3.one;

            tempImage = childImageData.FormatSetting(tempImage);

            // The entry text is passed so that clicking it writes the entry into the main label.
            AddDropDownListener(tempButton, _text);
        }


        public void SetButtonActive(bool show)
        {
            buttonGO.SetActive(show);
        }

        public void SetInteractable(GameObject Obj)
        {
            CanvasGroup tempCanvasGroup = Obj.GetComponent<CanvasGroup>();

            tempCanvasGroup.interactable = interactable;
            tempCanvasGroup.blocksRaycasts = blockRaycast;
        }
    }

    /// <summary>
    /// Describes one toggle. SettingUpToggle fills toggleGO and toggleRef, which the listener
    /// methods require.
    /// </summary>
    [Serializable]
    public class ToggleSetting
    {
        public string name;
        public bool toggleActive;
        public GameObject toggleGO;
        public Toggle toggleRef;
        public Vector3 togglePos;
        public Vector2 toggleSize;
        public Vector2 togglePivot = new Vector2(0.5f, 0.5f);
        public Selectable.Transition toggleTransitionType = Selectable.Transition.SpriteSwap;
        public GameObject targetCallbackFunction;
        public string callbackFunction;
        public bool interactable;
        public bool blockRaycast;

        public TransitionColor colorTint;
        public TransitionImage spriteSwap;

        public TextFormat textData;
        public ImageFormat bgImageData;
        public ImageFormat tickImageData;
        public UITransitionSystem transitionSystem;

        /// <summary>
        /// Called with the new on/off value after CheckToggleOn has updated interactability.
        /// </summary>
        public Action<bool> toggleAction;

        /// <summary>
        /// Removes every onValueChanged listener, including the SendMessage one from setup, and
        /// adds the checking wrapper only when toggleAction is set.
        /// </summary>
        public void AddUIToggleListener()
        {
            
            toggleRef.onValueChanged.RemoveAllListeners();
            
            if (toggleAction != null)
            {
                toggleRef.onValueChanged.AddListener((x) => { CheckToggleOn(x); });
            }
        }

        public void AddCustomUIToggleListener(Toggle toggle)
        {
            if (toggle == null)
            {
                return;
            }
            
            toggle.onValueChanged.RemoveAllListeners();
            
            if (!string.IsNullOrEmpty(callbackFunction) && targetCallbackFunction != null)
            {
                // SendMessage passes the toggle's new value as the argument to the named method.
                toggle.onValueChanged.AddListener((x) => { targetCallbackFunction.SendMessage(callbackFunction, x); });
            }
        }

        /// <summary>
        /// A toggle that is on and belongs to a group becomes non-interactable, so the user cannot
        /// click the selected option off. When another toggle in the group turns it off, it becomes
        /// clickable again. Outside a group it always stays clickable. Then toggleAction runs.
        /// </summary>
        private void CheckToggleOn(bool on)
        {
            if (toggleRef.isOn)
            {
                if (toggleRef.group != null)
                {
                    toggleRef.interactable = false;
                }
            }
            else
            {
                toggleRef.interactable = true;
            }

            toggleAction(on);
        }

        /// <summary>
        /// Sizes the toggle along its current anchors and then formats the tick graphic and the
        /// background separately. Both casts to Image require those graphics to be Images.
        /// </summary>
        public void SettingUpToggle(GameObject obj, ToggleGroup groups)
        {
            if (obj == null)
            {
                return;
            }

            Toggle tempToggle = obj.GetComponent<Toggle>();

            RectTransform tempRect = tempToggle.GetComponent<RectTransform>();

            tempRect.localPosition = togglePos;
            tempRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, toggleSize.x);
            tempRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, toggleSize.y);
            tempRect.pivot = togglePivot;
            tempToggle.transition = toggleTransitionType;

            // toggle.graphic is the checkmark shown while the toggle is on; tickImageData styles
            // it.
            Image tempImage = (Image)tempToggle.graphic;

            tempImage = tickImageData.FormatSetting(tempImage);

            if (toggleTransitionType.ToString() == "ColorTint")
            {
                tempToggle.colors = colorTint.SetupTransition();
            }
            else if (toggleTransitionType.ToString() == "SpriteSwap")
            {
                tempToggle.spriteState = spriteSwap.SetupTransition();
            }

            // The group is assigned only when one is given, so otherwise the prefab's own group
            // setting stays.
            if (groups != null)
            {
                tempToggle.group = groups;
            }

            Text tempText = obj.GetComponentInChildren<Text>();

            tempText = textData.FormatSetting(tempText);

            // targetGraphic is the background that the transition acts on; bgImageData styles it
            // and the result is assigned back.
            tempToggle.targetGraphic = bgImageData.FormatSetting((Image)tempToggle.targetGraphic );

            toggleGO = obj;
            toggleGO.name = name;
            toggleRef = tempToggle;

            if (targetCallbackFunction != null)
            {
                AddCustomUIToggleListener(tempToggle);
            }

            SetToggleActive(toggleActive);
        }

        /// <summary>
        /// Writes into the first Text in the toggle's children, without passing through
        /// translation.
        /// </summary>
        public void SetText(string _text)
        {
            toggleGO.GetComponentInChildren<Text>().text = _text;
        }

        public void SetToggleActive(bool show)
        {
            toggleGO.SetActive(show);
        }

        public void SetInteractable(GameObject Obj)
        {
            CanvasGroup tempCanvasGroup = Obj.GetComponent<CanvasGroup>();

            tempCanvasGroup.interactable = interactable;
            tempCanvasGroup.blocksRaycasts = blockRaycast;
        }
    }

    /// <summary>
    /// Describes one input field. SettingUpInputField fills inputFieldGO and inputFieldRef, which
    /// every text accessor and listener method requires.
    /// </summary>
    [Serializable]
    public class InputFieldSetting
    {
        public string name;
        public bool inputFieldActive;
        public InputField inputFieldRef;
        public GameObject inputFieldGO;
        public Vector3 inputFieldPos;
        public Vector2 inputFieldSize;
        /// <summary>
        /// Copied into characterLimit, where 0 means no limit.
        /// </summary>
        public int textLimit;
        public InputField.ContentType inputContent;
        public Selectable.Transition inputFieldTransitionType = Selectable.Transition.SpriteSwap;
        public float caretBlinkRate = 1.7f;
        public Color selectionColor = Color.white;
        public GameObject targetCallbackFunction;
        public string callbackFunction;

        public bool interactable;
        public bool blockRaycast;

        public TransitionColor colorTint;
        public TransitionImage spriteSwap;

        public ImageFormat imageData;
        public TextFormat displayFieldData;
        public TextFormat writingFieldData;
        public UITransitionSystem transitionSystem;

        /// <summary>
        /// Invoked from onEndEdit with the final text once AddUIInputFieldListener has wired it.
        /// </summary>
        public Action<string> inputFieldAction;

        public string GetInputFieldString()
        {
            return inputFieldRef.text;
        }

        public void SetInputFieldString(string _text)
        {
            inputFieldRef.text = _text;
        }

        /// <summary>
        /// HidePage calls this on every input field of every page, so the page must already be
        /// built or inputFieldRef is unset.
        /// </summary>
        public void ClearField()
        {
            inputFieldRef.text = string.Empty;
        }

        /// <summary>
        /// onEndEdit fires when editing finishes, on submit or loss of focus. As with buttons, this
        /// removes the SendMessage listener, so only one callback route stays active.
        /// </summary>
        public void AddUIInputFieldListener()
        {
            inputFieldRef.onEndEdit.RemoveAllListeners();

            if (inputFieldAction != null)
            {
                inputFieldRef.onEndEdit.AddListener((x) => { inputFieldAction(x); });
            }
        }

        public void AddCustomUIInputFieldListener(InputField field)
        {
            if (field == null)
            {
                return;
            }

            field.onEndEdit.RemoveAllListeners();

            if (!string.IsNullOrEmpty(callbackFunction) && targetCallbackFunction != null)
            {
                field.onEndEdit.AddListener((x) => { targetCallbackFunction.SendMessage(callbackFunction, x); });
            }
        }

        public void SettingUpInputField(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }

            InputField tempField = obj.GetComponent<InputField>();
            Image tempImage = obj.GetComponent<Image>();

            tempField.name = name;

            // load input setting

            tempField.characterLimit = textLimit;
            tempField.contentType = inputContent;
            tempField.caretBlinkRate = caretBlinkRate;
            tempField.selectionColor = selectionColor;

            // load image setting
            tempImage.rectTransform.localPosition = inputFieldPos;
            tempImage.transform.localScale = Vector3.one;


            // The field size is stored in imageData before FormatSetting writes it into sizeDelta.
            imageData.SetImageSize(inputFieldSize);
            tempImage = imageData.FormatSetting(tempImage);

            // load text setting

            Text[] tempText = obj.GetComponentsInChildren<Text>();
            // GetComponentsInChildren returns components in hierarchy order: the first Text gets
            // displayFieldData and the second gets writingFieldData. The prefab therefore needs at
            // least two Text children, or this throws IndexOutOfRangeException.
            tempText[0] = displayFieldData.FormatSetting(tempText[0]);
            tempText[1] = writingFieldData.FormatSetting(tempText[1]);

            if (inputFieldTransitionType.ToString() == "ColorTint")
            {
                tempField.colors = colorTint.SetupTransition();
            }
            else if (inputFieldTransitionType.ToString() == "SpriteSwap")
            {
                tempField.spriteState = spriteSwap.SetupTransition();
            }

            inputFieldGO = obj;
            inputFieldRef = tempField;

            if (targetCallbackFunction != null)
            {
                AddCustomUIInputFieldListener(tempField);
            }

            SetInputFieldActive(inputFieldActive);
        }

        public void SetInputFieldActive(bool show)
        {
            inputFieldGO.SetActive(show);
        }

        public void SetInteractable(GameObject Obj)
        {
            CanvasGroup tempCanvasGroup = Obj.GetComponent<CanvasGroup>();

            tempCanvasGroup.interactable = interactable;
            tempCanvasGroup.blocksRaycasts = blockRaycast;
        }
    }

    /// <summary>
    /// Describes one text label. SettingUpText fills textGO and textRef, which the setters below
    /// require.
    /// </summary>
    [Serializable]
    public class TextSetting
    {
        public string name;
        public bool textActive;
        public Vector3 textPos;
        public Vector2 textSize;
        public Vector2 textPivot = new Vector2(0.5f, 0.5f);

        public TextFormat textData;
        public GameObject textGO;
        public Text textRef;

        public bool interactable;
        public bool blockRaycast;

        public UITransitionSystem transitionSystem;

        public void SettingUpText(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }

            Text tempText = obj.GetComponent<Text>();

            tempText.name = name;
            tempText.rectTransform.localPosition = textPos;
            tempText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, textSize.x);
            tempText.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, textSize.y);
            tempText.rectTransform.pivot = textPivot;
            tempText.transform.localScale = Vector3.one;

            // TextFormat adds its offset to the position set above; for example, a textPos of (0,
            // 100, 0) and an offset of (10, 0, 0) end at (10, 100, 0).
            tempText = textData.FormatSetting(tempText);

            textGO = obj;
            textRef = tempText;

            SetTextActive(textActive);
        }

        /// <summary>
        /// Writes the given string directly, bypassing the translation applied at build time.
        /// </summary>
        public void SetText(string _text)
        {
            textGO.GetComponent<Text>().text = _text;
        }

        public void SetTextColor(Color _color)
        {
            textGO.GetComponent<Text>().color = _color;
        }

        public void SetTextActive(bool show)
        {
            textGO.SetActive(show);
        }

        public void SetInteractable(GameObject Obj)
        {
            CanvasGroup tempCanvasGroup = Obj.GetComponent<CanvasGroup>();

            tempCanvasGroup.interactable = interactable;
            tempCanvasGroup.blocksRaycasts = blockRaycast;
        }
    }

    /// <summary>
    /// Describes one image. SettingUpImage fills imageGO and imageRef, which SetImage,
    /// ChangeUserImage and SetImageActive use.
    /// </summary>
    [Serializable]
    public class ImageSetting
    {
        public string name;
        public bool imageActive;
        public Vector3 imagePos;
        public Vector2 imageSize;
        public Vector2 imagePivot = new Vector2(0.5f, 0.5f);

        public Sprite imageSprite;
        public Material imageShader;
        public Color imageColor = Color.white;
        public Image.Type imageType = Image.Type.Sliced;
        public bool imageFillCenter = true;

        public GameObject imageGO;
        public Image imageRef;

        public bool interactable;
        public bool blockRaycast;

        public UITransitionSystem transitionSystem;

        /// <summary>
        /// The sprite passes through TranslateManager.TranslateImage. Material, type and fill
        /// centre are applied only when a sprite is set, so an image without a sprite keeps the
        /// prefab's values for those but still takes imageColor, position and size.
        /// </summary>
        public void SettingUpImage(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }

            Image tempImage = obj.GetComponent<Image>();

            if (imageSprite != null)
            {
                tempImage.sprite = TranslateManager.Instance.TranslateImage(imageSprite);
            }
            
            tempImage.name = name;
            tempImage.color = imageColor;
            tempImage.rectTransform.localPosition = imagePos;
            tempImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, imageSize.x);
            tempImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, imageSize.y);
            tempImage.rectTransform.pivot = imagePivot;
            tempImage.transform.localScale = Vector3.one;

            if (imageSprite != null)
            {
                tempImage.material = imageShader;
                tempImage.type = imageType;
                tempImage.fillCenter = imageFillCenter;
            }

            imageGO = obj;
            imageRef = tempImage;

            SetImageActive(imageActive);
        }

        /// <summary>
        /// A null argument restores the configured sprite exactly as stored, without passing it
        /// through TranslateImage.
        /// </summary>
        public void SetImage(Sprite _sprite)
        {
            if(_sprite != null)
            {
                imageGO.GetComponent<Image>().sprite = _sprite;
            }
            else
            {
                imageGO.GetComponent<Image>().sprite = imageSprite;
            }
        }

        public void SetImageActive(bool show)
        {
            imageGO.SetActive(show);
        }

        public void SetInteractable(GameObject Obj)
        {
            CanvasGroup tempCanvasGroup = Obj.GetComponent<CanvasGroup>();

            tempCanvasGroup.interactable = interactable;
            tempCanvasGroup.blocksRaycasts = blockRaycast;
        }
    }

    /// <summary>
    /// Builds a SpriteState for SpriteSwap transitions from the translated sprites; any state whose
    /// sprite is unset stays empty in the result.
    /// </summary>
    [Serializable]
    public class TransitionImage
    {
        public Sprite imageHighlight;
        public Sprite imagePressed;
        public Sprite imageDisabled;

        public SpriteState SetupTransition()
        {
            SpriteState tempSpriteState;

            tempSpriteState = new SpriteState();

            if (imageHighlight != null)
            {
                tempSpriteState.highlightedSprite = TranslateManager.Instance.TranslateImage(imageHighlight);
            }
            if (imagePressed != null)
            {
                tempSpriteState.pressedSprite = TranslateManager.Instance.TranslateImage(imagePressed);
            }
            if (imageDisabled != null)
            {
                tempSpriteState.disabledSprite = TranslateManager.Instance.TranslateImage(imageDisabled);
            }

            return tempSpriteState;
        }
    }

    /// <summary>
    /// Builds a ColorBlock for ColorTint transitions. normalColor is always white, and only the
    /// highlighted, pressed and disabled colours, the multiplier and the fade duration in seconds
    /// come from here.
    /// </summary>
    [Serializable]
    public class TransitionColor
    {
        public Color colorHighlight = Color.white;
        public Color colorPressed = Color.white;
        public Color colorDisabled = Color.white;

        public float colorMultiplier = 1;
        public float fadeDuration = 0.1f;

        public ColorBlock SetupTransition()
        {
            ColorBlock tempColorBlock;

            tempColorBlock = new ColorBlock()
            {
                normalColor = Color.white,
                highlightedColor = colorHighlight,
                pressedColor = colorPressed,
                disabledColor = colorDisabled,
                colorMultiplier = colorMultiplier,
                fadeDuration = fadeDuration
            };

            return tempColorBlock;
        }
    }

    /// <summary>
    /// A reusable label style. Button, drop-down, toggle, input-field and text settings each apply
    /// one of these to a Text.
    /// </summary>
    [Serializable]
    public class TextFormat
    {
        public string text;
        public int inputFontSize = 40;
        public float inputFontSpace = 1;
        public Vector3 inputFontOffset = new Vector3(0, 0, 0);
        public Color inputFontColor = Color.white;
        public TextAnchor inputFontTextAlignment;
        public HorizontalWrapMode inputFontHorizontalOverflow;
        public VerticalWrapMode inputFontVerticalOverflow;
        public bool inputFontBestFit = false;
        /// <summary>
        /// The best-fit size bounds take effect only when inputFontBestFit is true.
        /// </summary>
        public int inputFontBestFitMinSize = 10;
        public int inputFontBestFitMaxSize = 40;

        public Material inputFontShader;

        public Text FormatSetting(Text textRef)
        {
            // The offset is added to the current local position, so formatting the same Text twice
            // shifts it twice.
            textRef.rectTransform.localPosition = new Vector3(textRef.rectTransform.localPosition.x + inputFontOffset.x,
                                                               textRef.rectTransform.localPosition.y + inputFontOffset.y,
                                                               textRef.rectTransform.localPosition.z + inputFontOffset.z);

            // The text is translated each time formatting runs, so RefreshCanvas picks up a
            // changed translation.
            textRef.text = TranslateManager.Instance.TranslateText(text);
            // The font follows the selected language index; fontType must hold an entry at that
            // index.
            textRef.font = PageManager.Instance.fontType[TranslateManager.Instance.SelectLanguage()];
            textRef.fontSize = inputFontSize;
            textRef.lineSpacing = inputFontSpace;
            textRef.color = inputFontColor;
            textRef.material = inputFontShader;
            textRef.alignment = inputFontTextAlignment;
            textRef.horizontalOverflow = inputFontHorizontalOverflow;
            textRef.verticalOverflow = inputFontVerticalOverflow;
            textRef.resizeTextForBestFit = inputFontBestFit;
            textRef.resizeTextMinSize = inputFontBestFitMinSize;
            textRef.resizeTextMaxSize = inputFontBestFitMaxSize;

            return textRef;
        }
    }

    /// <summary>
    /// A reusable image style. Apart from the sprite, every property it holds is written to the
    /// Image it formats.
    /// </summary>
    [Serializable]
    public class ImageFormat
    {
        public Sprite imageSprite;
        public Color imageColor = Color.white;
        public Vector2 imageSize;
        public Vector2 imagePivot = new Vector2(0.5f, 0.5f);

        public Material imageShader;
        public Image.Type imageType = Image.Type.Sliced;
        public bool imageFillCenter = true;

        /// <summary>
        /// This overwrites the stored size. The caller must run it before FormatSetting for the
        /// size to apply.
        /// </summary>
        public void SetImageSize(Vector2 _imageSize)
        {
            imageSize = _imageSize;
        }

        public Image FormatSetting(Image imageRef)
        {
            // The sprite is replaced only when one is configured, but colour, pivot, size,
            // material, type and fill centre are always overwritten, including a null material.
            if (imageSprite != null)
            {
                imageRef.sprite = TranslateManager.Instance.TranslateImage(imageSprite);
            }
            imageRef.color = imageColor;
            imageRef.rectTransform.pivot = imagePivot;
            imageRef.rectTransform.sizeDelta = imageSize;
            imageRef.material = imageShader;
            imageRef.type = imageType;
            imageRef.fillCenter = imageFillCenter;

            return imageRef;
        }
    }

    /// <summary>
    /// Inspector data for one element's transition; CallChangeUI reads a page's transitionType to
    /// decide whether to start the UI transition.
    /// </summary>
    [Serializable]
    public class UITransitionSystem
    {
        public string name;
        public ActivationType activationType;
        public TransitionType transitionType;
        public LeanTweenType movementType;
        public SlideInDirection transitionSlideIn;
        public SlideOutDirection transitionSlideOut;
        public bool isCustom = false;
        public Vector2 customPos;
        public PopDirection popDirection;
        public int transitionSpeed = 6;
        public float delayTime = 0;

        /// <summary>
        /// Copies these fields into a new TempUISystem bound to the given UISystem and calls
        /// ReInitialize only after all setters have run. The caller passes the result to
        /// uiController.AddUISystem.
        /// </summary>
        public TempUISystem SettingUpUITransition(UISystem system)
        {
            TempUISystem tempSystem = new TempUISystem();

            tempSystem.SetName(name);
            tempSystem.SetUISystem(system);
            tempSystem.SetTransitionType(transitionType);
            tempSystem.SetMovementType(movementType);
            tempSystem.SetSlide(transitionSlideIn, transitionSlideOut);
            tempSystem.SetPop(popDirection);
            tempSystem.SetIsCustom(isCustom, customPos);
            tempSystem.SetSpeed(transitionSpeed);
            tempSystem.SetDelayTime(delayTime);

            system.ReInitialize();

            return tempSystem;
        }
    }

    /// <summary>
    /// A value of -1 means the prefab's LayoutElement value is kept; any other number, including 0,
    /// replaces it.
    /// </summary>
    [Serializable]
    public class LayoutElementFormat
    {
        public int minWidth = -1;
        public int minHeight = -1;
        public int preferredWidth = -1;
        public int preferredHeight = -1;
        public int flexibleWidth = -1;
        public int flexibleHeight = -1;

        public LayoutElement FormatSetting(LayoutElement layoutElementRef)
        {
            if(minWidth != -1)
            {
                layoutElementRef.minWidth = minWidth;
            }
            if (minHeight != -1)
            {
                layoutElementRef.minHeight = minHeight;
            }
            if (preferredWidth != -1)
            {
                layoutElementRef.preferredWidth = preferredWidth;
            }
            if (preferredHeight != -1)
            {
                layoutElementRef.preferredHeight = preferredHeight;
            }
            if (flexibleWidth != -1)
            {
                layoutElementRef.flexibleWidth = flexibleWidth;
            }
            if (flexibleHeight != -1)
            {
                layoutElementRef.flexibleHeight = flexibleHeight;
            }

            return layoutElementRef;
        }
    }

    /// <summary>
    /// Scroll settings for a drop-down panel and its scrollbars.
    /// </summary>
    [Serializable]
    public class ScrollFormat
    {
        public Vector3 scrollPos;
        public Vector2 scrollPivot;
        public Vector2 scrollDeltaSize;
        public Scrollbar.Direction scrollDir;
        public bool horizontal;
        public bool vertical;

        public ScrollRect.MovementType movement;
        public float decelerationRate = 0.135f;
        public float scrollSensitivity = 1f;
        public bool inertia;

        public float buttonPanelSpacing;

        public Sprite scrollBackground;
        public ImageFormat imageButton;

        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;

        /// <summary>
        /// Adds a Mask so entries outside the panel are clipped, and a ScrollRect whose content is
        /// the sub-panel. The sub-panel gets a VerticalLayoutGroup that stacks the entries. Each
        /// scrollbar passed in is then styled, sized to the panel height, moved under the panel and
        /// linked to the ScrollRect.
        /// </summary>
        public void FormatSetting(GameObject _horizontalScroll, GameObject _verticalScroll, GameObject _panel, GameObject _subPanel, float _height)
        {
            _panel.AddComponent<Mask>();
            ScrollRect panelScroll = _panel.AddComponent<ScrollRect>();
            panelScroll.content = _subPanel.GetComponent<RectTransform>();
            panelScroll.movementType = movement;
            panelScroll.inertia = inertia;
            panelScroll.decelerationRate = decelerationRate;
            panelScroll.scrollSensitivity = scrollSensitivity;

            // spacing sets the gap between entries, and the two force-expand flags decide whether
            // entries stretch to fill the sub-panel's width and height.
            VerticalLayoutGroup subPanelLayout = _subPanel.AddComponent<VerticalLayoutGroup>();
            subPanelLayout.spacing = buttonPanelSpacing;
            subPanelLayout.childForceExpandHeight = childForceExpandHeight;
            subPanelLayout.childForceExpandWidth = childForceExpandWidth;

            if (_horizontalScroll != null)
            {
                _horizontalScroll.GetComponent<Image>().sprite = scrollBackground;
                RectTransform horizontalRect = _horizontalScroll.GetComponent<RectTransform>();
                // This sets the world position rather than the anchored position.
                horizontalRect.position = scrollPos;
                horizontalRect.pivot = scrollPivot;
                // The width comes from the settings and the height from the panel; for example, a
                // scrollDeltaSize.x of 20 and a panel height of 300 give a 20 × 300 bar.
                horizontalRect.sizeDelta = new Vector2(scrollDeltaSize.x, _height);

                Debug.Log(_horizontalScroll.name);

                Scrollbar horizontalScroller = _horizontalScroll.GetComponent<Scrollbar>();
                
                // Scrollbar.image is the Selectable's target graphic, and imageButton styles it.
                horizontalScroller.image = imageButton.FormatSetting(horizontalScroller.image);
                
                horizontalScroller.direction = scrollDir;
                horizontalScroller.transform.SetParent(_panel.transform);

                panelScroll.horizontalScrollbar = horizontalScroller;
            }

            if (_verticalScroll != null)
            {
                _verticalScroll.GetComponent<Image>().sprite = scrollBackground;
                RectTransform verticalRect = _verticalScroll.GetComponent<RectTransform>();
                verticalRect.position = scrollPos;
                verticalRect.pivot = scrollPivot;
                verticalRect.sizeDelta = new Vector2(scrollDeltaSize.x, _height);

                Scrollbar verticalScroller = _verticalScroll.GetComponent<Scrollbar>();
                
                verticalScroller.image = imageButton.FormatSetting(verticalScroller.image);
                
                // The same scrollDir applies whichever scrollbar slot is filled.
                verticalScroller.direction = scrollDir;
                verticalScroller.transform.SetParent(_panel.transform);

                panelScroll.verticalScrollbar = verticalScroller;
            }
        }
    }

}
