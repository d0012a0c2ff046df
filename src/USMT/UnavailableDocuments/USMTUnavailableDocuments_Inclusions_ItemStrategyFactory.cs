/*
 * Supplies the unavailable-document inclusion strategy for new items, forwarding the unit of work,
 * create parameters, inspector and inspectorate to the base factory.
 */
namespace IS.DaldeNia.BLL.Common.USMT.UnavailableDocuments
{
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    internal class USMTUnavailableDocuments_Inclusions_ItemStrategyFactory : GetItemForCreateStrategyFactory<USMTUnavailableDocuments>
    {
        public USMTUnavailableDocuments_Inclusions_ItemStrategyFactory(
            UnitOfWorkBase uow,
            ICreateParam param,
            Inspector inspector,
            Inspectorate inspectorate) : base(uow, param, inspector, inspectorate)
        { }

        /// <summary>
        /// Returns a new strategy on each call, built from the base factory's fields; a null
        /// inspector or inspectorate throws there.
        /// </summary>
        protected override IGetItemForCreateStrategy<USMTUnavailableDocuments> GetStrategy()
        {
            return new USMTUnavailableDocuments_Inclusions_ItemStrategy(uow, param, currentInspector, currentInspectorate);
        }
    }
}
