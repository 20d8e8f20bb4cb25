// Stand-in for Sirenix.Utilities.StringExtensions (Odin Inspector plugin, utilities): string helpers.
namespace Sirenix.Utilities
{
    public static class StringExtensions
    {
        /// <summary>True for null, empty, or only white-space characters.</summary>
        public static bool IsNullOrWhitespace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }
    }
}
