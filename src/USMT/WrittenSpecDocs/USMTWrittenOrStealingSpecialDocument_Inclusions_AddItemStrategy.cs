/*
 * Fills in a new written-or-stolen special document record when it is added. After the base
 * add-item step runs, a one-character blank region code is passed through
 * USMTHelper.GetRegionCode. A chosen special document type is loaded from its dictionary, so the
 * linked entity and the BlankSpecialProductType text are both set. The inclusions BLL installs
 * this class as its Add strategy.
 */
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.BLL.GetItemStrategy;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs
{
    public class USMTWrittenOrStealingSpecialDocument_Inclusions_AddItemStrategy : AddItemStrategy<USMTWrittenOrStealingSpecialDocument>
    {
        /// <summary>
        /// Справочник типов специальной продукции
        /// </summary>
        protected virtual IAbstractDAO<USMTDictionarySpecialDocumentType> _specDocTypesDao { get; }

        public USMTWrittenOrStealingSpecialDocument_Inclusions_AddItemStrategy(
            IAbstractDAO<USMTWrittenOrStealingSpecialDocument> dao, 
            UnitOfWorkBase uow)
            : base(dao, uow)
        {
            _specDocTypesDao = GetDAOFactory().GetDAO<USMTDictionarySpecialDocumentTypeDAO>();
        }

        protected override USMTWrittenOrStealingSpecialDocument CreateItem(USMTWrittenOrStealingSpecialDocument item)
        {
            var result = base.CreateItem(item);

            // Only a non-blank code of exactly one character is converted. For example, "5" goes
            // to GetRegionCode, while "05" is kept as entered.
            if (!string.IsNullOrWhiteSpace(item.BlankRegionCode) && item.BlankRegionCode.Length  < 2)
            {
                item.BlankRegionCode =
                    Platform.DAL.Common.USMTHelper.GetRegionCode(item.BlankRegionCode);
            }

            // The dictionary is read only for an Id with a value above zero; null, 0 and negative
            // Ids leave both type fields untouched.
            if (item.USMTDictionarySpecialDocumentType_Id.HasValue)
            {
                if (item.USMTDictionarySpecialDocumentType_Id.Value > 0)
                {
                    var docType = _specDocTypesDao.GetById(item.USMTDictionarySpecialDocumentType_Id.Value);
                    item.USMTDictionarySpecialDocumentType = docType;
                    item.BlankSpecialProductType = docType.Name;
                }
            }

            return result;
        }
    }
}
