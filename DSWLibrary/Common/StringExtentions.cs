namespace Telerik.OpenAccess.DSW.Common
{
    using System.Text.RegularExpressions;

    public static class StringExtentions
    {
        /// <summary>
        /// Converts string to plural
        /// </summary>
        public static string ToPlural(this string value)
        {
            string tempString = value;
            // Rules are case-sensitive: "City" gives "Cities", "Day" gives "Days", "Class" gives
            // "Classes", "Item" gives "Items"; a null value throws.
            if (value.EndsWith("y") && !Regex.IsMatch(value, "[aeiou]y$"))
            {
                tempString = value.Remove(value.Length - 1, 1);
                tempString += "ies";
            }
            else if (value.EndsWith("s"))
            {
                tempString = value + "es";
            }
            else
            {
                tempString = value + "s";
            }

            return tempString;
        }

        public static bool IsTextOnly(this string value)
        {
            // True if the string contains at least one ASCII letter, not only letters: "a1"
            // matches.
            return Regex.IsMatch(value, @"[A-Za-z]");
        }
    }
}
