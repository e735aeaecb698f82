// Stand-in for the Prime31 plug-ins (P31RestKit, Etcetera for Android): a native alert is printed,
// and the start can answer it with Answer(button), which raises alertButtonClickedEvent.
using System;
using UnityEngine;

// C# knows a namespace only through a type in it; the code names this one in using lines alone.
namespace P31RestKit { internal static class NamespaceMarker { } }

public static class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton) { showAlert(title, message, positiveButton, null); }
    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Debug.Log("Alert: " + title + " - " + message + " [" + positiveButton + (negativeButton == null ? "" : "] [" + negativeButton) + "]");
    }
    public static void showWebView(string url) { Application.OpenURL(url); }
}

public static class EtceteraAndroidManager
{
    public static event Action<string> alertButtonClickedEvent;
    public static void Answer(string button) { if (alertButtonClickedEvent != null) alertButtonClickedEvent(button); }
}

/// <summary>The global Json of the plug-in, handing on to MiniJSON.</summary>
public static class Json
{
    public static object Deserialize(string json) { return MiniJSON.Json.Deserialize(json); }
    public static string Serialize(object obj) { return MiniJSON.Json.Serialize(obj); }
}
