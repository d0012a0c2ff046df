using System;
using System.Collections.Generic;

using IS.DaldeNia.Platform.Core.Data.Domain;
using IS.DaldeNia.Platform.Core.Data.Domain.Logs;

namespace IS.DaldeNia.BLL.Common.Logs.Interface
{
    public interface ICommonLogBLL
    {
        object GetLogs(long id);

        /// <summary>
        /// Список изменений объекта логи
        /// </summary>
        /// <param name="operationId">Id объекта</param>
        /// <param name="logId">Id записи в логе</param>
        /// <returns>Детали объекта лога</returns>
        List<LogDifferenceObject> GetDetails(long operationId, long logId);

        /// <summary>
        /// parentType narrows the log query to records belonging to that parent.
        /// </summary>
        object GetLogData(Type parentType, long id);

        /// <summary>
        /// Must run after GetLogs on the same instance; until then, the result has a null Type.
        /// </summary>
        AssociatedLogObjectInfo GetAssociated(long logId, System.Type property);
    }
}
