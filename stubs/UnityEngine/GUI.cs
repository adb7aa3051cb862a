// Stand-in for the Unity 4 engine (UnityEngine.dll), not Unity itself: immediate-mode GUI.
// Nothing is drawn. Each OnGUI pass records the controls it asks for (kind and text), window
// functions are called as Unity calls them, and a button or text field answers what the host
// or a test asked of it for the next frame (UnityHost.ClickButton, UnityHost.TypeText).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly float value;
        internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
    }

    public class GUIStyle
    {
        public static GUIStyle none { get { return new GUIStyle(); } }
        public GUIStyle() { }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>One control of the last OnGUI pass.</summary>
        public struct Control
        {
            public string kind, text;
            public override string ToString() { return kind + ": " + text; }
        }

        static List<Control> building = new List<Control>();
        static readonly List<KeyValuePair<string, int>> clicks = new List<KeyValuePair<string, int>>();
        static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        static readonly Dictionary<string, int> seen = new Dictionary<string, int>();
        static string lastLabel = "";

        /// <summary>The controls asked for in the last frame's OnGUI passes.</summary>
        public static List<Control> controls = new List<Control>();

        public static bool enabled = true;

        internal static void Click(string text, int occurrence) { clicks.Add(new KeyValuePair<string, int>(text, occurrence)); }
        internal static void Type(string afterLabel, string text) { typed[afterLabel] = text; }

        internal static void EndFrame()
        {
            controls = building;
            building = new List<Control>();
            clicks.Clear();
            typed.Clear();
            seen.Clear();
        }

        static void Record(string kind, string text)
        {
            building.Add(new Control { kind = kind, text = text });
            if (kind == "Label" || kind == "Box") lastLabel = text;
        }

        internal static bool Pressed(string text)
        {
            Record("Button", text);
            int n;
            seen.TryGetValue(text, out n);
            seen[text] = n + 1;
            return enabled && clicks.Exists(c => c.Key == text && c.Value == n);
        }

        internal static string Field(string text)
        {
            Record("TextField", text);
            string value;
            // Unity's TextField returns what was typed into that control; here a value queued for
            // the text of the most recently recorded Label or Box is returned once, and otherwise
            // the text passed in comes back unchanged.
            if (enabled && typed.TryGetValue(lastLabel, out value))
            {
                typed.Remove(lastLabel);
                return value;
            }
            return text;
        }

        public static void Label(Rect position, string text) { Record("Label", text); }
        public static void Box(Rect position, string text) { Record("Box", text); }
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            Record("Window", text);
            func(id);
            return clientRect;
        }
    }

    public static class GUILayout
    {
        public static GUILayoutOption Width(float w) { return new GUILayoutOption("Width", w); }
        public static GUILayoutOption Height(float h) { return new GUILayoutOption("Height", h); }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Box(new Rect(), text); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }
        public static void Space(float pixels) { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        /// <summary>
        /// Unity returns the scroll position after any user scrolling; this stub always hands back
        /// the position it was given.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return GUI.Window(id, screenRect, func, text); }
    }
}
