/*
 * Exercises the UI layer directly after a fresh program start against a stub on port 8659. Page
 * elements are rewired to call methods on a test receiver, and UISystem panels are built on the
 * login page and run through UIController transitions. TranslateManager is rebuilt twice with a
 * repeated text entry. The transition tests count running tweens with CheckTotalTweening and wait
 * up to five seconds for them to reach zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The UI framework under the pages (PageManager's element settings, UIController, UIManager, UISystem,
/// TranslateManager), from the start, against the server stand-in.</summary>
public class UiTests : IDisposable
{
    readonly Stubs.GameServerStub server = new Stubs.GameServerStub("http://127.0.0.1:8659/");

    public UiTests()
    {
        server.Start();
        Restart.Program("http://127.0.0.1:8659/");
    }

    public void Dispose() { server.Stop(); }

    static void Run(params string[] commands) { foreach (var c in commands) { Program.Run(c); Engine.Tick(1f / 30f); } }

    /// <summary>A script of the target object that a page element names as its callback.</summary>
    class Receiver : MonoBehaviour
    {
        /// <summary>
        /// Counters and last values let the test see how often each callback ran and with what
        /// argument.
        /// </summary>
        public int clicks, toggles; public bool toggled; public string edited;
        public void Clicked() { clicks++; }
        public void Toggled(bool on) { toggles++; toggled = on; }
        public void Edited(string text) { edited = text; }
    }

    [Fact]
    public void ElementsCallTheNamedMethodOfTheirTargetsScript()
    {
        var target = new GameObject("Target").AddComponent<Receiver>();
        Run("click BraneVio_UserButton");   // the page's elements are set up while it shows, as at its creation
        var button = PageManager.Instance.GetButtonGameObject("User_Cancel_Button");
        // The target and method name are changed, then the element's set-up is run again with
        // them.
        button.targetCallbackFunction = target.gameObject; button.callbackFunction = "Clicked";
        button.SettingUpButton(button.buttonGO);
        var toggle = PageManager.Instance.GetToggleGameObject("User_RememberMe_Toggle");
        toggle.targetCallbackFunction = target.gameObject; toggle.callbackFunction = "Toggled";
        toggle.SettingUpToggle(toggle.toggleGO, null);
        var field = PageManager.Instance.GetInputfieldGameObject("User_Username_InputField");
        field.targetCallbackFunction = target.gameObject; field.callbackFunction = "Edited";
        field.SettingUpInputField(field.inputFieldGO);

        // Each element is used once, so each count is expected to be exactly 1. The toggled value
        // must match the toggle's state after the click.
        Run("click User_RememberMe_Toggle", "type User_Username_InputField ann", "click User_Cancel_Button");
        Assert.Equal(1, target.toggles);
        Assert.Equal(toggle.toggleRef.isOn, target.toggled);
        Assert.Equal("ann", target.edited);
        Assert.Equal(1, target.clicks);
    }

    /// <summary>A panel on the login page with its transition, set up as PageManager sets up each element.</summary>
    static UISystem Panel(UIController ui, string name, TransitionType type, float width = 100f, bool custom = false)
    {
        var go = new GameObject(name);
        // Parented under the first child of the LoginAsUserPage canvas, the panel follows that
        // canvas's scale.
        go.transform.SetParent(PageManager.Instance.GetCanvasGameObject("LoginAsUserPage").transform.GetChild(0));
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 50);
        var system = go.AddComponent<UISystem>();
        // Both slide directions are RIGHT; customPos (7, 8) is where the panel is expected to go
        // when isCustom is set.
        var transition = new PageManager.UITransitionSystem { name = name, transitionType = type, transitionSlideIn = SlideInDirection.RIGHT,
                                                              transitionSlideOut = SlideOutDirection.RIGHT, isCustom = custom, customPos = new Vector2(7, 8) };
        // The controller registers the result of SettingUpUITransition, and the later ActivateUI
        // calls name the panel by that name.
        ui.AddUISystem(transition.SettingUpUITransition(system));
        return system;
    }

    [Fact]
    public void ANewTransitionWaitsForTheRunningOne()
    {
        var ui = PageManager.Instance.uiController;
        var fading = Panel(ui, "fading", TransitionType.None);
        ui.RemoveUISystem("fading");   // it moves as a member of the group only
        // The group carries the fade itself, with the fading panel as its only member.
        var group = new TempUISystem();
        group.SetName("group"); group.SetIsGroup(true); group.SetUISystems(new List<UISystem> { fading }); group.SetTransitionType(TransitionType.FADE);
        ui.AddUISystem(group);
        Panel(ui, "single", TransitionType.FADE);
        Panel(ui, "idle", TransitionType.None);

        // After these three calls only the group's fade is counted, so the later calls start no
        // second tween while it runs.
        ui.ActivateUI("group");
        ui.ActivateUI();
        ui.ActivateUI("group", "idle");
        Assert.Equal(1, ui.CheckTotalTweening());
        // The single panel's fade adds a second tween, and the repeated call with idle keeps the
        // count at 2.
        ui.ActivateUI("single");
        ui.ActivateUI("single", "idle");
        Assert.Equal(2, ui.CheckTotalTweening());
        Assert.True(Engine.RunUntil(() => ui.CheckTotalTweening() == 0, 5f));
        // Once every tween has ended, the group starts a new one.
        ui.ActivateUI("group", "idle");
        Assert.Equal(1, ui.CheckTotalTweening());
    }

    [Fact]
    public void PanelsTransitionOutOfSightAndBack()
    {
        var ui = PageManager.Instance.uiController;
        var canvas = PageManager.Instance.GetCanvasGameObject("LoginAsUserPage").GetComponent<RectTransform>();
        canvas.localScale = new Vector3(0.01f, 0.01f, 1f);   // a camera canvas in world units: 8 by 6
        canvas.sizeDelta = new Vector2(800, 600);
        var slide = Panel(ui, "slide", TransitionType.SLIDE, 150f);
        var custom = Panel(ui, "custom", TransitionType.SLIDE, custom: true);
        var flip = Panel(ui, "flip", TransitionType.FLIP);

        ui.ActivateUI();
        Assert.True(Engine.RunUntil(() => ui.CheckTotalTweening() == 0, 5f));
        // 4.75 is half the canvas width in world units (800 × 0.01 / 2 = 4) plus half the slide
        // panel's width (150 × 0.01 / 2 = 0.75), which places the panel just past the right edge.
        Assert.Equal(4.75f, slide.myRect.position.x, 3);
        // The custom panel goes to customPos (7, 8) instead.
        Assert.Equal(7f, custom.myRect.position.x, 3);
        Assert.Equal(8f, custom.myRect.position.y, 3);
        // The flip turns the panel 90 degrees, leaving it edge-on.
        Assert.Equal(90f, flip.transform.localEulerAngles.y % 360f, 3);

        // A second ActivateUI brings the panels back to x 0 and angle 0.
        ui.ActivateUI();
        Assert.True(Engine.RunUntil(() => ui.CheckTotalTweening() == 0, 5f));
        Assert.Equal(0f, slide.myRect.position.x, 3);
        Assert.Equal(0f, flip.transform.localEulerAngles.y % 360f, 3);
    }

    [Fact]
    public void TranslationsRegisterEveryEntryWhenATextRepeatsOrTheManagerWakesAgain()
    {
        var en = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        var zh = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        // The second pass checks that a manager created after the first one is destroyed registers
        // its entries again.
        for (int wake = 0; wake < 2; wake++)
        {
            UnityEngine.Object.Destroy(TranslateManager.Instance);   // as a new scene load leaves it
            var go = new GameObject("Translate");
            // Added to an inactive object, the component wakes only when the object is activated,
            // which is after its lists are filled.
            go.SetActive(false);
            var tm = go.AddComponent<TranslateManager>();
            // With two identical entries, the lookup must still succeed while the repeat is
            // present.
            tm.textDatabaseList = new[] { new TranslateManager.TextDatabase { normalText = "Yes", chineseText = "是" },
                                          new TranslateManager.TextDatabase { normalText = "Yes", chineseText = "是" } };
            tm.imageDatabaseList = new[] { new TranslateManager.ImageDatabase { normalImage = en, chineseImage = zh } };
            go.SetActive(true);
            // The newly woken manager must replace the destroyed one as Instance.
            Assert.Same(tm, TranslateManager.Instance);
            // With Chinese selected, the English text and sprite map to their Chinese
            // counterparts.
            tm.SetSelectedLanguage(TranslateManager.Language.Chinese);
            Assert.Equal("是", tm.TranslateText("Yes"));
            Assert.Same(zh, tm.TranslateImage(en));
        }
    }
}
