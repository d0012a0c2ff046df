/*
 * Listing of the car-name dictionary: the DAO is taken from the factory once at construction and
 * returned for every get-all request.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT
{
    public class USMTDictionaryCarNameBLL : BaseBLL<USMTDictionaryCarName>
    {
        private readonly USMTDictionaryCarNameDAO _dao;

        public USMTDictionaryCarNameBLL(List<UserRights> userRights, UnitOfWorkBase uow)
            : base(userRights, uow)
        {
            this._dao = GetDAOFactory().GetDAO<USMTDictionaryCarNameDAO>();
        }

        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return _dao;
        }
    }
}
