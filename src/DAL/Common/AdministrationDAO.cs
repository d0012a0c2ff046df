using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Platform.BLL.Infrastructure.Enum;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data.Domain.Administration;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    /// <summary>
    /// Login attempts and password history. Each call works on its own unit of work, written at once.
    /// </summary>
    public static class AdministrationDAO
    {
        /// <summary>
        /// Failed attempts in the interval after which the login is refused.
        /// </summary>
        private const int MaxFailedAttempts = 3;

        /// <summary>
        /// How many of the last passwords a new one may not repeat.
        /// </summary>
        private const int PasswordHistoryDepth = 5;

        private static T Run<T>(Func<UnitOfWorkBase, T> action)
        {
            using (var uow = new UnitOfWork(false))
            {
                return action(uow);
            }
        }

        private static void Execute(string sql, params object[] values)
        {
            Run(uow => uow.CreateCommand(sql, values).ExecuteNonQuery());
        }

        private static List<LoginAttempt> FindAttempts(string where, string orderBy, params object[] values)
        {
            return Run(uow => new BaseDAO<LoginAttempt>(uow).Find(where, orderBy, values));
        }

        public static LoginAttempt GetLastSuccessfulLoginAttempt(string login, string pc)
        {
            return FindAttempts("\"Login\" = @p0 AND \"PC\" = @p1 AND \"Success\" = 1", "\"StartDate\" DESC, \"Id\" DESC LIMIT 1", login, pc)
                .FirstOrDefault();
        }

        /// <summary>
        /// Stores the attempt and sets its Id.
        /// </summary>
        public static void AddLoginAttempt(LoginAttempt loginAttempt)
        {
            Run(uow =>
            {
                new BaseDAO<LoginAttempt>(uow).Add(loginAttempt);
                return loginAttempt;
            });
        }

        public static void UpdateCurrentLoginAttempt(long? id)
        {
            Execute("UPDATE \"LoginAttempt\" SET \"LastActivity\" = @p0 WHERE \"Id\" = @p1", DateTime.Now, id);
        }

        public static void CloseCurrentLoginAttempt(long? id)
        {
            Execute("UPDATE \"LoginAttempt\" SET \"LastActivity\" = @p0, \"EndDate\" = @p0 WHERE \"Id\" = @p1", DateTime.Now, id);
        }

        /// <summary>
        /// The attempts started between the two dates, oldest first.
        /// </summary>
        public static IList GetLoginAttemtsBetween(DateTime startDate, DateTime endDate)
        {
            return FindAttempts("\"StartDate\" BETWEEN @p0 AND @p1", "\"StartDate\", \"Id\"", startDate, endDate);
        }

        public static IList GetLoginAttemtsBetween(DateTime startDate, DateTime endDate, BaseQueryParam param, out int count)
        {
            int total = 0;
            var page = Run(uow => new BaseDAO<LoginAttempt>(uow).GetPage("\"StartDate\" BETWEEN @p0 AND @p1",
                new object[] { startDate, endDate }, new SortingValue("StartDate", OrderType.ASC), param, out total));
            count = total;
            return page;
        }

        /// <summary>
        /// Records a password in the login's history, dated now unless a date is set.
        /// </summary>
        public static void PasswordChanged(PasswordChange passwordChange)
        {
            if (passwordChange.ChangeDate == default(DateTime))
                passwordChange.ChangeDate = DateTime.Now;
            Run(uow =>
            {
                new BaseDAO<PasswordChange>(uow).Add(passwordChange);
                return passwordChange;
            });
        }

        /// <summary>
        /// Stores the encrypted password of the login and today's date.
        /// </summary>
        public static void ChangePassword(string login, string encryptedPassword)
        {
            Execute("UPDATE \"Inspector\" SET \"Password\" = @p0, \"PasswordDate\" = @p1 WHERE \"Login\" = @p2", encryptedPassword, DateTime.Today, login);
        }

        /// <summary>
        /// Whether the password is one of the login's last five.
        /// </summary>
        public static bool CheckNewPasswordExisted(string login, string newPassword)
        {
            string hash = newPassword.DESEncrypt();
            return Run(uow => new BaseDAO<PasswordChange>(uow).Find("\"Login\" = @p0", "\"ChangeDate\" DESC, \"Id\" DESC LIMIT @p1", login, PasswordHistoryDepth))
                .Any(x => x.Hash == hash);
        }

        /// <summary>
        /// days: how many days are left until the password is maxDays old (negative once past).
        /// True when that is within nextChangeDays; false when the password has no date.
        /// </summary>
        public static bool UserNeedsToChangePassword(string login, string password, int maxDays, int nextChangeDays, out int days)
        {
            var inspector = Run(uow => new InspectorDAO(uow).Get(login));
            if (inspector?.PasswordDate == null)
            {
                days = 0;
                return false;
            }
            days = maxDays - (DateTime.Today - inspector.PasswordDate.Value.Date).Days;
            return days <= nextChangeDays;
        }

        /// <summary>
        /// False when the login has had three or more failed attempts within the last seconds.
        /// </summary>
        public static bool CanAttemptToLogin(string login, int seconds)
        {
            return FindAttempts("\"Login\" = @p0 AND \"Success\" = 0 AND \"StartDate\" >= @p1", null, login, DateTime.Now.AddSeconds(-seconds))
                .Count < MaxFailedAttempts;
        }

        /// <summary>
        /// Whether the login had a successful attempt active within the last days.
        /// </summary>
        public static bool UserWasActive(string login, int days)
        {
            return FindAttempts("\"Login\" = @p0 AND \"Success\" = 1 AND COALESCE(\"LastActivity\", \"StartDate\") >= @p1", null, login, DateTime.Now.AddDays(-days))
                .Any();
        }
    }
}
