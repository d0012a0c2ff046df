/*
 * Returns true only for a non-empty string that fails the pattern of four digits, two capital
 * Cyrillic letters and two or three digits, separated by spaces.
 */
using System.Text.RegularExpressions;

namespace IS.DaldeNia.BLL.Common.Common
{
    public static class CheckGRZ
    {
        public static bool IsNotStandardGrz(string grz)
        {
            Regex regexp = new Regex(@"^(\d{4} [А-Я]{2} \d{2}\d?)$");
            return string.IsNullOrEmpty(grz) ? false : !regexp.IsMatch(grz);
        }
    }
}
