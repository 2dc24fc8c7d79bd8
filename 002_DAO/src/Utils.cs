using System.Collections.Generic;

namespace DAO
{
    public static class Utils
    {
        /// <summary>
        /// Reads a yes/no text of the host (S/SI/Y/YES/TRUE/1 or N/NO/FALSE/0, any case); missing or
        /// other text gives defaultValue.
        /// </summary>
        public static bool StrToYesNo(string value, bool defaultValue)
        {
            switch ((value ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "S": case "SI": case "Y": case "YES": case "TRUE": case "1":
                    return true;
                case "N": case "NO": case "FALSE": case "0":
                    return false;
                default:
                    return defaultValue;
            }
        }

        public static List<string> StringToList(string[] items)
        {
            return new List<string>(items);
        }
    }
}
