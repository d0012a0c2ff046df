/*
 * Holds the state shared by the business classes: the rights list, the unit of work, one DAO
 * factory built over that unit of work, and the current user's inspector and inspectorate, which
 * are looked up when first read. GetAll pages through the list DAO in the default order, Id
 * ascending. Subclasses change the list source or its order by overriding GetAllDAO or
 * DefaultSortGetAll.
 */
using System.Collections;
using System.Collections.Generic;
using IS.DaldeNia.Platform.BLL.Infrastructure.Enum;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Platform.BLL
{
    /// <summary>
    /// The list job of T and the signed-in user's inspector and inspectorate.
    /// </summary>
    public abstract class BaseBLL<T, TParam>
        where T : DomainObject, new()
        where TParam : IQueryParam
    {
        protected UnitOfWorkBase uow;
        protected List<UserRights> userRights;
        /// <summary>
        /// One factory for each business object, tied to its unit of work.
        /// </summary>
        private readonly GetDAOFactory daoFactory;
        private Inspector currentUserInspector;
        private Inspectorate currentUserInspectorate;

        protected BaseBLL(List<UserRights> userRights, UnitOfWorkBase uow)
        {
            this.userRights = userRights;
            this.uow = uow;
            daoFactory = new GetDAOFactory(uow);
        }

        protected BaseBLL(List<UserRights> userRights, UnitOfWorkBase uow, Inspector inspector, Inspectorate inspectorate)
            : this(userRights, uow)
        {
            currentUserInspector = inspector;
            currentUserInspectorate = inspectorate;
        }

        public GetDAOFactory GetDAOFactory()
        {
            return daoFactory;
        }

        /// <summary>
        /// The inspector signed in as Current.Login, unless one was given to the constructor.
        /// </summary>
        public Inspector CurrentUserInspector
        {
            // A found inspector is cached; a null result is not cached, so each later read queries
            // again.
            get { return currentUserInspector ?? (currentUserInspector = GetDAOFactory().GetDAO<InspectorDAO>().Get(Current.Login)); }
        }

        public Inspectorate CurrentUserInspectorate
        {
            get
            {
                // The lookup runs only when the inspector is known and has an Inspectorate_Id;
                // otherwise the property stays null and is tried again on the next read.
                if (currentUserInspectorate == null && CurrentUserInspector?.Inspectorate_Id != null)
                    currentUserInspectorate = GetDAOFactory().GetDAO<BaseDAO<Inspectorate>>().GetById(CurrentUserInspector.Inspectorate_Id.Value);
                return currentUserInspectorate;
            }
        }

        protected virtual IAbstractGetAllDAO GetAllDAO()
        {
            // The default list reads T through a plain BaseDAO from the shared factory.
            return GetDAOFactory().GetDAO<BaseDAO<T>>();
        }

        protected virtual SortingValue DefaultSortGetAll()
        {
            return new SortingValue("Id", OrderType.ASC);
        }

        /// <summary>
        /// One page of the list in its default order, and the count of all its rows.
        /// </summary>
        public IList GetAll(TParam param, out int count)
        {
            // count receives the number of all matching rows, while the returned list holds one
            // page.
            return GetAllDAO().GetAll(param, DefaultSortGetAll(), out count);
        }
    }

    public abstract class BaseBLL<T> : BaseBLL<T, BaseQueryParam> where T : DomainObject, new()
    {
        protected BaseBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
        }

        protected BaseBLL(List<UserRights> userRights, UnitOfWorkBase uow, Inspector inspector, Inspectorate inspectorate)
            : base(userRights, uow, inspector, inspectorate)
        {
        }
    }
}
