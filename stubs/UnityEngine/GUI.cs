// Stand-in for Unity's immediate-mode GUI (Unity engine): GUI, GUILayout, GUIContent, GUIStyle, GUIStyleState,
// GUISkin and GUILayoutOption, as the developer GUI calls them. Nothing is drawn or laid out; each control
// returns what a user did: GUI.Click(text) makes the next Button with that text return true once, flips the next
// Toggle with that text, or selects that entry in the next SelectionGrid. Other controls return their input
// value unchanged.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
            name = "";
        }

        public string name { get; set; }
        public bool richText { get; set; }
        public int fontSize { get; set; }
        public bool wordWrap { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();

        // A style named by a string is looked up in the current skin, as in Unity.
        public static implicit operator GUIStyle(string str)
        {
            // A name missing from the skin gives a new style with that name here, whereas Unity
            // logs a warning that the style is not found and returns the skin's error style.
            return GUI.skin.Find(str) ?? new GUIStyle { name = str };
        }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle box { get; } = new GUIStyle { name = "box" };
        public GUIStyle button { get; } = new GUIStyle { name = "button" };

        internal GUIStyle Find(string styleName)
        {
            // This stub searches only the box and button styles, whereas a Unity skin also holds
            // many other built-in and custom styles.
            foreach (GUIStyle style in new[] { box, button })
            {
                if (string.Equals(style.name, styleName, System.StringComparison.OrdinalIgnoreCase))
                {
                    return style;
                }
            }
            return null;
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption()
        {
        }
    }

    public class GUI
    {
        public delegate void WindowFunction(int id);

        private static readonly List<string> s_PendingClicks = new List<string>();
        private static GUISkin s_Skin;

        public static GUISkin skin
        {
            get
            {
                if (s_Skin is null)
                {
                    s_Skin = ScriptableObject.CreateInstance<GUISkin>();
                    s_Skin.name = "Default";
                }
                return s_Skin;
            }
        }

        #region stand-in feed

        public static void Click(string buttonText)
        {
            s_PendingClicks.Add(buttonText);
        }

        // True once for a pending click on that text.
        internal static bool TakeClick(string text)
        {
            if (text == null)
            {
                return false;
            }
            int index = s_PendingClicks.IndexOf(text);
            if (index < 0)
            {
                return false;
            }
            s_PendingClicks.RemoveAt(index);
            return true;
        }

        internal static void ResetState()
        {
            s_PendingClicks.Clear();
        }

        #endregion

        #region controls

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
        }

        #endregion
    }

    public class GUILayout
    {
        #region windows

        // The window's contents are drawn by its function at once; nothing moves the window.
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options)
        {
            // Unity instead calls the window function later, in its window pass, and may return a
            // rect resized by layout.
            func?.Invoke(id);
            return screenRect;
        }

        #endregion

        #region options

        /// <summary>
        /// These options hold no size here because nothing is laid out, whereas Unity's options
        /// keep the value passed in.
        /// </summary>
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption MinHeight(float minHeight) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();

        #endregion

        #region groups

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical(params GUILayoutOption[] options)
        {
        }

        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void EndVertical()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options)
        {
            // The position comes back unchanged here, whereas Unity returns it as scrolled by the
            // user.
            return scrollPosition;
        }

        public static void EndScrollView()
        {
        }

        public static void Space(float pixels)
        {
        }

        #endregion

        #region controls

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
        {
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text);
        }

        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text);
        }

        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            return GUI.TakeClick(text) ? !value : value;
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return text;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
        {
            if (texts != null)
            {
                for (int i = 0; i < texts.Length; i++)
                {
                    if (GUI.TakeClick(texts[i]))
                    {
                        return i;
                    }
                }
            }
            return selected;
        }

        #endregion
    }
}
