/*
 * Resolves a property path on a root type to a logged entity type and builds CommonLogBLL for that
 * type by reflection, sharing one unit of work. Without a log id it returns the logs of itemId for
 * the type at the end of the path. With a log id it reads the parent's log entry to find the
 * linked entity's id and returns that entity's logs instead.
 */
using System;
using System.Collections.Generic;

using IS.DaldeNia.DAL.Common.Log.Interface;
using IS.DaldeNia.Platform.Core.Data.Domain;
using IS.DaldeNia.Platform.Core.Data.Domain.Logs;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.BLL.Common.Logs.Interface;

namespace IS.DaldeNia.BLL.Common.Logs
{
    public class CommonLogBLLWrapper
    {
        private long itemId;
        private long? logId;
        private Dictionary<int, string> properties;
        private Type type;
        private UnitOfWorkBase uow;

        public CommonLogBLLWrapper(long itemId, long? logId, Dictionary<int, string> properties, Type type, UnitOfWorkBase uow)
        {
            this.itemId = itemId;
            this.logId = logId;
            this.properties = properties;
            this.type = type;
            this.uow = uow;
        }

        public object GetLogs()
        {
            var logType = logId == null ? LogTypeHandler.GetLogType(properties, type) : LogTypeHandler.GetLogParentType(properties, type);

            var bll = this.GetLogBLL(typeof(CommonLogBLL<>), logType);
            object logResult = bll.GetLogs(itemId);
            // GetAssociated reads the list cached by the GetLogs call just above on the same
            // instance, so this order must stay.
            if (logId != null)
            {
                AssociatedLogObjectInfo associationInfo = bll.GetAssociated(logId.Value, LogTypeHandler.GetLogType(properties, type));
                if (associationInfo.Type == null)
                    return null;
                bll = this.GetLogBLL(typeof(CommonLogBLL<>), associationInfo.Type);
                logResult = bll.GetLogs(associationInfo.Id);
            }
            return logResult;
        }

        public List<LogDifferenceObject> GetLogDetails()
        {
            var bll = this.GetLogBLL(typeof(CommonLogBLL<>), LogTypeHandler.GetLogType(properties, type));
            // logId must be set here; Value throws InvalidOperationException when it is null.
            return bll.GetDetails(itemId, logId.Value);            
        }

        public object GetLogData()
        {
            var bll = this.GetLogBLL(typeof(CommonLogBLL<>), LogTypeHandler.GetLogType(properties, type));
            return bll.GetLogData(LogTypeHandler.GetLogParentType(properties, type), itemId);            
        }

        protected virtual ICommonLogBLL GetLogBLL(Type bllType, Type genericType)
        {          
            // genericType must derive from DomainObject, otherwise MakeGenericType throws
            // ArgumentException; the unit of work is passed to the constructor.
            return (ICommonLogBLL)Activator.CreateInstance(bllType.MakeGenericType(new Type[] { genericType }), new object[] { uow });
        }
    }
}
