// Part of the UnityEngine stand-in: the immediate-mode GUI (GUI, GUILayout, GUILayoutUtility,
// GUIStyle, GUIStyleState, Event) used by the debug helper screens. Nothing is drawn and no
// control is ever pressed: each call hands back the value it was given.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;

        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool RepeatButton(Rect position, string text) { return false; }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return selected; }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
        public static void Box(string text) { }
        public static bool Button(string text) { return false; }
        public static bool RepeatButton(string text) { return false; }
        public static string TextField(string text) { return text; }
        public static float HorizontalSlider(float value, float leftValue, float rightValue) { return value; }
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

        public Vector2 mousePosition { get; set; }
        public KeyCode keyCode { get; set; }
    }
}
