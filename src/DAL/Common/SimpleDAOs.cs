using System;
using System.Linq;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Common
{
    public class IntegrationLogDAO : BaseDAO<IntegrationLog>
    {
        public IntegrationLogDAO(UnitOfWorkBase uow) : base(uow)
        {
        }
    }

    public interface IUserOptionWebDAO
    {
        bool GetBool(long inspector_Id, string optionTypeName);
    }

    public class UserOptionWebDAO : BaseDAO<UserOption>, IUserOptionWebDAO
    {
        public UserOptionWebDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        /// <summary>
        /// True when the inspector's option of that name is "1" or "true"; false when it is unset.
        /// </summary>
        public bool GetBool(long inspector_Id, string optionTypeName)
        {
            var option = Find("\"Inspector_Id\" = @p0 AND \"OptionTypeName\" = @p1", null, inspector_Id, optionTypeName).FirstOrDefault();
            return option != null && (option.ValueData == "1" || "true".Equals(option.ValueData, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Уведомления администраторам
    /// </summary>
    public class NotificationDAO
    {
        private readonly UnitOfWorkBase uow;

        public NotificationDAO(UnitOfWorkBase uow)
        {
            this.uow = uow;
        }

        /// <summary>
        /// Adds a notification for the administrators; with checkDuplicate, none when the same
        /// text was added within the last duplicateCheckDays days.
        /// </summary>
        public void AddNotificationForAdmins(string text, string typeForGroup, bool checkDuplicate, int duplicateCheckDays, long? type)
        {
            if (checkDuplicate && (long)uow.CreateCommand("SELECT COUNT(*) FROM \"Notification\" WHERE \"Text\" = @p0 AND \"CreateDate\" >= @p1",
                    text, DateTime.Now.AddDays(-duplicateCheckDays)).ExecuteScalar() > 0)
                return;
            uow.CreateCommand("INSERT INTO \"Notification\" (\"Text\", \"TypeForGroup\", \"Type\", \"CreateDate\") VALUES (@p0, @p1, @p2, @p3)",
                text, typeForGroup, type, DateTime.Now).ExecuteNonQuery();
        }
    }
}
