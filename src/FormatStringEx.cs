/*
 * Fills format placeholders with up to four string values, taking the format either from a raw
 * string or from a StringData entry whose Arguments count decides how many values are used. When
 * the value list or count does not match a supported case, the format text comes back unfilled
 * instead of being formatted.
 */
namespace ObmeRix
{
    public static class FormatStringEx
    {
        public static string GetFormatString(this string format, string value)
        {
            // A null or empty value leaves the format untouched, so any {0} stays literal in the
            // output.
            if (string.IsNullOrEmpty(value))
            {
                return format;
            }

            return string.Format(format, value);
        }

        public static string GetFormatString(this string format, string[] values)
        {
            // The array length alone picks the argument count; an empty array or more than four
            // values returns the format unformatted, and a null array throws on Length.
            if (values.Length == 1)
            {
                return string.Format(format, values[0]);
            }
            else if (values.Length == 2)
            {
                return string.Format(format, values[0], values[1]);
            }
            else if (values.Length == 3)
            {
                return string.Format(format, values[0], values[1], values[2]);
            }
            else if (values.Length == 4)
            {
                return string.Format(format, values[0], values[1], values[2], values[3]);
            }
            return format;
        }

        public static string GetFormatString(this string format, string[] values, int arguments)
        {
            // The caller states the count: extra values are ignored, e.g. arguments 2 with three
            // values uses only the first two, while too few values returns the format as is.
            if (arguments == 1 && values.Length >= 1)
            {
                return string.Format(format, values[0]);
            }
            else if (arguments == 2 && values.Length >= 2)
            {
                return string.Format(format, values[0], values[1]);
            }
            else if (arguments == 3 && values.Length >= 3)
            {
                return string.Format(format, values[0], values[1], values[2]);
            }
            else if (arguments == 4 && values.Length >= 4)
            {
                return string.Format(format, values[0], values[1], values[2], values[3]);
            }
            return format;
        }

        public static string GetFormatString(this ObmeRix.Data.StringData data, string value)
        {
            // Zero declared arguments returns the text unformatted; any other count formats with
            // the one value given.
            if (data.Arguments == 0)
            {
                return data.GetString();
            }

            return string.Format(data.GetString(), value);
        }

        public static string GetFormatString(this ObmeRix.Data.StringData data, string[] values)
        {
            // Same rules as the counted string overload, with the count taken from data.Arguments
            // and GetString called only within the chosen branch.
            if (data.Arguments == 1 && values.Length >= 1)
            {
                return string.Format(data.GetString(), values[0]);
            }
            else if (data.Arguments == 2 && values.Length >= 2)
            {
                return string.Format(data.GetString(), values[0], values[1]);
            }
            else if (data.Arguments == 3 && values.Length >= 3)
            {
                return string.Format(data.GetString(), values[0], values[1], values[2]);
            }
            else if (data.Arguments == 4 && values.Length >= 4)
            {
                return string.Format(data.GetString(), values[0], values[1], values[2], values[3]);
            }
            return data.GetString();
        }
    }
}
