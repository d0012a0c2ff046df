/*
 * Builds a new restriction record for the registration-information register, prefilled from the
 * current inspector and inspectorate. The base strategy's Get produces the blank item. This
 * override fills in the claimant agency name, operator name, region code and creation time. Unlike
 * the exclusion strategies, it sets no Type value.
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
    /// Страт по добавлению рег. ограничения «Сведения о регистрации»
    /// </summary>
    internal class USMTCarRestrictionAboutRegistration_Inclusions_ItemStrategy : DefaultItemStrategy<USMTCarRestrictionAboutRegistration>
    {
        private readonly Inspector _curInspector;

        private readonly Inspectorate _curInspectorate;

        public USMTCarRestrictionAboutRegistration_Inclusions_ItemStrategy(
            UnitOfWorkBase uow,
            ICreateParam createParam,
            Inspector curInspector,
            Inspectorate curInspectorate) : base(uow, createParam)
        {
            // Checked up front so that Get can dereference both without null checks.
            if (curInspector == null)
                throw new ArgumentNullException("curInspector");

            if (curInspectorate == null)
                throw new ArgumentNullException("curInspectorate");

            _curInspector = curInspector;

            _curInspectorate = curInspectorate;
        }

        public override USMTCarRestrictionAboutRegistration Get()
        {
            // Every field set below overwrites whatever the base strategy put on the item.
            USMTCarRestrictionAboutRegistration item = base.Get();

            // устанавливаем данные по органу контроля
            item.ClaimAgency = _curInspectorate.Name.Length > 255 ?
                _curInspectorate.ShortPrintName : _curInspectorate.Name;
            // An operator full name over 50 characters falls back to the initials form; at exactly
            // 50 characters the full name is kept.
            item.ClaimAgencyOperator = _curInspector.FullName.Length > 50 ?
                _curInspector.InitialsName : _curInspector.FullName;
            // The inspectorate's raw region code goes through USMTHelper before being stored.
            item.ClaimAgencyRegionCode = USMTHelper.GetRegionCode(_curInspectorate.RegionCode);

            // устанавливаем значение об операционной эл. записи
            item.CreateDate = DateTime.Now;

            return item;
        }
    }
}
