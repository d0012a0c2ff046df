using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace IS.DaldeNia.Platform.Common
{
    public static class PasswordHelper
    {
        public const int MinLength = 8;

        /// <summary>
        /// A complicated password has at least MinLength characters, digits, lower and upper case
        /// letters, and is not the old one.
        /// </summary>
        public static bool CheckComplicated(string oldPassword, string newPassword, out string message)
        {
            if (newPassword.Length < MinLength || !newPassword.Any(char.IsDigit)
                || !newPassword.Any(char.IsLower) || !newPassword.Any(char.IsUpper))
            {
                message = $"Пароль должен содержать не менее {MinLength} символов, цифры, строчные и прописные буквы.";
                return false;
            }
            if (newPassword == oldPassword)
            {
                message = "Новый пароль совпадает со старым.";
                return false;
            }
            message = null;
            return true;
        }

        /// <summary>
        /// True when turning the old password into the new one takes at least count single-character
        /// edits (insertions, deletions, replacements).
        /// </summary>
        public static bool CheckDifference(string oldPassword, string newPassword, out string message, int count)
        {
            oldPassword = oldPassword ?? string.Empty;
            var distance = new int[newPassword.Length + 1];
            for (int j = 0; j <= newPassword.Length; j++)
                distance[j] = j;
            for (int i = 1; i <= oldPassword.Length; i++)
            {
                int diagonal = distance[0];
                distance[0] = i;
                for (int j = 1; j <= newPassword.Length; j++)
                {
                    int above = distance[j];
                    distance[j] = Math.Min(Math.Min(distance[j] + 1, distance[j - 1] + 1),
                        diagonal + (oldPassword[i - 1] == newPassword[j - 1] ? 0 : 1));
                    diagonal = above;
                }
            }
            if (distance[newPassword.Length] < count)
            {
                message = $"Новый пароль должен отличаться от старого не менее чем на {count} символов.";
                return false;
            }
            message = null;
            return true;
        }
    }

    public static class StringExtensions
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("DaldeNia");

        /// <summary>
        /// The string encrypted with DES under the system's key, as Base64; the same text gives the
        /// same result in every process.
        /// </summary>
        public static string DESEncrypt(this string text)
        {
            using (var des = DES.Create())
            {
                des.Key = Key;
                return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(text), Key));
            }
        }
    }

    public static class DateHelper
    {
        /// <summary>
        /// The word "день" in the form that goes with the number: 1 день, 2 дня, 5 дней, 11 дней.
        /// </summary>
        public static string GetStringCountDay(int count)
        {
            int n = Math.Abs(count) % 100;
            if (n >= 11 && n <= 14)
                return "дней";
            switch (n % 10)
            {
                case 1:
                    return "день";
                case 2:
                case 3:
                case 4:
                    return "дня";
            }
            return "дней";
        }
    }
}
