// Stand-in for Unity's immediate-mode GUI: nothing is drawn; each Label, Button and Toggle text of the frame is recorded in GUILayout.Drawn, and the host presses a button or toggle by its text with GUILayout.Press.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public class GUISkin
    {
        public GUIStyle button { get; set; } = new GUIStyle();
    }

    public class GUIContent
    {
        public static GUIContent none = new GUIContent();
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public static class GUI
    {
        static GUISkin s_Skin = new GUISkin();

        public static int depth { get; set; }

        public static GUISkin skin
        {
            get { return s_Skin; }
        }

        public static void Box(Rect position, GUIContent content)
        {
        }

        internal static void Reset()
        {
            s_Skin = new GUISkin();
            depth = 0;
        }
    }

    public static class GUILayout
    {
        static readonly List<string> s_Pressed = new List<string>();

        public static readonly List<string> Drawn = new List<string>();

        public static void BeginFrame()
        {
            Drawn.Clear();
        }

        public static void Press(string text)
        {
            s_Pressed.Add(text);
        }

        internal static void Reset()
        {
            Drawn.Clear();
            s_Pressed.Clear();
            GUI.Reset();
        }

        static bool TakePress(string text)
        {
            return s_Pressed.Remove(text);
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Drawn.Add(text);
            return TakePress(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            Drawn.Add(text);
            return TakePress(text) ? !value : value;
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            Drawn.Add(text);
        }

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        /// <summary>
        /// The position comes back unchanged, unlike Unity, which returns the position after any
        /// scrolling done that frame.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        /// <summary>
        /// The size argument is ignored, and the option carries no value, unlike Unity, where it
        /// limits the control's layout size.
        /// </summary>
        public static GUILayoutOption MaxWidth(float maxWidth)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption MaxHeight(float maxHeight)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption MinWidth(float minWidth)
        {
            return new GUILayoutOption();
        }
    }
}
