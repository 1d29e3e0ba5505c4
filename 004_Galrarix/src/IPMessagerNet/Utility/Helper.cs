/*
 * Escapes text for a JavaScript string literal. Single quote, double quote and backslash get a
 * leading backslash, and CR and LF become \r and \n; null or empty input gives an empty string.
 */
using System;
using System.Text.RegularExpressions;

namespace IPMessagerNet.Utility
{
    internal static class Helper
    {
        public static string ConvertJsString(string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;
            return jsConventor.Replace(str, s => "\\" + s.Value)
                .Replace("\r", "\\r")
                .Replace("\n", "\\n");
        }

        static Regex jsConventor = new Regex("['\"\\\\]");
    }
}
