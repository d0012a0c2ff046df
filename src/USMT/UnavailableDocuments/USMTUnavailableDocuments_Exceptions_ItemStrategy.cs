/*
 * Builds a new exclusion record for the unavailable-documents register, prefilled from the current
 * inspector and inspectorate. The base strategy's Get supplies the item. This override stamps it
 * with the claimant agency, operator name, region code, the current local time and a type of 3.
 * The registration-information exclusion strategy writes the same entity with a type of 1.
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
    /// Страт по добавлению исключений из реестра
    /// </summary>
    internal class USMTUnavailableDocuments_Exceptions_ItemStrategy : DefaultItemStrategy<USMTExcludeDateFromTheRegistry>
    {
        private readonly Inspector _curInspector;

        private readonly Inspectorate _curInspectorate;

        public USMTUnavailableDocuments_Exceptions_ItemStrategy(
            UnitOfWorkBase uow,
            ICreateParam createParam,
            Inspector curInspector,
            Inspectorate curInspectorate) : base(uow, createParam)
        {
            // Null checks happen at construction, so Get relies on both being set.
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

            // For example, a 300-character inspectorate name is stored as the short print name,
            // while a 255-character name is stored unchanged.
            item.ClaimAgency = _curInspectorate.Name.Length > 255 ?
                _curInspectorate.ShortPrintName : _curInspectorate.Name;
            item.ClaimAgencyOperator = _curInspector.FullName.Length > 50 ?
                _curInspector.InitialsName : _curInspector.FullName;
            item.ClaimAgencyRegionCode = USMTHelper.GetRegionCode(_curInspectorate.RegionCode);
            // DateTime.Now is the local time taken when the item is prepared, not when it is
            // saved.
            item.CreateDate = DateTime.Now;
            item.Type = 3;

            return item;
        }
    }
}
