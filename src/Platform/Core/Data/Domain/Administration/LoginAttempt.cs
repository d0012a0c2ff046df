using System;

namespace IS.DaldeNia.Platform.Core.Data.Domain.Administration
{
    /// <summary>
    /// Попытка входа в систему
    /// </summary>
    public class LoginAttempt : DomainObject
    {
        public string Login { get; set; }

        /// <summary>
        /// Компьютер, с которого выполнен вход
        /// </summary>
        public string PC { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime? LastActivity { get; set; }

        public DateTime? EndDate { get; set; }

        public bool Success { get; set; }
    }
}
