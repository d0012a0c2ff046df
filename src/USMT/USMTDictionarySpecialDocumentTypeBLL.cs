/*
 * Listing of the special document type dictionary: the DAO is taken from the factory once at
 * construction and handed back whenever the base class asks for its get-all DAO.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT
{
    public class USMTDictionarySpecialDocumentTypeBLL : BaseBLL<USMTDictionarySpecialDocumentType>
    {
        private readonly USMTDictionarySpecialDocumentTypeDAO _dao;

        public USMTDictionarySpecialDocumentTypeBLL(List<UserRights> userRights, UnitOfWorkBase uow)
        : base(userRights, uow)
        {
            this._dao = GetDAOFactory().GetDAO<USMTDictionarySpecialDocumentTypeDAO>();
        }

        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return _dao;
        }
    }
}
