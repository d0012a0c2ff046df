/*
 * Service contract to fetch an object by optional id and query parameters, save it, or remove it.
 */
using IS.DaldeNia.Platform.Core.Data;

namespace IS.DaldeNia.BLL.Common
{
    public interface IEditServiceBL : IServiceBL
    {
        IResponseObject Get(long? id, IQueryParam param);
        bool Save(IResponseObject dto, string param);
        bool Remove(long? id);
    }
}
