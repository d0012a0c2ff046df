/*
 * Two stateless text helpers. One returns a boss name for printing only when asked to and insists
 * that it is filled. The other rejects any Latin letter.
 */
using System;
using System.Text.RegularExpressions;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.Registration;

namespace IS.DaldeNia.BLL.Common
{
    public class CheckTextBLL
    {
        /// <summary>
        /// When option is false the result is null whatever bossName holds; when option is true, a
        /// null or empty name throws.
        /// </summary>
        public static string GetBossNameForPrint(bool option, string bossName)
        {
            if (option)
            {
                if (!string.IsNullOrEmpty(bossName))
                {
                    return bossName;
                }
                throw new Exception("В справочнике инспекций не заполнено поле \"Руководитель инспекции\".");
            }
            return null;
        }

        /// <summary>
        /// Only ASCII a-z and A-Z count as a match, and the message keeps its {0} placeholders
        /// unfilled.
        /// </summary>
        public static bool CheckForLatinSymbols(string text, out string message)
        {
            Regex checkLatinSymbol = new Regex(@"[a-zA-Z]+");
            if (checkLatinSymbol.IsMatch(text))
            {
                message =
                    "Наличие латинских символов{0} недопустимо. Установите соответствующую областную опцию, чтобы разрешить ввод латинских символов{0}.";
                return false;
            }
            message = string.Empty;
            return true;
        }
    }
}
