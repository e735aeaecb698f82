// Stand-in for the Unity engine (UnityEngine): transforms, math values, Input, PlayerPrefs,
// Application, WWW/WWWForm over real HTTP, IMGUI and the plain asset/renderer types the project names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get { return parentT; } set { SetParent(value); } }
        /// <summary>
        /// World position is the parent's position plus localPosition, with no parent rotation or
        /// scale, whereas Unity transforms localPosition by the parent's rotation and scale; a
        /// child at local (1,0,0) under a parent at (10,0,0) scaled by 2 is at (11,0,0) here and
        /// (12,0,0) in Unity.
        /// </summary>
        public Vector3 position { get { return parentT == null ? localPosition : parentT.position + localPosition; } set { localPosition = parentT == null ? value : value - parentT.position; } }
        /// <summary>
        /// Rotation, eulerAngles and lossyScale give the local values, ignoring every parent,
        /// unlike Unity, which combines them with the parents'.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
        public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
        public Vector3 lossyScale { get { return localScale; } }
        /// <summary>
        /// The direction vectors are fixed world axes whatever the rotation, unlike Unity, which
        /// rotates them with the transform.
        /// </summary>
        public Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public Vector3 up { get { return Vector3.up; } }
        public Vector3 right { get { return new Vector3(1, 0, 0); } }
        public int childCount { get { return children.Count; } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public void SetParent(Transform p) { SetParent(p, true); }
        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept, so the world position shifts
        /// with the new parent; a child at world (5,0,0) put under a parent at (10,0,0) ends at
        /// (15,0,0), whereas Unity's default keeps it at (5,0,0).
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }
        public Transform GetChild(int i) { return children[i]; }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) { return Find(path); }
        public void SetAsLastSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Add(this); } }
        public void SetAsFirstSibling() { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(0, this); } }
        public void SetSiblingIndex(int i) { if (parentT != null) { parentT.children.Remove(this); parentT.children.Insert(Math.Min(i, parentT.children.Count), this); } }
        public int GetSiblingIndex() { return parentT == null ? 0 : parentT.children.IndexOf(this); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parentT) if (t == p) return true; return false; }
        public void Translate(Vector3 v) { localPosition += v; }
        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }
        public void Rotate(Vector3 e) { localEulerAngles += e; }
        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
        /// <summary>
        /// Does nothing, so the rotation is left as it was, unlike Unity, which turns the transform
        /// to face the target.
        /// </summary>
        public void LookAt(Transform t) { }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition, sizeDelta, anchorMin, anchorMax, pivot, offsetMin, offsetMax;
        /// <summary>
        /// The rect always starts at (0,0) and takes only sizeDelta, unlike Unity, where its origin
        /// sits at minus the pivot times the size and anchors add to its size.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
        public enum Axis { Horizontal, Vertical }
        public Vector3 anchoredPosition3D { get { return new Vector3(anchoredPosition.x, anchoredPosition.y, localPosition.z); } set { anchoredPosition = new Vector2(value.x, value.y); } }
        public void SetSizeWithCurrentAnchors(Axis axis, float size) { if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        /// <summary>
        /// Compares exactly, unlike Unity and this stub's Vector3, which treat vectors within about
        /// 1e-5 of each other as equal.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
        public static Vector3 MoveTowards(Vector3 a, Vector3 b, float d) { var v = b - a; var m = v.magnitude; return m <= d || m == 0 ? b : a + v / m * d; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }
    public struct Vector4 { public float x, y, z, w; public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; } }
    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        public Vector3 eulerAngles { get { return new Vector3(x, y, z); } set { this = Euler(value); } }
        /// <summary>
        /// Stores the Euler angles as they are in x, y, z with w = 1, and Slerp below blends those
        /// angles component by component, whereas Unity builds a unit quaternion and interpolates
        /// on the sphere.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion(x, y, z, 1); }
        public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { t = Mathf.Clamp01(t); return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, 1); }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return Slerp(a, b, t); }
    }
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color gray { get { return new Color(.5f, .5f, .5f); } }
        public static Color grey { get { return gray; } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        public static Color yellow { get { return new Color(1, .92f, .016f); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }
        public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t); }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }
    public struct Color32 { public byte r, g, b, a; public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; } }
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float w, float h) { this.x = x; this.y = y; width = w; height = h; }
        public float xMin { get { return x; } }
        public float yMin { get { return y; } }
        public float xMax { get { return x + width; } }
        public float yMax { get { return y + height; } }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
        public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
        public bool Contains(Vector3 p) { return Contains((Vector2)p); }
    }
    /// <summary>
    /// NameToLayer gives 0 for any name, unlike Unity, which gives the layer's index, or -1 for a
    /// name that is not defined.
    /// </summary>
    public struct LayerMask { public int value; public static implicit operator int(LayerMask m) { return m.value; } public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; } public static int NameToLayer(string n) { return 0; } }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
        public static float Clamp(float v, float a, float b) { return v < a ? a : v > b ? b : v; }
        public static int Clamp(int v, int a, int b) { return v < a ? a : v > b ? b : v; }
        public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        /// <summary>
        /// A negative t keeps a negative remainder here: PingPong(-0.5, 1) gives -0.5, where Unity
        /// wraps t first and gives 0.5.
        /// </summary>
        public static float PingPong(float t, float l) { t %= 2 * l; return l - Math.Abs(t - l); }
    }
    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>
        /// b itself is never returned, since NextDouble stays below 1, whereas Unity's float Range
        /// can return its maximum.
        /// </summary>
        public static float Range(float a, float b) { return a + (float)rng.NextDouble() * (b - a); }
        public static int Range(int a, int b) { return b <= a ? a : rng.Next(a, b); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Clear, Return, Pause, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter, KeypadPlus, KeypadMinus, UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2, Menu, Home, End
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public Vector2 position; public TouchPhase phase; public int fingerId; public Vector2 deltaPosition; public float deltaTime; }

    /// <summary>Keys come from a queue that the start fills: a queued key is down for one frame.</summary>
    public static class Input
    {
        static readonly Queue<KeyCode> queued = new Queue<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static void Press(KeyCode k) { lock (queued) queued.Enqueue(k); }
        internal static void BeginFrame()
        {
            down.Clear();
            // At most one queued key becomes down each frame: after Press(A) and Press(B), A is
            // down in the next frame, then only B in the frame after.
            lock (queued) if (queued.Count > 0) down.Add(queued.Dequeue());
        }
        /// <summary>
        /// A key counts as held only in the one frame it is down, so GetKey matches GetKeyDown,
        /// unlike Unity, where GetKey stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        /// <summary>
        /// Enum.TryParse also accepts numbers, so "1" gives KeyCode value 1, which is Backspace,
        /// where Unity reads "1" as the top-row 1 key; multi-word names such as "left shift" fail
        /// to parse and give false.
        /// </summary>
        public static bool GetKeyDown(string k) { return Enum.TryParse(k, true, out KeyCode c) && GetKeyDown(c); }
        /// <summary>
        /// GetKeyUp and GetMouseButtonUp are never true here, unlike Unity, which reports the frame
        /// a key or button is released.
        /// </summary>
        public static bool GetKeyUp(KeyCode k) { return false; }
        public static bool GetMouseButtonDown(int b) { return down.Contains(KeyCode.Mouse0 + b); }
        public static bool GetMouseButton(int b) { return down.Contains(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonUp(int b) { return false; }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static Touch GetTouch(int i) { return touches[i]; }
    }

    /// <summary>PlayerPrefs kept in a JSON file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> data;
        static string FilePath { get { return System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                    data = System.IO.File.Exists(FilePath) ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return data;
            }
        }
        public static void Reload() { data = null; }
        public static bool HasKey(string k) { return Data.ContainsKey(k); }
        public static void DeleteKey(string k) { Data.Remove(k); Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static string GetString(string k, string d = "") { return Data.TryGetValue(k, out var v) ? v : d; }
        /// <summary>
        /// Every setter writes the whole file at once, whereas Unity keeps changes in memory until
        /// Save or quit; all types share one string map, so GetInt(k) after SetFloat(k, 2.5f)
        /// cannot parse "2.5" and gives the default.
        /// </summary>
        public static void SetString(string k, string v) { Data[k] = v; Save(); }
        public static int GetInt(string k, int d = 0) { return Data.TryGetValue(k, out var v) && int.TryParse(v, out var i) ? i : d; }
        public static void SetInt(string k, int v) { Data[k] = v.ToString(); Save(); }
        public static float GetFloat(string k, float d = 0) { return Data.TryGetValue(k, out var v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : d; }
        public static void SetFloat(string k, float v) { Data[k] = v.ToString(System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void Save()
        {
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Data));
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor,
        IPhonePlayer, XBOX360, PS3, Android, NaCl, FlashPlayer, LinuxPlayer, LinuxEditor
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isQuitting;
        public static string loadedLevelName = "Stage";
        public static string version = "1.0";
        public static bool isMobilePlatform { get { return false; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string persistentDataPath { get { return Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? System.IO.Path.Combine(Environment.CurrentDirectory, ".persistent"); } }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { isQuitting = true; Console.WriteLine("Application.Quit"); }
        public static void LoadLevel(string name) { loadedLevelName = name; Console.WriteLine("LoadLevel: " + name); }
        /// <summary>
        /// Loading by index only prints: loadedLevelName keeps the previous name, so GetActiveScene
        /// still reports it.
        /// </summary>
        public static void LoadLevel(int index) { Console.WriteLine("LoadLevel: " + index); }
    }
    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        public static ScreenOrientation orientation;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string key, string value) { fields.Add(new KeyValuePair<string, string>(key, value)); }
        public void AddField(string key, int value) { AddField(key, value.ToString()); }
    }

    /// <summary>Real HTTP through HttpClient; the coroutine that yields it waits until isDone.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        public readonly string url;
        volatile bool done;
        public string error;
        public byte[] bytes = new byte[0];
        public Dictionary<string, string> responseHeaders = new Dictionary<string, string>();
        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            HttpContent content = form == null ? null : new FormUrlEncodedContent(form.fields);
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    var resp = content == null ? await client.GetAsync(url) : await client.PostAsync(url, content);
                    bytes = await resp.Content.ReadAsByteArrayAsync();
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    responseHeaders["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                    if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; }
                done = true;
            });
        }
        public bool isDone { get { return done; } }
        /// <summary>
        /// Progress jumps from 0 to 1 when the request ends, unlike Unity, which reports fractions
        /// of the download as it goes.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public Texture2D texture { get { var t = new Texture2D(1, 1); t.LoadImage(bytes); return t; } }
        public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
        /// <summary>
        /// Uri.EscapeDataString turns a space into %20 where Unity gives '+', and null gives an
        /// empty string here.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
        public void Dispose() { }
    }

    // Plain asset, renderer and physics types: they hold what the project sets on them.
    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture
    {
        public byte[] data = new byte[0];
        public Texture2D(int w, int h) { width = w; height = h; }
        /// <summary>
        /// Keeps the raw bytes without decoding them, returns true for any data and leaves width
        /// and height as they were, unlike Unity, which decodes PNG or JPG, resizes the texture and
        /// returns false when decoding fails.
        /// </summary>
        public bool LoadImage(byte[] d) { data = d ?? new byte[0]; return true; }
        public void Apply() { }
    }
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot, float pixelsPerUnit) { return Create(t, r, pivot); }
        public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) { return new Sprite { texture = t, rect = r, name = t == null ? "" : t.name }; }
    }
    public class Material : Object { public Color color = Color.white; public Texture mainTexture; public Vector2 mainTextureOffset; public void SetColor(string n, Color c) { color = c; } }
    public class AudioClip : Object { public float length; }
    public class Font : Object { }
    public class Renderer : Component { public bool enabled = true; public Material material = new Material(); public Material sharedMaterial; public Material[] materials = new Material[0]; }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; public int sortingOrder; }
    public class MeshRenderer : Renderer { }
    public class Collider : Component { public bool enabled = true; public bool isTrigger; }
    public class Collider2D : Behaviour { public Vector2 offset; }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public bool OverlapPoint(Vector2 p)
        {
            Vector3 c = transform.position, s = transform.localScale;
            // The box stays axis-aligned and sized by localScale alone, ignoring rotation and
            // parent scale, which Unity takes into account.
            return Math.Abs(p.x - c.x - offset.x) <= size.x * s.x / 2 && Math.Abs(p.y - c.y - offset.y) <= size.y * s.y / 2;
        }
    }
    /// <summary>Point tests against the enabled box colliders of active objects, topmost (last made) first.</summary>
    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 p) { return OverlapPoint(p, -1, float.NegativeInfinity, float.PositiveInfinity); }
        public static Collider2D OverlapPoint(Vector2 p, int layerMask, float minDepth, float maxDepth)
        {
            return GameObject.all.ToArray().Reverse().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0 && g.transform.position.z >= minDepth && g.transform.position.z <= maxDepth)
                .SelectMany(g => g.GetComponents<BoxCollider2D>()).FirstOrDefault(b => b.enabled && b.OverlapPoint(p));
        }
    }
    public class BoxCollider : Collider { public Vector3 size, center; }
    public class Rigidbody : Component { public Vector3 velocity; public bool isKinematic, useGravity; }
    public class Collision { public GameObject gameObject; public Collider collider; public Transform transform { get { return gameObject.transform; } } }
    public class ControllerColliderHit { public GameObject gameObject; public Collider collider; }
    public class AudioListener : Behaviour { }
    public class Light : Behaviour { public float intensity = 1f, range = 10f; public Color color = Color.white; }
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5f, fieldOfView = 60f;
        public static Camera main { get { var g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
        /// <summary>A camera whose world units are screen pixels, centred on its position (and the way back).</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p - new Vector3(Screen.width / 2f, Screen.height / 2f) + transform.position; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p + new Vector3(Screen.width / 2f, Screen.height / 2f) - transform.position; }
        /// <summary>
        /// The ray starts at the screen point itself, not its world point, unlike Unity, which
        /// projects the screen point through the camera.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) { return new Ray { origin = p, direction = Vector3.forward }; }
    }
    public struct Ray { public Vector3 origin, direction; }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake, isPlaying;
        /// <summary>
        /// No sound is played, and isPlaying stays true until Stop or Pause, whereas Unity clears
        /// it when a clip that does not loop ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float v) { }
    }
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state;
        public void SetTrigger(string n) { parameters[n] = true; }
        public void SetBool(string n, bool v) { parameters[n] = v; }
        public void SetInteger(string n, int v) { parameters[n] = v; }
        public void SetFloat(string n, float v) { parameters[n] = v; }
        public void Play(string s) { state = s; }
    }
    public class AnimationState { public float speed = 1f, time, length = 1f; public WrapMode wrapMode; public string name; }
    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }
    public enum PlayMode { StopSameLayer, StopAll }
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public string playing;
        public bool isPlaying { get { return playing != null; } }
        public AnimationState this[string n] { get { if (!states.TryGetValue(n, out var s)) states[n] = s = new AnimationState { name = n }; return s; } }
        public bool Play() { return Play(clip == null ? "default" : clip.name); }
        /// <summary>
        /// Play only records the name, and it stays playing until Stop, unlike Unity, where a clip
        /// that does not loop ends by itself.
        /// </summary>
        public bool Play(string n) { playing = n; return true; }
        public bool Play(string n, PlayMode m) { return Play(n); }
        public void CrossFade(string n) { Play(n); }
        public void Stop() { playing = null; }
        public bool IsPlaying(string n) { return playing == n; }
        /// <summary>
        /// Counts only the states made through the indexer, not the clips the object holds.
        /// </summary>
        public int GetClipCount() { return states.Count; }
        public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
    }
    public class AnimationClip : Object { public float length = 1f; }

    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class AddComponentMenu : Attribute { public AddComponentMenu(string s) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string s) { } }
    [AttributeUsage(AttributeTargets.All)] public class HeaderAttribute : Attribute { public HeaderAttribute(string s) { } }
    [AttributeUsage(AttributeTargets.All)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>What the project's Resources folder holds; the start adds its prefabs here.</summary>
        public static void Add(string path, Object asset) { assets[path] = asset; }
        /// <summary>
        /// An asset that was never added comes back as a new 1x1 Texture2D named by the path, where
        /// Unity returns null.
        /// </summary>
        public static Object Load(string path) { return assets.TryGetValue(path, out var o) ? o : new Texture2D(1, 1) { name = path }; }
        /// <summary>
        /// For a missing or wrongly typed asset a fresh object of the requested type is made and
        /// named by the path, or a Texture2D when that type cannot be made, so a miss is never
        /// null, unlike Unity.
        /// </summary>
        public static Object Load(string path, Type t) { if (assets.TryGetValue(path, out var a) && t.IsInstanceOfType(a)) return a; var o = t == typeof(Sprite) ? (Object)new Sprite { name = path } : Activator.CreateInstance(t, true) as Object ?? new Texture2D(1, 1); o.name = path; return o; }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Application.loadedLevelName }; }
        public static void LoadScene(string n) { Application.LoadLevel(n); }
        public static void LoadScene(int i) { Application.LoadLevel(i); }
    }
}
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 a);
    public class UnityEvent
    {
        readonly List<UnityAction> list = new List<UnityAction>();
        public void AddListener(UnityAction a) { list.Add(a); }
        public void RemoveListener(UnityAction a) { list.Remove(a); }
        public void RemoveAllListeners() { list.Clear(); }
        /// <summary>As in the engine, a listener that throws is logged and the others still run.</summary>
        public void Invoke() { foreach (var a in list.ToArray()) try { a(); } catch (Exception e) { Debug.LogException(e); } }
    }
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> list = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> a) { list.Add(a); }
        public void RemoveListener(UnityAction<T0> a) { list.Remove(a); }
        public void RemoveAllListeners() { list.Clear(); }
        public void Invoke(T0 v) { foreach (var a in list.ToArray()) try { a(v); } catch (Exception e) { Debug.LogException(e); } }
    }
}
// C# knows a namespace only through a type in it; the code names these in using lines alone.
namespace UnityEngine.Networking { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { internal static class NamespaceMarker { } }
