/*
 * CRUD access to Option records. The base class supplies create, read, update and delete through
 * the option DAO. The extra lookups here cast that same DAO to narrower types for
 * per-inspectorate, security and option-form queries.
 */
using System.Collections.Generic;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Core.Data;

namespace IS.DaldeNia.BLL.Common
{
    public class OptionBLL : AbstractCRUDBLL<Option>
    {
        protected IAbstractDAO<Option> optionDAO;
        /// <summary>
        /// Built from GetCRUDDAO on first use and reused after that.
        /// </summary>
        protected IAbstractDAO<Option> OptionDAO
        {
            get
            {
                return optionDAO ?? (optionDAO = GetCRUDDAO());
            }
        }
        public OptionBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow) { }

        public override IAbstractDAO<Option> GetCRUDDAO()
        {
            return GetDAOFactory().GetDAO<OptionDAO, IAbstractDAO<Option>>();
        }

        /// <summary>
        /// Получить опцию по инспекции и типу опции
        /// </summary>
        public Option Get(long inspectorate_Id, long optionType_Id)
        {
            // The as casts here and below assume that the DAO from GetCRUDDAO is also an
            // IOptionDAO and a PlatformOptionDAO.
            return (OptionDAO as IOptionDAO).Get(inspectorate_Id, optionType_Id);
        }

        public List<Option> GetOptionsForSecurity()
        {
            return (OptionDAO as PlatformOptionDAO).GetOptionsForSecurity();
        }

        public List<Option> GetAllForOptionForm(long insprectorate_Id)
        {
            return (OptionDAO as PlatformOptionDAO).GetAllForOptionForm(insprectorate_Id);
        }
    }
}
