using System;
using System.Linq;

namespace IS.DaldeNia.Platform.Common.Parsers
{
    public static class StringParser
    {
        /// <summary>
        /// With remove, drops the empty parts of a comma-separated string and joins the rest with ", ".
        /// Without remove, or for null, returns s unchanged.
        /// </summary>
        public static string RemoveCommas(string s, bool remove)
        {
            if (!remove || s == null)
            {
                return s;
            }
            var parts = s.Split(',').Select(p => p.Trim()).Where(p => p.Length > 0);
            return string.Join(", ", parts);
        }
    }
}
