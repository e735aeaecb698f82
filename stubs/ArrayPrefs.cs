// Stand-in for ArrayPrefs (arrays and bools kept in PlayerPrefs): values stored as strings in the PlayerPrefs stand-in.
using System;
using System.Linq;
using UnityEngine;

public static class ArrayPrefs
{
    public static bool SetIntArray(string key, int[] values) { PlayerPrefs.SetString(key, string.Join(",", values)); return true; }
    public static int[] GetIntArray(string key)
    {
        var s = PlayerPrefs.GetString(key, "");
        return s.Length == 0 ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
    }
    public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
    public static bool GetBool(string key) { return PlayerPrefs.GetInt(key) == 1; }
    public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.HasKey(key) ? GetBool(key) : defaultValue; }
}
