using System.Collections;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// Reads and writes single records of T.
    /// </summary>
    public interface IAbstractDAO<T> where T : DomainObject
    {
        /// <summary>
        /// The record, or null when there is none with that Id.
        /// </summary>
        T GetById(long id);

        void Add(T item);

        void Update(T item);

        void Delete(T item);
    }

    /// <summary>
    /// Reads one page of a list.
    /// </summary>
    public interface IAbstractGetAllDAO
    {
        IList GetAll(IQueryParam param, SortingValue sort, out int count);
    }
}
