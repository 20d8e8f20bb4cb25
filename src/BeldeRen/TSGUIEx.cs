/*
 * Draws IMGUI controls through GUILayout, sized from the button width and height held by a
 * TSGUIData, which every extension method here reads and none changes. Most methods take
 * useWidth/useHeight flags and pick one of four layout option sets, one for each combination. In
 * the grid and the buttons, a cleared width flag lets the control shrink to its content and a
 * cleared height flag turns ButtonHeight into a minimum; in the toggles and labels, a cleared flag
 * adds no option at all. Like any GUILayout code, these must be called from OnGUI on every layout
 * and repaint pass. The controls return what the user picked on the current pass rather than
 * storing it, and FloatField builds on ContentLabel to show its title and help text.
 */
using StringBuildUtils;
using UnityEngine;
using UnityEngine.Events;

namespace BeldeRen
{
    /// <summary>
    /// GUI 확장 메서드
    /// </summary>
    public static class TSGUIEx
    {
        /// <summary>
        /// Draws a selection grid of count columns inside a boxed vertical group and returns the
        /// newly selected index, or index unchanged when nothing is clicked.
        /// </summary>
        public static int SelectionGrid(this TSGUIData data, int index, string[] contents, int count,
            bool useWidth = true, bool useHeight = true)
        {
            // Rows round up so a partial last row still gets space: 5 items with count 2 give
            // ceil(2.5) = 3 rows.
            int rows = Mathf.CeilToInt((float)contents.Length / count);

            // The grid is sized one button per cell; with ButtonWidth 100, ButtonHeight 30, count
            // 2 and 3 rows, width is 200 and height is 90.
            float width = data.ButtonWidth * count;
            float height = data.ButtonHeight * rows;

            int value = index;
            // BeginVertical and EndVertical must stay paired on every pass, which is why there is
            // no early return between them.
            GUILayout.BeginVertical("Box");
            {
                // The four branches cover every flag combination, so value is always reassigned
                // here.
                if (!useWidth && !useHeight)
                {
                    value = GUILayout.SelectionGrid(index, contents, count,
                        GUILayout.ExpandWidth(false), GUILayout.MinHeight(height));
                }
                else if (useWidth && useHeight)
                {
                    value = GUILayout.SelectionGrid(index, contents, count,
                        GUILayout.Width(width), GUILayout.Height(height));
                }
                else if (useWidth)
                {
                    value = GUILayout.SelectionGrid(index, contents, count,
                        GUILayout.Width(width), GUILayout.MinHeight(height));
                }
                else if (useHeight)
                {
                    value = GUILayout.SelectionGrid(index, contents, count,
                        GUILayout.ExpandWidth(false), GUILayout.Height(height));
                }
            }
            GUILayout.EndVertical();
            return value;
        }

