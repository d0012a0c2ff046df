/*
 * Turns the audit log of entity type T into display data, reading it through a lazily built DAO on
 * the given unit of work. GetLogs loads one object's entries, relabels their action codes and
 * caches them. GetDetails compares an entry with the one before it, property by property.
 * GetAssociated reads a foreign key from the cached entries, so GetLogs or GetDetails must run
 * first on the same instance. If the DAO reports no log, GetLogs and GetLogData return empty lists
 * without querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using IS.DaldeNia.DAL.Common.Log.Interface;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;
using IS.DaldeNia.Platform.Core.Data.Domain.Logs;
using IS.DaldeNia.Platform.DAL.Common;

using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.BLL.Common.Logs.Interface;

namespace IS.DaldeNia.BLL.Common.Logs
{
    public class CommonLogBLL<T> : ICommonLogBLL where T : DomainObject
    {
        private UnitOfWorkBase unitOfWork;

        private ICommonLogDAO<T> commonLogDAO;
        
        protected virtual ICommonLogDAO<T> CommonLogDAO
        {
            get
            {
                // Created on first access, so construction does no DAO work; because the property
                // is virtual, a subclass can supply another DAO.
                if (commonLogDAO == null)
                    commonLogDAO = new CommonLogDAO<T>(unitOfWork);
                return commonLogDAO;
            }
        }

        private bool? exists;

        public bool Exists
        {
            get
            {
                // The DAO's Exists answer is cached for the life of this instance, so it is
                // queried at most once.
                if (exists == null) exists = CommonLogDAO.Exists;
                return exists.Value;
            }
        }

        public CommonLogBLL(UnitOfWorkBase uow)
        {
            unitOfWork = uow;
        }

        private List<LogObject<T>> GetLogDataList(Type parentType, long id)
        {
            if (!Exists) return new List<LogObject<T>>();
            return CommonLogDAO.GetCollectionById(parentType, id);
        }

        private List<LogObject<T>> logList = new List<LogObject<T>>();

        private List<LogObject<T>> GetLogList(long id)
        {
            if (!Exists) return logList;
            logList = CommonLogDAO.GetById(id);
            LocalizeData(logList);
            return logList;
        }

        protected void LocalizeData(IEnumerable<LogObject<T>> actions)
        {
            foreach (var item in actions)
            {
                item.Action = GetLocalizedAction(item.Action);
            }
        }

        protected string GetLocalizedAction(string action)
        {
            switch (action)
            {
                case "INS":
                    return "Добавление";
                case "UPD":
                    return "Изменение";
                case "DEL":
                    return "Удаление";
            }
            return "Неизвестно";
        }

        public List<LogDifferenceObject> GetDetails(long operationId, long logId)
        {
            var list = GetLogList(operationId);
            // The entry before logId is the last one in DAO order with a smaller id. For example,
            // with ids 3, 7, 9 and logId 9, entry 7 is compared with 9. For logId 3 the before
            // side is null, so every before-value is an empty string.
            var item = list.FirstOrDefault(x => x.Id == logId);
            var difference = LogConverter<T>.GetDifferenceList(list.LastOrDefault(x => x.Id < logId), item).OrderBy(x => x.Name).ToList();
            LocalizeDetails(difference);
            return difference;
        }

        protected void LocalizeDetails(List<LogDifferenceObject> details)
        {
            foreach (var item in details)
            {
                item.ValueAfter = GetLocalizedDetails(item.ValueAfter);
                item.ValueBefore = GetLocalizedDetails(item.ValueBefore);
            }
        }

        protected string GetLocalizedDetails(string value)
        {
            // Only boolean text is translated: "True" or "true" becomes "Да" and "False" becomes
            // "Нет"; any other value passes through unchanged.
            if (!string.IsNullOrEmpty(value) && (value.ToLower().Equals("false") || value.ToLower().Equals("true")))
                return !value.ToLower().Equals("false") ? "Да" : "Нет";
            return value;
        }

        public AssociatedLogObjectInfo GetAssociated(long logId, System.Type property)
        {
            var logItem = logList.FirstOrDefault(x => x.Id == logId);
            var result = new AssociatedLogObjectInfo();
            if (logItem == null)
                return result;

            // The foreign key is found by naming convention: a property type named Owner maps to a
            // property Owner_Id on T. Without such a property the result keeps a null Type. A null
            // key value gives Id 0.
            var propInfo = typeof(T).GetProperties().FirstOrDefault(x => x.Name.Equals(property.Name + "_Id"));
            if (propInfo == null)
                return result;

            var id = propInfo.GetValue(logItem.State, null) as long?;
            result = new AssociatedLogObjectInfo { Id = id ?? 0, Type = property };
            return result;
        }
        
        public object GetLogs(long id)
        {
            return GetLogList(id);
        }

        public object GetLogData(Type parentType, long id)
        {
            return GetLogDataList(parentType, id);
        }
    }
}
