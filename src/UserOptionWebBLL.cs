/*
 * Answers per-inspector boolean options by type name for IUserOptionWebBLL callers. It passes the
 * inspector id and option type name straight to a UserOptionWebDAO built over the given unit of
 * work.
 */
using System.Collections.Generic;
using IS.DaldeNia.BLL.Common.Interfaces;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common
{
    public class UserOptionWebBLL : BaseBLL<UserOption>, IUserOptionWebBLL
    {
        protected IUserOptionWebDAO userOptionWebDAO;

        public UserOptionWebBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
            userOptionWebDAO = new UserOptionWebDAO(uow);
        }

        /// <summary>
        /// Получить флаг
        /// </summary>
        public bool GetOptionBoolean(long inspector_Id, string optionTypeName)
        {
            return userOptionWebDAO.GetBool(inspector_Id, optionTypeName);
        }
    }
}
