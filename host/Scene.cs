// The scene part of the start: builds the objects of scene.txt, fills the inspector fields the way the
// engine's serializer does (serializable classes made, lists empty, references to the scene's objects
// or to blank placeholders), builds the PageManager pages, then wakes everything as a scene load does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scene
{
    /// <summary>
    /// Game classes come from the assembly holding PLController, engine classes from the one
    /// holding GameObject; Fill walks the fields of game types only.
    /// </summary>
    static readonly Assembly game = typeof(PLController).Assembly, engine = typeof(GameObject).Assembly;
    /// <summary>
    /// Scene objects by name. A repeated object line adds to the same object, and Fill and Set
    /// resolve references through this map.
    /// </summary>
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    static Type TypeOf(string name)
    {
        // The game assembly is tried first, so a game class wins over an engine class of the same
        // name; "Button" with no such game class becomes UnityEngine.UI.Button.
        return game.GetType(name) ?? engine.GetType("UnityEngine." + name) ?? engine.GetType("UnityEngine.UI." + name) ?? engine.GetType(name);
    }

    static GameObject Make(string name, GameObject parent, params Type[] comps)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        foreach (var t in comps) go.AddComponent(t);
        return go;
    }

    /// <summary>A UI prefab of the Resources/Prefabs folder, kept under an inactive holder: out of the scene.</summary>
    static GameObject Prefab(GameObject holder, string name, params Type[] comps)
    {
        var go = Make(name, holder, comps);
        Resources.Add("Prefabs/" + name, go);
        return go;
    }

    static void Prefabs()
    {
        var holder = Make("Prefabs", null);
        // The inactive holder makes every prefab inactive in the hierarchy, so Show and the active
        // pass of Program.Find skip them.
        holder.SetActive(false);
        // Each prefab gets the children its UI component links to: a Toggle's checkmark under its
        // background, an InputField's placeholder and text, and a Scrollbar's handle.
        Make("Panel", Prefab(holder, "Canvas", typeof(Canvas), typeof(CanvasGroup)), typeof(Image));
        Prefab(holder, "Image", typeof(Image), typeof(CanvasGroup));
        Make("Text", Prefab(holder, "Button", typeof(Button), typeof(Image), typeof(CanvasGroup)), typeof(Text));
        var toggle = Prefab(holder, "Toggle", typeof(Toggle), typeof(CanvasGroup)).GetComponent<Toggle>();
        var background = Make("Background", toggle.gameObject, typeof(Image));
        toggle.targetGraphic = background.GetComponent<Image>();
        toggle.graphic = Make("Checkmark", background, typeof(Image)).GetComponent<Image>();
        Make("Label", toggle.gameObject, typeof(Text));
        var field = Prefab(holder, "InputField", typeof(InputField), typeof(Image), typeof(CanvasGroup)).GetComponent<InputField>();
        field.placeholder = Make("Placeholder", field.gameObject, typeof(Text)).GetComponent<Text>();
        field.textComponent = Make("Text", field.gameObject, typeof(Text)).GetComponent<Text>();
        Prefab(holder, "Text", typeof(Text), typeof(CanvasGroup));
        var menu = Prefab(holder, "DropDownMenu", typeof(Button), typeof(Image), typeof(CanvasGroup));
        Make("Text", menu, typeof(Text));
        Make("Panel", menu, typeof(Image), typeof(ContentSizeFitter));
        Make("Text", Prefab(holder, "DropDownButton", typeof(Button), typeof(Image), typeof(LayoutElement)), typeof(Text));
        var bar = Prefab(holder, "ScrollBar", typeof(Scrollbar), typeof(Image)).GetComponent<Scrollbar>();
        bar.image = Make("Handle", bar.gameObject, typeof(Image)).GetComponent<Image>();
    }

    public static void Load(string path)
    {
        Engine.Reset();
        Engine.Loading = true;
        named.Clear();
        Prefabs();
        var pages = new List<PageManager.CanvasList>();
        var sets = new List<string[]>();
        var inactive = new List<GameObject>();
        var parents = new List<(GameObject child, string parent)>();
        foreach (var raw in File.ReadAllLines(path))
        {
            // Lines are "object NAME" with component names, tag=, in=PARENT or inactive; "page
            // NAME [PARENT] [toggleGroup]"; "set OBJECT.COMPONENT.FIELD" with values from the
            // fourth word on. Any other first word is an element kind added to the latest page, so
            // a page line must come first. Blank lines and lines starting with # are skipped.
            var w = raw.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            if (w[0] == "object")
            {
                var go = named.TryGetValue(w[1], out var old) ? old : Make(w[1], null);
                named[w[1]] = go;
                foreach (var c in w.Skip(2))
                    if (c.StartsWith("tag=")) go.tag = c.Substring(4);
                    else if (c.StartsWith("in=")) parents.Add((go, c.Substring(3)));
                    else if (c == "inactive") inactive.Add(go);
                    else go.AddComponent(TypeOf(c));
            }
            else if (w[0] == "page") pages.Add(New<PageManager.CanvasList>(p => { p.canvasName = w[1]; p.canvasParent = w.Length > 2 && w[2] != "toggleGroup" ? w[2] : ""; p.toggleGroup = w.Contains("toggleGroup"); }));
            else if (w[0] == "set") sets.Add(w);
            else AddElement(pages.Last(), w[0], w[1]);
        }
        // These steps run after all lines are read and in this order. An in= may name a later
        // object, Fill sees the whole hierarchy, set values overwrite Fill's choices, and objects
        // are deactivated only once filled. An unknown parent throws.
        foreach (var (child, parent) in parents) child.transform.SetParent(named[parent].transform);
        foreach (var go in named.Values.ToArray())
            foreach (var c in go.GetComponents<Component>()) Fill(c, go, 0);
        foreach (var w in sets) Set(w[1].Split('.'), w.Skip(3).ToArray());
        foreach (var go in inactive) go.SetActive(false);
        foreach (var pm in named.Values.Select(g => g.GetComponent<PageManager>()).Where(p => p != null)) pm.pageList = pages;
        // The scene's 2D buttons (found by a touch point) each get a place of their own.
        int slot = 0;
        // BoxCollider2D objects still at their local origin are laid out 30 to a row and 40 apart,
        // starting from (-600, 300), so a touch at one's screen point finds only it. Both
        // coordinates use the slot before its increment: slot 0 gives (-600, 300) and slot 31
        // gives (-560, 260).
        foreach (var go in named.Values.Where(g => g.GetComponent<BoxCollider2D>() != null && g.transform.localPosition == Vector3.zero))
            go.transform.localPosition = new Vector3(-600 + 40 * (slot % 30), 300 - 40 * (slot++ / 30), 0);
        // A Button with no target graphic gets its own Image, if it has one.
        foreach (var button in GameObject.All.Select(g => g.GetComponent<Button>()).Where(x => x != null && x.targetGraphic == null))
            button.targetGraphic = button.GetComponent<Image>();
        Engine.EndLoading();
    }

    static T New<T>(Action<T> init) where T : class
    {
        // A non-public parameterless constructor is allowed. init runs after Fill, so its values
        // are the ones kept.
        var o = (T)Activator.CreateInstance(typeof(T), true);
        Fill(o, null, 0);
        init(o);
        return o;
    }

    static void AddElement(PageManager.CanvasList page, string kind, string name)
    {
        // The page field is the kind plus List, for example button gives buttonList. New already
        // set it to an empty array, which is rebuilt one longer with the new element last.
        var f = typeof(PageManager.CanvasList).GetField(kind + "List");
        var list = ((Array)f.GetValue(page)).Cast<object>().ToList();
        var el = Activator.CreateInstance(f.FieldType.GetElementType(), true);
        Fill(el, null, 0);
        // The name field gets the name. Bool fields named for the kind's Active flag, buttonActive
        // or interactable start true.
        foreach (var field in el.GetType().GetFields())
        {
            if (field.Name == "name") field.SetValue(el, name);
            else if (field.FieldType == typeof(bool) && (field.Name == kind + "Active" || field.Name == "buttonActive" || field.Name == "interactable")) field.SetValue(el, true);
        }
        list.Add(el);
        var arr = Array.CreateInstance(f.FieldType.GetElementType(), list.Count);
        for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
        f.SetValue(page, arr);
    }

    static bool Serialized(FieldInfo f)
    {
        // These are the fields the engine saves: instance, writable, not NonSerialized, and public
        // or marked SerializeField.
        return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
    }

    /// <summary>What the serializer leaves in each field that the scene saved: never null.</summary>
    static void Fill(object target, GameObject owner, int depth)
    {
        // Nested serializable classes are filled at most five levels deep, which ends the
        // recursion for a class holding its own type.
        if (depth > 4) return;
        // Fill walks the declared fields of each class up the base chain while it stays in the
        // game assembly, stopping before MonoBehaviour.
        for (var t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object) && t.Assembly == game; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(Serialized))
            {
                // A field that already holds a value is kept; a Unity Object that compares equal
                // to null counts as empty.
                if (f.GetValue(target) != null && !(f.GetValue(target) is Object o && o == null)) continue;
                // A GameObject or Component field first takes the object named like the field.
                // Failing that, a game component is the first in the scene; otherwise a child of
                // the owner named after the field is made, or null is left when there is no owner
                // (pages and their elements).
                var ft = f.FieldType;
                object v = null;
                if (ft == typeof(string)) v = "";
                else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                else if (ft == typeof(GameObject)) v = named.TryGetValue(f.Name, out var g) ? g : owner == null ? null : Make(f.Name, owner);
                else if (typeof(Component).IsAssignableFrom(ft))
                    v = named.TryGetValue(f.Name, out var n) && n.GetComponent(ft) != null ? n.GetComponent(ft) : ft.Assembly == game ? Object.FindObjectOfType(ft) : owner == null ? null : Make(f.Name, owner, ft).GetComponent(ft);
                else if (typeof(Object).IsAssignableFrom(ft)) v = Blank(ft, f.Name);
                else if (ft.IsClass && !ft.IsAbstract && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                { v = Activator.CreateInstance(ft); Fill(v, owner, depth + 1); }
                // The type check drops values that do not fit, such as a null from
                // FindObjectOfType or a Texture2D blank made for another asset type.
                if (v != null && ft.IsInstanceOfType(v)) f.SetValue(target, v);
            }
    }

    /// <summary>A blank placeholder for an asset of the scene (art, sound, font).</summary>
    static Object Blank(Type t, string name)
    {
        // Abstract asset types and Texture2D both get a 1 by 1 Texture2D.
        var o = t.IsAbstract || t == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(t, true);
        o.name = name;
        return o;
    }

    static void Set(string[] where, string[] values)
    {
        // The path is OBJECT.COMPONENT followed by fields down to the last one; the set line's
        // third word is not read.
        object comp = named[where[0]].GetComponent(TypeOf(where[1]));
        for (int i = 2; i < where.Length - 1; i++) comp = comp.GetType().GetField(where[i]).GetValue(comp);
        var f = comp.GetType().GetField(where[where.Length - 1]);
        var et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
        // A GameObject name gives the named object, or a new top-level one registered under that
        // name. A Vector3 is written x,y,z and an enum by member name; plain values go through
        // Convert with the invariant culture.
        Func<string, object> one = s => et == typeof(GameObject) ? (named.TryGetValue(s, out var g) ? g : named[s] = Make(s, null))
            : typeof(Component).IsAssignableFrom(et) ? named[s].GetComponent(et)
            : typeof(Object).IsAssignableFrom(et) ? Blank(et, s)
            : et == typeof(Vector3) ? (object)new Vector3(float.Parse(s.Split(',')[0]), float.Parse(s.Split(',')[1]), float.Parse(s.Split(',')[2]))
            : et.IsEnum ? Enum.Parse(et, s) : Convert.ChangeType(s, et, System.Globalization.CultureInfo.InvariantCulture);
        // A single field takes only the first value; an array field gets one element per value, in
        // order.
        if (!f.FieldType.IsArray) { f.SetValue(comp, one(values[0])); return; }
        var arr = Array.CreateInstance(et, values.Length);
        for (int i = 0; i < values.Length; i++) arr.SetValue(one(values[i]), i);
        f.SetValue(comp, arr);
    }
}
