/*
 * Base for business classes that edit one record type. A subclass supplies the DAO through
 * GetCRUDDAO and may override IsValidate, SaveContext and the create strategy. Save runs
 * IsValidate, then SaveContext, then commits the shared unit of work unless IsChangeWithoutSave is
 * set; Remove ends the same way. New items are added through the Add strategy of a cached factory,
 * while existing ones are updated through the DAO directly. The second class fixes the query
 * parameter type to BaseQueryParam.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.BLL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.BLL.GetItemStrategy;
using IS.DaldeNia.Platform.BLL.Interface;
using IS.DaldeNia.Platform.BLL.Param;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Enum;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Platform.BLL
{
    /// <summary>
    /// Get, prefill, validate and save, and remove one record of T.
    /// </summary>
    public abstract class AbstractCRUDBLL<T, TParam> : BaseBLL<T, TParam>
        where T : DomainObject, new()
        where TParam : IQueryParam
    {
        /// <summary>
        /// Set only by the constructor that takes it; with the other constructors it stays null.
        /// </summary>
        protected ICheckRightItem checkRightItem;
        /// <summary>
        /// Created on first use by GetItemStrategyFactory and reused after that.
        /// </summary>
        private ItemStrategyFactory<T> itemStrategyFactory;

        protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
        }

        protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, ICheckRightItem checkRightItem) : base(userRights, uow)
        {
            this.checkRightItem = checkRightItem;
        }

        protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, Inspector inspector, Inspectorate inspectorate)
            : base(userRights, uow, inspector, inspectorate)
        {
        }

        /// <summary>
        /// When set, Save and Remove leave the changes in the unit of work for its owner to commit.
        /// </summary>
        public bool IsChangeWithoutSave { get; set; }

        /// <summary>
        /// Called on every Get, Save and Remove, and once when the strategy factory is built.
        /// </summary>
        public abstract IAbstractDAO<T> GetCRUDDAO();

        public ItemStrategyFactory<T> GetItemStrategyFactory()
        {
            // The first call builds the factory over the DAO and the unit of work; later calls
            // return the same one.
            return itemStrategyFactory ?? (itemStrategyFactory = new ItemStrategyFactory<T>(GetCRUDDAO(), uow));
        }

        protected virtual IGetItemForCreateStrategyFactory<T> GetCreateItemStrategyFactory(ICreateParam param)
        {
            // A new factory is built on each call. Reading CurrentUserInspector here can query the
            // inspector by Current.Login.
            return new GetItemForCreateStrategyFactory<T>(uow, param, CurrentUserInspector, CurrentUserInspectorate);
        }

        public virtual ValidateResult IsValidate(T item, BaseParamValidate baseParamValidate)
        {
            // The default accepts every item; Save stops and returns the result unsaved when an
            // override reports it invalid.
            return new ValidateResult { IsValidate = true };
        }

        /// <summary>
        /// Adds a new item through the strategy registered for adding, or updates an existing one.
        /// </summary>
        protected virtual ResultSave SaveContext(T item, ResultSave resultSave, QueryParamDeserialize queryParamDeserialize)
        {
            // A null Id marks a record that was never stored.
            if (item.Id == null)
                GetItemStrategyFactory().GetStrategy(ExecuteType.Add).Add(item);
            else
                GetCRUDDAO().Update(item);
            // After an add, the item carries its new Id, which the caller reads from the result.
            resultSave.Id = item.Id;
            resultSave.IsSuccess = true;
            return resultSave;
        }

        public T Get(long id)
        {
            return GetCRUDDAO().GetById(id);
        }

        /// <summary>
        /// A new, unsaved item prefilled by the create strategy.
        /// </summary>
        public T GetItemForCreate(ICreateParam param)
        {
            return GetCreateItemStrategyFactory(param).GetItem();
        }

        /// <summary>
        /// Validates the item; when it is valid, saves it and commits unless IsChangeWithoutSave.
        /// </summary>
        public ResultSave Save(T item, QueryParamDeserialize queryParamDeserialize)
        {
            // When validation fails, this result is returned as built, with IsSuccess unset and no
            // Id.
            var resultSave = new ResultSave { ValidateResult = IsValidate(item, new BaseParamValidate()) };
            if (!resultSave.ValidateResult.IsValidate)
                return resultSave;
            resultSave = SaveContext(item, resultSave, queryParamDeserialize);
            // Commit writes everything pending in the unit of work, not only this item.
            if (!IsChangeWithoutSave)
                uow.Commit();
            return resultSave;
        }

        /// <summary>
        /// Deletes the record; false when there is none with that Id.
        /// </summary>
        public bool Remove(long id)
        {
            var dao = GetCRUDDAO();
            var item = dao.GetById(id);
            // A missing record leaves the unit of work untouched and reports false.
            if (item == null)
                return false;
            dao.Delete(item);
            if (!IsChangeWithoutSave)
                uow.Commit();
            return true;
        }
    }

    public abstract class AbstractCRUDBLL<T> : AbstractCRUDBLL<T, BaseQueryParam> where T : DomainObject, new()
    {
        protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
        }

        protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, ICheckRightItem checkRightItem) : base(userRights, uow, checkRightItem)
        {
        }

        protected AbstractCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, Inspector inspector, Inspectorate inspectorate)
            : base(userRights, uow, inspector, inspectorate)
        {
        }
    }
}
