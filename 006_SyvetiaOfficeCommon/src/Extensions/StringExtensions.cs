using System.Text.RegularExpressions;

namespace Syvetia.Office.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Add a space to a string in front of a capital letter, unless the letter before
        /// it was itself a capital letter.
        /// </summary>
        public static string ExpandStringByCapitalLetters(this string input)
        {
            // Spaces go before a capital that starts a lowercase run ("HTMLFile" -> "HTML File"),
            // before any capital after a non-capital ("myValue" -> "my Value"), and between a
            // letter and a non-letter ("Page2" -> "Page 2").
            var replaceExpression = new Regex(@"
                (?<=[A-Z])(?=[A-Z][a-z]) |
                 (?<=[^A-Z])(?=[A-Z]) |
                 (?<=[A-Za-z])(?=[^A-Za-z])", RegexOptions.IgnorePatternWhitespace);

            return replaceExpression.Replace(input, " ");
        }
    }
}
