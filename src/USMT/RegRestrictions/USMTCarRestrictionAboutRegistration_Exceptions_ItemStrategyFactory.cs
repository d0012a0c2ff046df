/*
 * Supplies the registration-information exclusion strategy when new items are created, passing the
 * unit of work, create parameters, inspector and inspectorate through to the base factory.
 */
namespace IS.DaldeNia.BLL.Common.USMT.RegRestrictions
{
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    internal class USMTCarRestrictionAboutRegistration_Exceptions_ItemStrategyFactory : GetItemForCreateStrategyFactory<USMTExcludeDateFromTheRegistry>
    {
        public USMTCarRestrictionAboutRegistration_Exceptions_ItemStrategyFactory(
            UnitOfWorkBase uow,
            ICreateParam param,
            Inspector inspector,
            Inspectorate inspectorate) : base(uow, param, inspector, inspectorate)
        { }

        /// <summary>
        /// Builds a new strategy on each call from the base factory's fields; a null inspector or
        /// inspectorate throws ArgumentNullException here, inside the strategy constructor.
        /// </summary>
        protected override IGetItemForCreateStrategy<USMTExcludeDateFromTheRegistry> GetStrategy()
        {
            return new USMTCarRestrictionAboutRegistration_Exceptions_ItemStrategy(uow, param,
                                                                                    currentInspector,
                                                                                    currentInspectorate);
        }
    }
}
