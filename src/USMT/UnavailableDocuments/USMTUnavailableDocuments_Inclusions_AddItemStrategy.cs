/*
 * Fills in a new unavailable-document record when it is added. After the base add-item step runs,
 * a one-character document region code is passed through USMTHelper.GetRegionCode. A chosen
 * special document type is loaded from its dictionary, so both the linked entity and its name text
 * are set on the record. The dictionary DAO is obtained once in the constructor and reused for
 * every added item.
 */
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.BLL.GetItemStrategy;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT.UnavailableDocuments
{
    public class USMTUnavailableDocuments_Inclusions_AddItemStrategy : AddItemStrategy<USMTUnavailableDocuments>
    {
        /// <summary>
        /// Справочник типов специальной продукции
        /// </summary>
        protected virtual IAbstractDAO<USMTDictionarySpecialDocumentType> _specDocTypesDao { get; }

        public USMTUnavailableDocuments_Inclusions_AddItemStrategy(
            IAbstractDAO<USMTUnavailableDocuments> dao,
            UnitOfWorkBase uow)
            : base(dao, uow)
        {
            _specDocTypesDao = GetDAOFactory().GetDAO<USMTDictionarySpecialDocumentTypeDAO>();
        }

        protected override USMTUnavailableDocuments CreateItem(USMTUnavailableDocuments item)
        {
            var result = base.CreateItem(item);

            // Only a non-blank code of length 1 is converted. For example, "7" goes to
            // GetRegionCode, while "77" or an empty value stays unchanged.
            if (!string.IsNullOrWhiteSpace(item.DocumentRegionCode) && item.DocumentRegionCode.Length < 2)
            {
                item.DocumentRegionCode =
                    Platform.DAL.Common.USMTHelper.GetRegionCode(item.DocumentRegionCode);
            }

            // The type is looked up only for an Id that has a value greater than zero; null, 0 and
            // negative Ids leave the type fields as given.
            if (item.USMTDictionarySpecialDocumentType_Id.HasValue)
            {
                if (item.USMTDictionarySpecialDocumentType_Id.Value > 0)
                {
                    var docType = _specDocTypesDao.GetById(item.USMTDictionarySpecialDocumentType_Id.Value);
                    item.USMTDictionarySpecialDocumentType = docType;
                    item.DocumentSpecialProductType = docType.Name;
                }
            }

            return result;
        }
    }
}
