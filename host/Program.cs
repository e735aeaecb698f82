// The start: loads scene.txt, runs the frame loop at 30 frames a second and feeds in the commands
// typed on standard input (see the README). With PL_SERVER_URL on this machine it also starts the
// game server stand-in there.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        string server = Environment.GetEnvironmentVariable("PL_SERVER_URL");
        Stubs.GameServerStub stub = null;
        if (!string.IsNullOrEmpty(server) && (server.Contains("://127.0.0.1") || server.Contains("://localhost")))
        {
            stub = new Stubs.GameServerStub(server.EndsWith("/") ? server : server + "/");
            stub.Start();
        }
        Scene.Load(Path.Combine(AppContext.BaseDirectory, "scene.txt"));
        var commands = new BlockingCollection<string>();
        // The reader is a background thread, so a blocked ReadLine does not keep the process
        // alive; at the end of input it adds quit, which ends the frame loop.
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) commands.Add(l); commands.Add("quit"); }) { IsBackground = true }.Start();
        for (int frame = 0; ; frame++)
        {
            // Each pass is one frame with a fixed step of 1/30 s. GUI.drawn is cleared before
            // OnGUI, so Show lists only the labels of the latest frame. The first Show runs at
            // frame 1, after two ticks.
            Engine.Tick(1f / 30f);
            GUI.drawn.Clear();
            Engine.OnGUI();
            if (frame == 1) Show();
            // TryTake waits at most 33 ms (1000 / 30 in integer division), which paces the loop
            // when no command comes; a command whose Run gives false breaks it.
            if (commands.TryTake(out var line, 1000 / 30) && !RunLogged(line.Trim())) break;
        }
        if (stub != null) stub.Stop();
    }

    static bool RunLogged(string line)
    {
        // A failing command, such as an unknown key name or a missing argument, is printed and the
        // loop goes on.
        try { return Run(line); }
        catch (Exception e) { Console.WriteLine("command failed: " + e.Message); return true; }
    }

    /// <summary>One typed command; false ends the program.</summary>
    public static bool Run(string line)
    {
        // The line is split into at most three words, so the text of type keeps its spaces: "type
        // Name hello world" gives Name and "hello world".
        var w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        switch (w[0])
        {
            case "quit": return false;
            case "show": Show(); break;
            // The key name is parsed ignoring case, so "key a" presses KeyCode.A.
            case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
            case "click": Click(w[1]); break;
            case "type":
                // An InputField gets the text and its onEndEdit event, as when an edit is
                // finished. Any other object gets the text in every component with a public string
                // field named text (fields only, not properties). An unknown name is only
                // reported.
                var go = Find(w[1]);
                string text = w.Length > 2 ? w[2] : "";
                if (go == null) Console.WriteLine("no object " + w[1]);
                else if (go.GetComponent<InputField>() != null) { go.GetComponent<InputField>().text = text; go.GetComponent<InputField>().onEndEdit.Invoke(text); }
                else foreach (var c in go.GetComponents<Component>()) { var f = c.GetType().GetField("text"); if (f != null && f.FieldType == typeof(string)) f.SetValue(c, text); }
                break;
            default: Console.WriteLine("commands: key X, click NAME, type NAME TEXT, show, quit"); break;
        }
        return true;
    }

    static GameObject Find(string name)
    {
        // Lookup order is an active object with the name, then any object with it (inactive ones
        // included), then an active Button whose child Text shows the name. So a name shared by an
        // inactive object wins over a button label.
        var active = GameObject.All.Where(g => g.activeInHierarchy).ToArray();
        return active.FirstOrDefault(g => g.name == name) ?? GameObject.All.FirstOrDefault(g => g.name == name)
            ?? active.FirstOrDefault(g => g.GetComponent<Button>() != null && g.GetComponentInChildren<Text>()?.text == name);
    }

    static void Click(string name)
    {
        var go = Find(name);
        // With no object of that name, the name goes to GUI.Click.
        if (go == null) { GUI.Click(name); return; }
        // Button and Toggle are pressed directly. An object with neither and no Collider2D is sent
        // OnClick, and one without that method is left as it is.
        if (go.GetComponent<Button>() != null) go.GetComponent<Button>().Press();
        else if (go.GetComponent<Toggle>() != null) go.GetComponent<Toggle>().Press();
        else if (go.GetComponent<Collider2D>() != null)
        {   // a 2D button: a touch on its place, as the main camera sees it (the PL camera sits with it)
            Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
            Input.Press(KeyCode.Mouse0);
        }
        else go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Prints each active object that shows something, with its text.</summary>
    public static void Show()
    {
        foreach (var go in GameObject.All.Where(g => g.activeInHierarchy))
        {
            // Text is taken from InputField first, then Text, then UILabel. An object is printed
            // when it has text or a Button, Toggle or UIButtonMessage.
            string text = go.GetComponent<InputField>() != null ? go.GetComponent<InputField>().text
                : go.GetComponent<Text>() != null ? go.GetComponent<Text>().text
                : go.GetComponent<UILabel>() != null ? go.GetComponent<UILabel>().text : null;
            bool clickable = go.GetComponent<Button>() != null || go.GetComponent<Toggle>() != null || go.GetComponent<UIButtonMessage>() != null;
            if (!string.IsNullOrEmpty(text) || clickable) Console.WriteLine("  " + go.name + (string.IsNullOrEmpty(text) ? "" : ": " + text));
        }
        foreach (var label in GUI.drawn) Console.WriteLine("  [gui] " + label);
    }
}
