/*
 * Listing of integration log records: the base class's get-all flow takes its DAO from the factory
 * here and uses LogDate descending as its default sort.
 */
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.BLL.Infrastructure.Enum;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.BLL.Common
{
    public class IntegrationLogBLL : BaseBLL<IntegrationLog, RegisterQueryParam>
    {
        public IntegrationLogBLL(System.Collections.Generic.List<UserRights> userRights, UnitOfWorkBase uow)
            : base(userRights, uow)
        {}
        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return GetDAOFactory().GetDAO<IntegrationLogDAO, IAbstractGetAllDAO>();
        }

        protected override SortingValue DefaultSortGetAll()
        {
            // Descending order puts the latest entries first, e.g. today's before yesterday's.
            return new SortingValue("LogDate", OrderType.DESC);
        }
    }
}
