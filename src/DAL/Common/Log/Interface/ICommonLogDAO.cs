using System;
using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;

namespace IS.DaldeNia.DAL.Common.Log.Interface
{
    /// <summary>
    /// Reads the log of T, the table "&lt;T&gt;_Log".
    /// </summary>
    public interface ICommonLogDAO<T> where T : DomainObject
    {
        /// <summary>
        /// Whether T has a log table.
        /// </summary>
        bool Exists { get; }

        /// <summary>
        /// The log rows of the entity with that Id, oldest first.
        /// </summary>
        List<LogObject<T>> GetById(long id);

        /// <summary>
        /// The log rows whose state's "&lt;parentType.Name&gt;_Id" is id, oldest first.
        /// </summary>
        List<LogObject<T>> GetCollectionById(Type parentType, long id);
    }
}