        /// <summary>
        /// Draws a rich-text button and invokes OnClink once, on the pass where it is clicked; a
        /// null callback is skipped.
        /// </summary>
        public static void Button(this TSGUIData data, string text, UnityAction OnClink,
            bool useWidth = true, bool useHeight = true)
        {
            bool clink = false;

            // GUI.skin.button is the skin's own GUIStyle object, so enabling richText here leaves
            // it on for every later button drawn with the default button style.
            var richTextStyle = GUI.skin.button;
            richTextStyle.richText = true;
            if (!useWidth && !useHeight)
            {
                clink = GUILayout.Button(text, richTextStyle,
                    GUILayout.ExpandWidth(false), GUILayout.MinHeight(data.ButtonHeight));
            }
            else if (useWidth && useHeight)
            {
                clink = GUILayout.Button(text, richTextStyle,
                    GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                clink = GUILayout.Button(text, richTextStyle,
                    GUILayout.Width(data.ButtonWidth), GUILayout.MinHeight(data.ButtonHeight));
            }
            else if (useHeight)
            {
                clink = GUILayout.Button(text, richTextStyle,
                    GUILayout.ExpandWidth(false), GUILayout.Height(data.ButtonHeight));
            }

            if (clink)
            {
                OnClink?.Invoke();
            }
        }
        /// <summary>
        /// Uses the same sizing as the plain overload but draws with the default button style,
        /// whose richText is left as it is, and passes argument to the callback on click.
        /// </summary>
        public static void Button<T>(this TSGUIData data, string text, UnityAction<T> OnClink, T argument,
            bool useWidth = true, bool useHeight = true)
        {
            bool clink = false;
            if (!useWidth && !useHeight)
            {
                clink = GUILayout.Button(text,
                    GUILayout.ExpandWidth(false), GUILayout.MinHeight(data.ButtonHeight));
            }
            else if (useWidth && useHeight)
            {
                clink = GUILayout.Button(text,
                    GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                clink = GUILayout.Button(text,
                    GUILayout.Width(data.ButtonWidth), GUILayout.MinHeight(data.ButtonHeight));
            }
            else if (useHeight)
            {
                clink = GUILayout.Button(text,
                    GUILayout.ExpandWidth(false), GUILayout.Height(data.ButtonHeight));
            }

            if (clink)
            {
                OnClink?.Invoke(argument);
            }
        }

        /// <summary>
        /// Takes sizes from the caller instead of TSGUIData, and fixes both dimensions.
        /// </summary>
        public static void Button(string text, UnityAction OnClink, float width, float height)
        {
            if (GUILayout.Button(text, GUILayout.Width(width), GUILayout.Height(height)))
            {
                OnClink?.Invoke();
            }
        }
        /// <summary>
        /// Passes arg to the callback on click, so one handler can serve a row of buttons that
        /// differ only by an int.
        /// </summary>
        public static void Button(string text, int arg, UnityAction<int> OnClink, float width, float height)
        {
            if (GUILayout.Button(text, GUILayout.Width(width), GUILayout.Height(height)))
            {
                OnClink?.Invoke(arg);
            }
        }

        /// <summary>
        /// Draws a single On or Off button for the current state and returns the flipped state on
        /// the pass it is clicked, otherwise value; callers must store the result for the switch to
        /// stick.
        /// </summary>
        public static bool ToggleButton(this TSGUIData data, bool value, bool useColor = true)
        {
            // With useColor, the labels go through ToSelectString for On and ToDisableString for
            // Off; without it they are plain text.
            if (useColor)
            {
                if (value)
                {
                    if (GUILayout.Button("On".ToSelectString(), GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight)))
                    {
                        return !value;
                    }
                }
                else
                {
                    if (GUILayout.Button("Off".ToDisableString(), GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight)))
                    {
                        return !value;
                    }
                }
            }
            else
            {
                if (value)
                {
                    if (GUILayout.Button("On", GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight)))
                    {
                        return !value;
                    }
                }
                else
                {
                    if (GUILayout.Button("Off", GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight)))
                    {
                        return !value;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the toggle's new state. By default only the height is fixed, and with both flags
        /// cleared Unity sizes the toggle on its own.
        /// </summary>
        public static bool Toggle(this TSGUIData data, bool value, string content = "",
            bool useWidth = false, bool useHeight = true)
        {
            if (useWidth && useHeight)
            {
                return GUILayout.Toggle(value, content, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                return GUILayout.Toggle(value, content, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                return GUILayout.Toggle(value, content, GUILayout.Height(data.ButtonHeight));
            }
            return GUILayout.Toggle(value, content);
        }

        /// <summary>
        /// Writes the new state back through value instead of returning it; its branches match
        /// those of the returning overload.
        /// </summary>
        public static void Toggle(this TSGUIData data, ref bool value, string content,
            bool useWidth = false, bool useHeight = true)
        {
            if (useWidth && useHeight)
            {
                value = GUILayout.Toggle(value, content, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                value = GUILayout.Toggle(value, content, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                value = GUILayout.Toggle(value, content, GUILayout.Height(data.ButtonHeight));
            }
            else
            {
                value = GUILayout.Toggle(value, content);
            }
        }

        public static TEnum Dropdown<TEnum>(this TSGUIData data, string dropDownName, int index) where TEnum : struct
        {
            return 0.ToEnum<TEnum>();
        }

        /// <summary>
        /// Draws text in TitleStyle; with both flags cleared, no size options are passed.
        /// </summary>
        public static void TitleLabel(this TSGUIData data, string text, bool useWidth = false, bool useHeight = false)
        {
            if (!useWidth && !useHeight)
            {
                GUILayout.Label(text, data.TitleStyle);
            }
            else if (useWidth && useHeight)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Height(data.ButtonHeight));
            }
        }
        /// <summary>
        /// Wraps text in a color tag built from ColorToHex before drawing; Unity renders the tag as
        /// color only when TitleStyle has rich text enabled.
        /// </summary>
        public static void TitleLabel(this TSGUIData data, string text, Color color, bool useWidth = false, bool useHeight = false)
        {
            string hexColor = TSColorEx.ColorToHex(color);
            text = string.Format("<color={1}>{0}</color>", text, hexColor);

            if (!useWidth && !useHeight)
            {
                GUILayout.Label(text, data.TitleStyle);
            }
            else if (useWidth && useHeight)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Height(data.ButtonHeight));
            }
        }
        /// <summary>
        /// Puts the given color string into the tag unchanged, so "Stats" with "#ff0000" becomes
        /// &lt;color=#ff0000&gt;Stats&lt;/color&gt;.
        /// </summary>
        public static void TitleLabel(this TSGUIData data, string text, string hexColor, bool useWidth = false, bool useHeight = false)
        {
            text = string.Format("<color={1}>{0}</color>", text, hexColor);

            if (!useWidth && !useHeight)
            {
                GUILayout.Label(text, data.TitleStyle);
            }
            else if (useWidth && useHeight)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                GUILayout.Label(text, data.TitleStyle, GUILayout.Height(data.ButtonHeight));
            }
        }

        /// <summary>
        /// Width is always fixed. A height of 0, the default, means unset and is checked with
        /// IsZero, so only a nonzero height adds a Height option.
        /// </summary>
        public static void ContentLabel(this TSGUIData data, string text, float width, float height = 0)
        {
            if (height.IsZero())
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Width(width));
            }
            else
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Width(width), GUILayout.Height(height));
            }
        }
        /// <summary>
        /// Null or empty text draws nothing and takes no layout space, so nearby controls close up.
        /// </summary>
        public static void ContentLabel(this TSGUIData data, string text, bool useWidth = false, bool useHeight = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (!useWidth && !useHeight)
            {
                GUILayout.Label(text, data.ContentStyle);
            }
            else if (useWidth && useHeight)
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Height(data.ButtonHeight));
            }
        }
        /// <summary>
        /// Follows the same rules as ContentLabel but draws in SubContentStyle.
        /// </summary>
        public static void SubContentLabel(this TSGUIData data, string text, bool useWidth = false, bool useHeight = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            if (!useWidth && !useHeight)
            {
                GUILayout.Label(text, data.SubContentStyle);
            }
            else if (useWidth && useHeight)
            {
                GUILayout.Label(text, data.SubContentStyle, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                GUILayout.Label(text, data.SubContentStyle, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                GUILayout.Label(text, data.SubContentStyle, GUILayout.Height(data.ButtonHeight));
            }
        }

        /// <summary>
        /// Unlike the plain overload, this one has no empty-text check, and the format puts a space
        /// before the text inside the tag, so "HP" draws as " HP".
        /// </summary>
        public static void ContentLabel(this TSGUIData data, string text, Color color, bool useWidth = false, bool useHeight = false)
        {
            string hexColor = TSColorEx.ColorToHex(color);
            text = string.Format("<color={1}> {0}</color>", text, hexColor);
            if (!useWidth && !useHeight)
            {
                GUILayout.Label(text, data.ContentStyle);
            }
            else if (useWidth && useHeight)
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
            }
            else if (useWidth)
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Width(data.ButtonWidth));
            }
            else if (useHeight)
            {
                GUILayout.Label(text, data.ContentStyle, GUILayout.Height(data.ButtonHeight));
            }
        }

        /// <summary>
        /// Draws an editable float row and returns true only on the pass where the typed text
        /// parses to a different number, which is then written to value.
        /// </summary>
        public static bool FloatField(this TSGUIData data, ref float value, float baseValue, string title, string content)
        {
            // The field text is rebuilt from value on every pass, so input that fails to parse, or
            // parses to the same number, is replaced by value.ToString() on the next pass.
            // ToString and TryParse both use the current culture, which keeps the round trip
            // consistent.
            string temp = value.ToString();
            GUILayout.BeginVertical("Box");
            {
                GUILayout.BeginHorizontal();
                {
                    if (!string.IsNullOrEmpty(title))
                    {
                        // This is an exact float comparison, so the title turns red as soon as
                        // value differs from baseValue by any amount, for example 1.0 against
                        // 1.0001.
                        Color labelColor = (value == baseValue) ? Color.white : Color.red;
                        // Passing true as useWidth fixes the title to ButtonWidth, so the text
                        // fields line up across rows.
                        data.ContentLabel(title, labelColor, true);
                    }
                    temp = GUILayout.TextField(temp, GUILayout.Width(data.ButtonWidth), GUILayout.Height(data.ButtonHeight));
                }
                GUILayout.EndHorizontal();
                if (!string.IsNullOrEmpty(content))
                {
                    data.ContentLabel(content);
                }
            }
            GUILayout.EndVertical();

            // Parsing happens after the layout group closes, so the control is fully drawn even on
            // the pass where the value changes.
            if (float.TryParse(temp, out float newValue) && newValue != value)
            {
                value = newValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Draws content in TextureStyle at a fixed pixel size taken from the caller, not from
        /// TSGUIData.
        /// </summary>
        public static void Box(this TSGUIData data, GUIContent content, int width, int height)
        {
            GUILayout.Box(content, data.TextureStyle, GUILayout.Width(width), GUILayout.Height(height));
        }
    }
}
