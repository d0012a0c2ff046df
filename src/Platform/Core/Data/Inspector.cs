using System;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Инспектор, пользователь системы
    /// </summary>
    public class Inspector : DomainObject
    {
        public string Login { get; set; }

        public string FullName { get; set; }

        /// <summary>
        /// Фамилия и инициалы
        /// </summary>
        public string InitialsName { get; set; }

        /// <summary>
        /// Должность
        /// </summary>
        public string Post { get; set; }

        public long? Inspectorate_Id { get; set; }

        /// <summary>
        /// The encrypted password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The day the password was set.
        /// </summary>
        public DateTime? PasswordDate { get; set; }
    }
}
