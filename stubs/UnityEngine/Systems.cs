// Stand-in for the Unity engine (UnityEngine): time, input, application, player prefs, debug and
// immediate-mode GUI. The host sets the input of each frame; what would reach a device is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static float time => (float)Engine.time;
        public static float realtimeSinceStartup => Engine.frameCount / 60f;
    }

    public enum KeyCode { Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The host sets the device's attitude; a script reads it only once it has enabled the
    /// gyro, as on a device where it starts off.</summary>
    public class Gyroscope
    {
        Quaternion device = Quaternion.identity;
        public bool enabled;

        public Quaternion attitude { get => enabled ? device : Quaternion.identity; set => device = value; }
    }

    /// <summary>Holds what the host sets for the frame: keys and buttons by name, axes, mouse, touches, gyro.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), once = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool mouseDown;
        static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition;
        public static Gyroscope gyro = new Gyroscope();
        public static Touch[] touches => touchList;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;

        /// <summary>For the host: NAME is down and held for the next frame only.</summary>
        public static void Press(string name)
        {
            Hold(name);
            once.Add(name);
        }

        /// <summary>For the host: NAME is held from the next frame on, down on the first.</summary>
        public static void Hold(string name)
        {
            held.Add(name);
            down.Add(name);
        }

        public static void Release(string name) => held.Remove(name);

        public static void SetAxis(string name, float value) => axes[name] = value;

        /// <summary>For the host: mouse button 0 goes down at a screen point on the next frame.</summary>
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            mouseDown = true;
        }

        /// <summary>For the host: one touch for the next frame. As on a device, where Unity turns
        /// touches into mouse presses by default, a touch that begins presses mouse button 0 there.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position, Vector2 delta)
        {
            touchList = new[] { new Touch { fingerId = 0, phase = phase, position = position, deltaPosition = delta } };
            if (phase == TouchPhase.Began)
            {
                Click(position.x, position.y);
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            held.ExceptWith(once);
            once.Clear();
            mouseDown = false;
            touchList = new Touch[0];
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
            gyro = new Gyroscope();
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, BB10Player }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int loadedLevel => Engine.loadedLevel;
        public static int levelCount => Engine.scenes.Count;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        /// <summary>The run ends after this frame.</summary>
        public static void Quit()
        {
            if (!Engine.quit)
            {
                Engine.Print("[quit]");
            }
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Engine.Print("[url] " + url);
    }

    /// <summary>Ints and strings in a plain text file, one entry a line ("i KEY VALUE" or "s KEY VALUE"),
    /// written on every Set. The environment variable PLAYERPREFS names the file.</summary>
    public static class PlayerPrefs
    {
        static string loadedPath;
        static readonly Dictionary<string, (char type, string value)> entries = new Dictionary<string, (char, string)>();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "brick-breaker", "playerprefs.txt");

        static Dictionary<string, (char type, string value)> Entries
        {
            get
            {
                if (loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    entries.Clear();
                    if (File.Exists(loadedPath))
                    {
                        foreach (string[] f in File.ReadAllLines(loadedPath).Select(l => l.Split(' ', 3)).Where(f => f.Length == 3))
                        {
                            entries[f[1]] = (f[0][0], f[2]);
                        }
                    }
                }
                return entries;
            }
        }

        static void Set(string key, char type, string value)
        {
            Entries[key] = (type, value);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
            File.WriteAllLines(loadedPath, entries.Select(e => e.Value.type + " " + e.Key + " " + e.Value.value));
        }

        public static int GetInt(string key) => Entries.TryGetValue(key, out var e) && e.type == 'i' ? int.Parse(e.value) : 0;
        public static string GetString(string key) => Entries.TryGetValue(key, out var e) && e.type == 's' ? e.value : "";
        public static bool HasKey(string key) => Entries.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString());
        public static void SetString(string key, string value) => Set(key, 's', value);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");

        /// <summary>A Scene-view aid in Unity: nothing to draw here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin
    {
        public GUIStyle textArea = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>Immediate-mode GUI: a button is true when mouse button 0 went down this frame inside
    /// it (GUI y counts from the top). Labels and buttons drawn in the last frame are kept in texts.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static readonly List<string> texts = new List<string>();
        static Vector2 origin;

        public static void Label(Rect position, string text, string style) => texts.Add(text);

        public static bool Button(Rect position, string text)
        {
            texts.Add("[" + text + "]");
            Vector2 mouse = new Vector2(Input.mousePosition.x - origin.x, Screen.height - Input.mousePosition.y - origin.y);
            return Input.GetMouseButtonDown(0) && position.Contains(mouse);
        }

        public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text)
        {
            Vector2 outer = origin;
            origin = new Vector2(outer.x + clientRect.x, outer.y + clientRect.y);
            func(id);
            origin = outer;
            return clientRect;
        }
    }
}
