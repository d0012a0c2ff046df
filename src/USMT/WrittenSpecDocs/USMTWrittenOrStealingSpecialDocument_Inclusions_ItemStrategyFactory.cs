/*
 * Supplies the item strategy that prefills new written-or-stolen special document records. The
 * inclusions BLL creates this factory with the current inspector and inspectorate, which the base
 * factory holds and GetStrategy passes on to each new inclusions strategy.
 */
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;

namespace IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs
{
    internal class USMTWrittenOrStealingSpecialDocument_Inclusions_ItemStrategyFactory : GetItemForCreateStrategyFactory<USMTWrittenOrStealingSpecialDocument>
    {
        public USMTWrittenOrStealingSpecialDocument_Inclusions_ItemStrategyFactory(UnitOfWorkBase uow, ICreateParam param,
                Inspector inspector, Inspectorate inspectorate)
            : base(uow, param, inspector, inspectorate)
        {
        }

        protected override IGetItemForCreateStrategy<USMTWrittenOrStealingSpecialDocument> GetStrategy()
        {
            return new USMTWrittenOrStealingSpecialDocument_Inclusions_ItemStrategy(uow, param, currentInspector, currentInspectorate);
        }
    }
}
