/*
 * Formats multi-line stat and skill description text, either removing or colouring @-delimited
 * segments and colouring {...} placeholders. The stat methods split on newlines, rebuild each line
 * through AddString and hand colouring to ColorStringEx.ToColorValueString. SetColorDescText works
 * word by word and delegates each placeholder to SetIncreasefirstLastString.
 */
using System;
using System.Text;
using BeldeRen;

namespace ObmeRix
{
    public static class UIDetailsString
    {
        /// <summary>
        /// Shared across calls. Each getter first clears the builder held here, which is the one
        /// the previous call returned, then stores a new one. A builder returned by one call is
        /// therefore emptied by the next call to any of the three getters, so callers must finish
        /// with it first.
        /// </summary>
        private static StringBuilder _stringBuilder = new StringBuilder();

        public static string GetBaseStatString(string value)
        {
            _stringBuilder.Clear();

            _stringBuilder = SetBaseString(value);
            return _stringBuilder.ToString();
        }

        public static StringBuilder GetBaseStatStringBuilder(string value)
        {
            _stringBuilder.Clear();

            _stringBuilder = SetBaseString(value);
            return _stringBuilder;
        }

        public static StringBuilder GetContainsRangeStatString(string value)
        {
            _stringBuilder.Clear();

            _stringBuilder = SetColorString(value);
            return _stringBuilder;
        }

        private static StringBuilder SetBaseString(string value)
        {
            // A null value gives null here and so an empty builder; otherwise each line is handled
            // separately and rejoined with "\n".
            string[] splitValue = value?.Split("\n");
            StringBuilder stringBuilder = new StringBuilder();
            if (splitValue != null && splitValue.Length != 0)
            {
                for (int i = 0; i < splitValue.Length; i++)
                {
                    // GetSelectString spans from the first to the last @, and that span is
                    // removed. "Atk @10~20@ up" becomes "Atk  up"; a line with a single @ loses
                    // only that character.
                    if (splitValue[i].Contains("@"))
                    {
                        string selectString = GetSelectString(splitValue[i]);
                        string replaceText = splitValue[i].Replace(selectString, "");
                        stringBuilder = AddString(stringBuilder, i, replaceText);
                    }
                    else
                    {
                        stringBuilder = AddString(stringBuilder, i, splitValue[i]);
                    }
                }
            }

            return stringBuilder;
        }

        private static StringBuilder SetColorString(string value)
        {
            string[] splitValue = value?.Split("\n");
            StringBuilder stringBuilder = new StringBuilder();

            if (splitValue != null && splitValue.Length != 0)
            {
                for (int i = 0; i < splitValue.Length; i++)
                {
                    if (splitValue[i].Contains("@"))
                    {
                        string selectString = GetSelectString(splitValue[i]);
                        // The @-delimited span is coloured, every @ is stripped from the coloured
                        // result, and that result replaces the span in the line, so "Atk @10~20@"
                        // keeps "Atk " followed by coloured 10~20.
                        string colorString = ColorStringEx.ToColorValueString(StringColorTypes.Range, selectString);
                        string replaceText = colorString.Replace("@", "");
                        string colorRangeText = splitValue[i].Replace(selectString, replaceText);
                        stringBuilder = AddString(stringBuilder, i, colorRangeText);
                    }
                    else
                    {
                        stringBuilder = AddString(stringBuilder, i, splitValue[i]);
                    }
                }
            }

            return stringBuilder;
        }

        private static string GetSelectString(string value)
        {
            int first = value.IndexOf("@");
            int last = value.LastIndexOf("@");
            // Length is inclusive of both ends: first 4 and last 10 give 7 characters.
            return value.Substring(first, (last + 1) - first);
        }

        private static StringBuilder AddString(StringBuilder stringBuilder, int count, string value)
        {
            // Appends into the builder it is given and returns the same instance; index 0 gets no
            // leading "\n" so lines are joined without a trailing newline. A null builder is
            // returned unchanged.
            StringBuilder resultStringBuilder = stringBuilder;
            if (count == 0)
            {
                resultStringBuilder?.Append(value);
            }
            else
            {
                resultStringBuilder?.Append("\n" + value);
            }

            return resultStringBuilder;
        }

        /// <summary>
        /// %는 무조건 붙여줘야함
        /// </summary>
        /// <param name="value">
        /// 예시
        /// >> 재사용 대기시간 {0초} 감소
        /// </param>
        public static string SetColorDescText(int maxLevel, UISkillState state, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // An empty separator array splits on whitespace, so each word is handled on its own
            // and rejoined with one trailing space. The result always ends with a space, and runs
            // of spaces yield empty entries that each add a space.
            string[] splitValue = value.Split(Array.Empty<char>());
            StringBuilder stringBuilder = new StringBuilder();
            if (splitValue.Length != 0)
            {
                for (int i = 0; i < splitValue.Length; i++)
                {
                    if (splitValue[i].Contains('{'))
                    {
                        // Above level 1 placeholders use the Increase colour type, otherwise the
                        // Value colour type.
                        if (maxLevel > 1)
                        {
                            // With a % in the word the coloured span ends at the first %, so
                            // "{10%}" colours "{10%" and appends the leftover "}"; without one it
                            // ends at the first }.
                            if (splitValue[i].Contains('%'))
                            {
                                stringBuilder.Append(UIDetailsString.SetIncreasefirstLastString(StringColorTypes.Increase, splitValue[i], '{', '%') + " ");
                            }
                            else
                            {
                                stringBuilder.Append(UIDetailsString.SetIncreasefirstLastString(StringColorTypes.Increase, splitValue[i], '{', '}') + " ");
                            }

                            continue;
                        }

                        if (splitValue[i].Contains('%'))
                        {
                            stringBuilder.Append(UIDetailsString.SetIncreasefirstLastString(StringColorTypes.Value, splitValue[i], '{', '%') + " ");
                        }
                        else
                        {
                            stringBuilder.Append(UIDetailsString.SetIncreasefirstLastString(StringColorTypes.Value, splitValue[i], '{', '}') + " ");
                        }
                    }
                    else
                    {
                        stringBuilder.Append(splitValue[i] + " ");
                    }
                }
            }

            return stringBuilder.ToString();
        }

        public static string SetIncreasefirstLastString(StringColorTypes colorType, string value, char first, char last)
        {
            var stringBuilder = new StringBuilder();

            // Both searches find first occurrences. The coloured span is placed first and the rest
            // of the word after it, so "x{5}" becomes coloured "{5}" followed by "x".
            int indexOfFirst = value.IndexOf(first);
            int indexOfLast = value.IndexOf(last);

            // When either character is missing, an error is logged and the word is returned
            // uncoloured.
            if (indexOfFirst == -1 || indexOfLast == -1)
            {
                Log.Error("지정한 첫 문자 또는 마지막 문자를 문자열에서 찾을 수 없습니다.");
                return value;
            }

            // A closing character before the opening one, as in "}{", is also logged and the word
            // is returned uncoloured.
            if (indexOfFirst > indexOfLast)
            {
                Log.Error("첫 번째 문자 인덱스가 마지막 문자 인덱스보다 큽니다.");
                return value;
            }

            string extraneousValue = value.Substring(indexOfFirst, indexOfLast - indexOfFirst + 1);

            string colorFirstLastValue = ColorStringEx.ToColorValueString(colorType, extraneousValue);
            stringBuilder.Append(colorFirstLastValue);

            string cutValue = value.Remove(indexOfFirst, indexOfLast - indexOfFirst + 1);
            stringBuilder.Append(cutValue);

            return stringBuilder.ToString();
        }
    }
}
