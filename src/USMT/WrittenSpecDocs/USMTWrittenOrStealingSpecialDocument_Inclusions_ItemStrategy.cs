/*
 * Fills a new written-or-stolen special document record with defaults after the default strategy
 * builds it. The claim agency, operator and agency region are taken from the current inspectorate
 * and inspector, and the creation time is set to local now. Unlike the exceptions strategy, it
 * sets no Type.
 */
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.Strategies;

namespace IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs
{
    internal class USMTWrittenOrStealingSpecialDocument_Inclusions_ItemStrategy : DefaultItemStrategy<USMTWrittenOrStealingSpecialDocument>
    {
        private readonly Inspector _curInspector;
        private readonly Inspectorate _curInspectorate;

        public USMTWrittenOrStealingSpecialDocument_Inclusions_ItemStrategy(UnitOfWorkBase uow,
            ICreateParam createParam, Inspector curInspector, Inspectorate curInspectorate)
            : base(uow, createParam)
        {
            // A null inspector or inspectorate throws ArgumentNullException here, so the factory
            // cannot build this strategy without a current user.
            _curInspector = curInspector ?? throw new System.ArgumentNullException(nameof(curInspector));
            _curInspectorate = curInspectorate ?? throw new System.ArgumentNullException(nameof(curInspectorate));
        }

        public override USMTWrittenOrStealingSpecialDocument Get()
        {
            var item = base.Get();

            // An inspectorate name over 255 characters is replaced by ShortPrintName. Likewise, an
            // inspector full name over 50 characters is replaced by InitialsName; a 40-character
            // full name is kept.
            item.ClaimAgency = _curInspectorate.Name.Length > 255
                ? _curInspectorate.ShortPrintName
                : _curInspectorate.Name;
            item.ClaimAgencyOperator = _curInspector.FullName.Length > 50
                ? _curInspector.InitialsName
                : _curInspector.FullName;
            item.ClaimAgencyRegionCode =
                Platform.DAL.Common.USMTHelper.GetRegionCode(_curInspectorate.RegionCode);
            item.CreateDate = System.DateTime.Now;

            return item;
        }
    }
}
