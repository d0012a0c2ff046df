/*
 * Supplies the registration-information restriction strategy for creating new items, forwarding
 * the unit of work, create parameters, inspector and inspectorate to the base factory.
 */
namespace IS.DaldeNia.BLL.Common.USMT.RegRestrictions
{
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    internal class USMTCarRestrictionAboutRegistration_Inclusions_ItemStrategyFactory : GetItemForCreateStrategyFactory<USMTCarRestrictionAboutRegistration>
    {
        public USMTCarRestrictionAboutRegistration_Inclusions_ItemStrategyFactory(
            UnitOfWorkBase uow,
            ICreateParam param,
            Inspector inspector,
            Inspectorate inspectorate) : base(uow, param, inspector, inspectorate)
        { }

        /// <summary>
        /// Each call returns a new strategy built from the base factory's fields, so the inspector
        /// and inspectorate are read at that moment, and a null one throws ArgumentNullException.
        /// </summary>
        protected override IGetItemForCreateStrategy<USMTCarRestrictionAboutRegistration> GetStrategy()
        {
            return new USMTCarRestrictionAboutRegistration_Inclusions_ItemStrategy(uow, param,
                                                                                    currentInspector,
                                                                                    currentInspectorate);
        }
    }
}
