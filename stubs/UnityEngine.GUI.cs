// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle): OnGUI calls draw nothing,
// labels are recorded for the start's "show", and GUI.Button answers true for a click the start queued.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public class GUIStyleState { public Color textColor = Color.white; public Texture2D background; }
    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public FontStyle fontStyle;
        public Vector2 contentOffset;
        public bool wordWrap;
        public GUIStyleState normal = new GUIStyleState();
    }
    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), box = new GUIStyle(), window = new GUIStyle();
    }
    public enum EventType { mouseDown, mouseUp, repaint, layout }
    /// <summary>The OnGUI pass under way; the stand-in runs one repaint pass per frame.</summary>
    public class Event { public static Event current = new Event(); public EventType type = EventType.repaint; }
    public class GUIContent { public string text; public GUIContent(string t) { text = t; } }
    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static int depth;
        static readonly HashSet<string> clicks = new HashSet<string>();
        static string focused = "", nextName = "";
        /// <summary>What OnGUI drew in the last frame: labels, buttons and fields.</summary>
        public static readonly List<string> drawn = new List<string>();
        public static void Click(string text) { clicks.Add(text); }
        static readonly List<string> sinceButton = new List<string>();   // labels drawn since the last button: a click on one presses the next button (a table row)
        static string Draw(string t) { if (!string.IsNullOrEmpty(t)) { drawn.Add(t); sinceButton.Add(t); } return t; }
        public static void Label(Rect r, string text) { Draw(text); }
        public static void Label(Rect r, string text, GUIStyle s) { Draw(text); }
        public static void Label(Rect r, Texture t) { }
        public static void Box(Rect r, string text) { Draw(text); }
        public static bool Button(Rect r, string text)
        {
            bool hit = clicks.Remove(text) || sinceButton.Any(l => clicks.Remove(l));
            sinceButton.Clear();
            drawn.Add("[" + text + "]");
            return hit;
        }
        public static bool Button(Rect r, string text, GUIStyle s) { return Button(r, text); }
        public static bool Button(Rect r, Texture t) { return Button(r, t == null ? "" : t.name); }
        public static bool Button(Rect r, Texture t, GUIStyle s) { return Button(r, t); }
        public static void DrawTexture(Rect r, Texture t) { }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m) { }
        public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool a) { }
        public static Vector2 BeginScrollView(Rect r, Vector2 p, Rect v) { return p; }
        public static Vector2 BeginScrollView(Rect r, Vector2 p, Rect v, bool h, bool vt) { return p; }
        public static void EndScrollView() { }
        /// <summary>
        /// Calls the window function once and returns the rect as given, and DragWindow does
        /// nothing, so a window never moves, unlike Unity, which returns the rect after any drag.
        /// </summary>
        public static Rect Window(int id, Rect r, WindowFunction f, string title) { f(id); return r; }
        public static void SetNextControlName(string n) { nextName = n; }
        public static string GetNameOfFocusedControl() { return focused; }
        public static void FocusControl(string n) { focused = n; }
        /// <summary>
        /// Returns the text unchanged, so no typing ever reaches a field, unlike Unity, whose
        /// return value carries the user's edits; the text is recorded like a label.
        /// </summary>
        public static string TextField(Rect r, string t) { Draw(t); return t; }
        public static string TextField(Rect r, string t, int max) { return TextField(r, t); }
        public static string PasswordField(Rect r, string t, char mask) { Draw(new string(mask, (t ?? "").Length)); return t; }
        public static string PasswordField(Rect r, string t, char mask, int max) { return PasswordField(r, t, mask); }
        public static void DragWindow() { }
    }
}
