/*
 * Builds a new unavailable-document record prefilled from the current inspector and inspectorate.
 * The base strategy's Get supplies the item. This override sets the claimant agency, operator
 * name, region code and creation time, and unlike the exclusion strategy it sets no Type.
 */
namespace IS.DaldeNia.BLL.Common.USMT.UnavailableDocuments
{
    using System;
    using IS.DaldeNia.BLL.Common.USMT.UnavailableDocuments;
    using IS.DaldeNia.Core.Data.Consts;
    using IS.DaldeNia.DAL.Common;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.Strategies;
    using IS.DaldeNia.Platform.BLL.Infrastructure;
    using IS.DaldeNia.Platform.Common;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.DAL.Common;

    /// <summary>
    /// Страт по добавлению недоступного рег.документа
    /// </summary>
    internal class USMTUnavailableDocuments_Inclusions_ItemStrategy : DefaultItemStrategy<USMTUnavailableDocuments>
    {
        private readonly Inspector _curInspector;

        private readonly Inspectorate _curInspectorate;

        public USMTUnavailableDocuments_Inclusions_ItemStrategy(
            UnitOfWorkBase uow,
            ICreateParam createParam,
            Inspector curInspector,
            Inspectorate curInspectorate) : base(uow, createParam)
        {
            // Rejecting nulls here lets Get read the names and region code without checks.
            if (curInspector == null)
                throw new ArgumentNullException("curInspector");

            if (curInspectorate == null)
                throw new ArgumentNullException("curInspectorate");

            _curInspector = curInspector;

            _curInspectorate = curInspectorate;
        }

        public override USMTUnavailableDocuments Get()
        {
            USMTUnavailableDocuments item = base.Get();

            // For example, a 256-character name gives ShortPrintName, while a 255-character name
            // keeps Name.
            item.ClaimAgency = _curInspectorate.Name.Length > 255 ?
                _curInspectorate.ShortPrintName : _curInspectorate.Name;
            // Operator names over 50 characters are replaced by the initials form; this limit is
            // separate from the 255 used for the agency.
            item.ClaimAgencyOperator = _curInspector.FullName.Length > 50 ?
                _curInspector.InitialsName : _curInspector.FullName;
            item.ClaimAgencyRegionCode = USMTHelper.GetRegionCode(_curInspectorate.RegionCode);
            item.CreateDate = DateTime.Now;

            return item;
        }
    }
}
