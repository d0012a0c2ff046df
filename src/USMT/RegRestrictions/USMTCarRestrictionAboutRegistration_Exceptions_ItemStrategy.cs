/*
 * Builds a new exclusion record for the registration-information register, prefilled from the
 * current inspector and inspectorate. The base strategy's Get supplies the blank item. This
 * override then stamps it with the claimant agency, the operator name, the region code, the
 * current local time and a type of 1.
 */
namespace IS.DaldeNia.BLL.Common.USMT.RegRestrictions
{
    using System;
    using IS.DaldeNia.Core.Data.Consts;
    using IS.DaldeNia.DAL.Common;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.Strategies;
    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    /// <summary>
    /// Страт по добавлению исключения из реестра «Сведения о регистрации»
    /// </summary>
    internal class USMTCarRestrictionAboutRegistration_Exceptions_ItemStrategy : DefaultItemStrategy<USMTExcludeDateFromTheRegistry>
    {
        private readonly Inspector _curInspector;

        private readonly Inspectorate _curInspectorate;

        public USMTCarRestrictionAboutRegistration_Exceptions_ItemStrategy(
            UnitOfWorkBase uow,
            ICreateParam createParam,
            Inspector curInspector,
            Inspectorate curInspectorate) : base(uow, createParam)
        {
            // Both are checked here so that Get can read their names without null checks, and a
            // missing user context fails at construction rather than at Get.
            if (curInspector == null)
                throw new ArgumentNullException("curInspector");

            if (curInspectorate == null)
                throw new ArgumentNullException("curInspectorate");

            _curInspector = curInspector;

            _curInspectorate = curInspectorate;
        }

        public override USMTExcludeDateFromTheRegistry Get()
        {
            USMTExcludeDateFromTheRegistry item = base.Get();

            // A name longer than 255 characters is replaced by the short print name; a name of
            // exactly 255 characters is kept as is.
            item.ClaimAgency = _curInspectorate.Name.Length > 255 ?
                _curInspectorate.ShortPrintName : _curInspectorate.Name;
            item.ClaimAgencyOperator = _curInspector.FullName.Length > 50 ?
                _curInspector.InitialsName : _curInspector.FullName;
            item.ClaimAgencyRegionCode = USMTHelper.GetRegionCode(_curInspectorate.RegionCode);
            item.CreateDate = DateTime.Now;
            // The same entity is written by the unavailable-documents exclusion strategy with a
            // type of 3.
            item.Type = 1;

            return item;
        }
    }
}
