using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>A new start of the program inside the test process: PLEngine (one per process) gets back the handlers
/// it was made with, then the scene loads and runs a frame.</summary>
static class Restart
{
    public static void Program(string server)
    {
        Environment.SetEnvironmentVariable("PL_SERVER_URL", server);
        foreach (var f in typeof(PLEngine).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
            if (f.GetValue(PLEngine.Instance) is Delegate d) f.SetValue(PLEngine.Instance, d.GetInvocationList()[0]);
        Scene.Load(Path.Combine(AppContext.BaseDirectory, "scene.txt"));
        Engine.Tick(1f / 30f);
    }
}

/// <summary>What the program logs (Debug.Log goes to the console) while an action runs.</summary>
static class Captured
{
    public static string Log(Action action)
    {
        var log = new StringWriter(); var console = Console.Out;
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(console); }
        return log.ToString();
    }
}
