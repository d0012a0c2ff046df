/*
 * Supplies the unavailable-documents exclusion strategy, forwarding the unit of work, create
 * parameters, inspector and inspectorate to the base factory.
 */
namespace IS.DaldeNia.BLL.Common.USMT.UnavailableDocuments
{
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    internal class USMTUnavailableDocuments_Exceptions_ItemStrategyFactory : GetItemForCreateStrategyFactory<USMTExcludeDateFromTheRegistry>
    {
        public USMTUnavailableDocuments_Exceptions_ItemStrategyFactory(
            UnitOfWorkBase uow,
            ICreateParam param,
            Inspector inspector,
            Inspectorate inspectorate) : base(uow, param, inspector, inspectorate)
        { }

        /// <summary>
        /// Returns a fresh strategy on each call, built from the base factory's fields; the
        /// exclusion BLL uses it when it prepares new items.
        /// </summary>
        protected override IGetItemForCreateStrategy<USMTExcludeDateFromTheRegistry> GetStrategy()
        {
            return new USMTUnavailableDocuments_Exceptions_ItemStrategy(uow, param, currentInspector, currentInspectorate);
        }
    }
}
