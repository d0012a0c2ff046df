/*
 * Supplies the fallback create strategy that GetItemForCreateStrategyFactory uses unless a
 * subclass overrides GetStrategy; Get returns whatever T's parameterless constructor gives, with
 * Id still null.
 */
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Platform.BLL.CreateItemStrategy.Strategies
{
    /// <summary>
    /// A new item with nothing prefilled.
    /// </summary>
    public class DefaultItemStrategy<T> : IGetItemForCreateStrategy<T> where T : DomainObject, new()
    {
        /// <summary>
        /// Kept for subclasses; Get here reads neither the unit of work nor the create parameter.
        /// </summary>
        protected UnitOfWorkBase uow;
        protected ICreateParam createParam;

        public DefaultItemStrategy(UnitOfWorkBase uow, ICreateParam createParam)
        {
            this.uow = uow;
            this.createParam = createParam;
        }

        public virtual T Get()
        {
            return new T();
        }
    }
}
