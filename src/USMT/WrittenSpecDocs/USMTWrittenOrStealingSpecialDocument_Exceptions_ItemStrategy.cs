/*
 * Fills a new date-exclusion record with defaults after the default strategy builds it. The claim
 * agency, operator and agency region come from the current inspectorate and inspector, the
 * creation time is set to local now, and Type is fixed at 2.
 */
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.Strategies;

namespace IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs
{
    class USMTWrittenOrStealingSpecialDocument_Exceptions_ItemStrategy : DefaultItemStrategy<USMTExcludeDateFromTheRegistry>
	{

		private readonly Inspector _curInspector;
		private readonly Inspectorate _curInspectorate;
		
		public USMTWrittenOrStealingSpecialDocument_Exceptions_ItemStrategy(UnitOfWorkBase uow, ICreateParam createParam, Inspector curInspector, Inspectorate curInspectorate)
			: base(uow, createParam)
        {
			// Both the inspector and the inspectorate are required; a null one throws
			// ArgumentNullException when the strategy is built.
			_curInspector = curInspector ?? throw new System.ArgumentNullException(nameof(curInspector));
			_curInspectorate = curInspectorate ?? throw new System.ArgumentNullException(nameof(curInspectorate));
		}
		
		public override USMTExcludeDateFromTheRegistry Get()
        {
            var item = base.Get();
            
            // Long names fall back to shorter forms. An inspectorate name of 256 or more
            // characters uses ShortPrintName, and an inspector full name over 50 characters uses
            // InitialsName.
            item.ClaimAgency = _curInspectorate.Name.Length > 255 ? _curInspectorate.ShortPrintName : _curInspectorate.Name;
            item.ClaimAgencyOperator = _curInspector.FullName.Length > 50 ? _curInspector.InitialsName : _curInspector.FullName;
            item.ClaimAgencyRegionCode = 
                Platform.DAL.Common.USMTHelper.GetRegionCode(_curInspectorate.RegionCode);
            item.CreateDate = System.DateTime.Now;
            item.Type = 2;
            
            return item;
        }
	}
}
