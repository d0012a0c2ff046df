using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.Strategies;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Platform.BLL.CreateItemStrategy
{
    /// <summary>
    /// Builds a new, unsaved item.
    /// </summary>
    public interface IGetItemForCreateStrategy<T>
    {
        T Get();
    }

    public interface IGetItemForCreateStrategyFactory<T>
    {
        /// <summary>
        /// A new, unsaved item from the factory's strategy.
        /// </summary>
        T GetItem();
    }

    /// <summary>
    /// Keeps the unit of work, the create parameter and the user's inspector and inspectorate for
    /// the strategy it builds.
    /// </summary>
    public class GetItemForCreateStrategyFactory<T> : IGetItemForCreateStrategyFactory<T> where T : DomainObject, new()
    {
        protected UnitOfWorkBase uow;
        protected ICreateParam param;
        protected Inspector currentInspector;
        protected Inspectorate currentInspectorate;

        public GetItemForCreateStrategyFactory(UnitOfWorkBase uow, ICreateParam param, Inspector inspector, Inspectorate inspectorate)
        {
            this.uow = uow;
            this.param = param;
            currentInspector = inspector;
            currentInspectorate = inspectorate;
        }

        protected virtual IGetItemForCreateStrategy<T> GetStrategy()
        {
            return new DefaultItemStrategy<T>(uow, param);
        }

        public T GetItem()
        {
            return GetStrategy().Get();
        }
    }
}
