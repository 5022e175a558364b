/*
 * Stand-in for Unity's engine services (UnityEngine): Time (fixed 1/30 s frames, advanced by the
 * host runner), Input (keys and mouse buttons fed by the host runner), KeyCode, Application,
 * Screen, Debug, Camera, renderers, Material, Sprite/Texture, Animator, StateMachineBehaviour,
 * AudioSource/AudioClip (a clip "plays" for its length in game time) and PolygonCollider2D.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 30f;
        static double t, ut;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float time { get { return (float)t; } }
        public static float unscaledTime { get { return (float)ut; } }
        public static int frameCount { get; private set; }
        internal static void Advance() { frameCount++; t += Step * (double)timeScale; ut += Step; }
        internal static void Reset() { t = ut = 0; frameCount = 0; timeScale = 1f; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim, DoubleQuote, Hash, Dollar, Percent, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus,
        Comma, Minus, Period, Slash, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8,
        Alpha9, Colon, Semicolon, Less, Equals, Greater, Question, At,
        LeftBracket = 91, Backslash, RightBracket, Caret, Underscore, BackQuote,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftCurlyBracket, Pipe, RightCurlyBracket, Tilde, Delete,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt,
        LeftAlt, RightCommand, LeftCommand, LeftWindows = 311, RightWindows, AltGr, Help = 315, Print,
        SysReq, Break, Menu,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        // No pointer motion or wheel is fed, so the mouse axes stay at rest.
        public static float GetAxis(string axisName) { return 0f; }

        internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Application
    {
        internal static bool quitting;
        public static string persistentDataPath
        {
            get
            {
                string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                // Unity picks a per-platform folder for this path; this stub uses GAME_DATA_DIR,
                // or else a userdata folder under the current directory, and creates it on every
                // read.
                if (string.IsNullOrEmpty(d)) d = Path.Combine(Directory.GetCurrentDirectory(), "userdata");
                Directory.CreateDirectory(d);
                return d;
            }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>
        /// Only sets a flag, unlike Unity's Quit, which shuts the player down.
        /// </summary>
        public static void Quit() { quitting = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        // The scene's camera (tag MainCamera); with no scene loaded one is made on first use.
        public static Camera main
        {
            get
            {
                foreach (GameObject r in Engine.roots)
                    foreach (Camera c in r.GetComponentsInChildren<Camera>())
                        if (c.CompareTag("MainCamera") && c.enabled) return c;
                // Unity's Camera.main returns null when no enabled camera is tagged MainCamera;
                // this stub builds a new tagged camera instead.
                GameObject g = new GameObject("Main Camera").MarkAuto();
                g.tag = "MainCamera";
                g.transform.localPosition = new Vector3(0, 0, -10);
                return g.AddComponent<Camera>();
            }
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        Texture2D tex;
        /// <summary>
        /// Unity's Sprite.texture gives the texture the sprite was cut from; here an empty
        /// Texture2D with the sprite's name is made on first read.
        /// </summary>
        public Texture2D texture { get { if (tex == null) tex = new Texture2D { name = name }; return tex; } }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Unity copies the renderer's shared material on first access; this stub makes a blank
        /// Material named after the renderer, so mainTexture starts unset.
        /// </summary>
        public Material material { get { if (mat == null) mat = new Material { name = name + " (Instance)" }; return mat; } set { mat = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; }
    }

    public class Animator : Behaviour { }
    public struct AnimatorStateInfo { }
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second unless stub code sets length, while a Unity clip reports its
        /// real duration.
        /// </summary>
        public float length { get; internal set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        float start;
        bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - start < clip.length); } }
        public void Play() { playing = true; start = Time.time; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class Collider2D : Behaviour { }
    public class PolygonCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2[] points { get; set; } = new Vector2[0];
        public bool OverlapPoint(Vector2 point)
        {
            // Points are shifted by position only; Unity's collider also applies the transform's
            // rotation and scale, so rotated or scaled objects test differently here.
            Vector2 o = (Vector2)transform.position + offset, q = point - o;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i], b = points[j];
                if ((a.y > q.y) != (b.y > q.y) && q.x < (b.x - a.x) * (q.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }
}
