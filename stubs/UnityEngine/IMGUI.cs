// Part of the UnityEngine stand-in: the immediate-mode GUI (GUI, GUILayout, GUILayoutUtility,
// GUIStyle, GUIStyleState, Event, EventType) used by the developer tools. Nothing is rendered: EngineLoop runs
// one OnGUI pass a frame, each call records what it draws (the drawing object's path, then the
// control), GUI.Drawn holds the last pass for the player's screen print, and GUI.Press(text) makes
// the first button or selection-grid entry with that text answer pressed on the next pass. Layout
// calls (areas, horizontal groups, scroll views, spaces) draw nothing.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;

        static List<string> drawing = new List<string>(), drawn = new List<string>();
        static HashSet<string> pressable = new HashSet<string>(), pressableNext = new HashSet<string>();
        static string pressed, pressing, owner = "";

        static GUI() { EngineLoop.Resetting += () => { drawn = new List<string>(); pressable.Clear(); pressed = null; }; }

        /// <summary>What the last OnGUI pass drew, a line each.</summary>
        public static IList<string> Drawn { get { return drawn; } }

        /// <summary>The player's tap on a drawn button or grid entry: it answers pressed on the next
        /// pass. False when the last pass drew none with that text.</summary>
        public static bool Press(string text)
        {
            if (!pressable.Contains(text)) return false;
            pressed = text;
            return true;
        }

        internal static void BeginPass() { pressing = pressed; pressed = null; drawing = new List<string>(); pressableNext = new HashSet<string>(); }
        internal static void EndPass() { drawn = drawing; pressable = pressableNext; pressing = null; }

        internal static void Owner(Component c)
        {
            string path = c.gameObject.name;
            for (Transform t = c.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
            owner = path;
        }

        internal static void Draw(string what) { drawing.Add(owner + " " + what); }

        internal static string Quote(string text) { return "\"" + text + "\""; }

        internal static string At(Rect r) { return string.Format(CultureInfo.InvariantCulture, " at {0:0},{1:0}", r.x, r.y); }

        /// <summary>Records a button; true on the pass after the player pressed its text.</summary>
        internal static bool Pressed(string kind, string text)
        {
            Draw(kind + " " + Quote(text));
            pressableNext.Add(text);
            if (pressing != text) return false;
            pressing = null;
            return true;
        }

        internal static int Grid(int selected, string[] texts)
        {
            var parts = new List<string>();
            for (int i = 0; i < texts.Length; i++)
            {
                pressableNext.Add(texts[i]);
                if (pressing == texts[i]) { selected = i; pressing = null; }
            }
            for (int i = 0; i < texts.Length; i++) parts.Add(i == selected ? "[" + texts[i] + "]" : texts[i]);
            Draw("grid " + string.Join(" | ", parts));
            return selected;
        }

        internal static float Slider(float value, float leftValue, float rightValue)
        {
            Draw(string.Format(CultureInfo.InvariantCulture, "slider {0:0.##} ({1:0.##}..{2:0.##})", value, leftValue, rightValue));
            return value;
        }

        public static void Label(Rect position, string text) { Draw("label " + Quote(text) + At(position)); }
        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw(string.Format("label {0}{1} in {2} {3}", Quote(text), At(position), style.font != null ? style.font.name : "the default font", style.fontSize));
        }
        public static void Box(Rect position, string text) { Draw("box " + Quote(text) + At(position)); }
        public static bool Button(Rect position, string text) { return Pressed("button", text); }
        public static bool RepeatButton(Rect position, string text) { return Pressed("button", text); }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return Slider(value, leftValue, rightValue); }
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return Grid(selected, texts); }
    }

    public static class GUILayout
    {
        public static void Label(string text) { GUI.Draw("label " + GUI.Quote(text)); }
        public static void Box(string text) { GUI.Draw("box " + GUI.Quote(text)); }
        public static bool Button(string text) { return GUI.Pressed("button", text); }
        public static bool RepeatButton(string text) { return GUI.Pressed("button", text); }
        public static string TextField(string text) { GUI.Draw("field " + GUI.Quote(text)); return text; }
        public static float HorizontalSlider(float value, float leftValue, float rightValue) { return GUI.Slider(value, leftValue, rightValue); }
        public static void Space(float pixels) { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    public static class GUILayoutUtility
    {
        public static Rect GetLastRect() { return new Rect(0f, 0f, 1f, 1f); }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        GUIStyleState m_Normal = new GUIStyleState();

        public Font font;
        public int fontSize;
        public GUIStyleState normal { get { return m_Normal; } set { m_Normal = value; } }
    }

    public class Event
    {
        static readonly Event idle = new Event();

        /// <summary>No input ever arrives, so the current event is always an empty one.</summary>
        public static Event current { get { return idle; } }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public KeyCode keyCode { get; set; }
    }

    public enum EventType { Layout, KeyDown }
}
