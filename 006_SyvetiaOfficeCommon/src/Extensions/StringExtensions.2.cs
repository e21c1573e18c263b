using System.Text.RegularExpressions;

namespace Syvetia.Office.Common.Extensions
{
    public static class StringExtensions
    {
        public static string ExpandStringByCapitalLetters(this string input)
        {
            // Inserts a space at each word boundary. For example, "LicenceIDOverride2" becomes
            // "Licence ID Override 2".
            var regex = new Regex(@"
                (?<=[A-Z])(?=[A-Z][a-z]) |
                 (?<=[^A-Z])(?=[A-Z]) |
                 (?<=[A-Za-z])(?=[^A-Za-z])", RegexOptions.IgnorePatternWhitespace);
            return regex.Replace(input, " ");
        }
    }
}
