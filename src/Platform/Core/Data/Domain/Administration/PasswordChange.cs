using System;

namespace IS.DaldeNia.Platform.Core.Data.Domain.Administration
{
    /// <summary>
    /// Смена пароля: the history of a login's passwords.
    /// </summary>
    public class PasswordChange : DomainObject
    {
        public string Login { get; set; }

        public string Hash { get; set; }

        public DateTime ChangeDate { get; set; }
    }
}
