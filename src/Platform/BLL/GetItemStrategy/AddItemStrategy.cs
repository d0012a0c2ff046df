using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Enum;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Platform.BLL.GetItemStrategy
{
    /// <summary>
    /// Adds a new item: CreateItem prepares it, then what it returned is stored.
    /// </summary>
    public class AddItemStrategy<T> where T : DomainObject
    {
        protected IAbstractDAO<T> dao;
        protected UnitOfWorkBase uow;

        public AddItemStrategy(IAbstractDAO<T> dao, UnitOfWorkBase uow)
        {
            this.dao = dao;
            this.uow = uow;
        }

        public GetDAOFactory GetDAOFactory()
        {
            return new GetDAOFactory(uow);
        }

        protected virtual T CreateItem(T item)
        {
            return item;
        }

        public T Add(T item)
        {
            var result = CreateItem(item);
            dao.Add(result);
            return result;
        }
    }

    /// <summary>
    /// The item strategies of one CRUD BLL; each operation has the default one until replaced.
    /// </summary>
    public class ItemStrategyFactory<T> where T : DomainObject
    {
        private readonly Dictionary<ExecuteType, AddItemStrategy<T>> strategies = new Dictionary<ExecuteType, AddItemStrategy<T>>();

        public ItemStrategyFactory(IAbstractDAO<T> dao, UnitOfWorkBase uow)
        {
            strategies[ExecuteType.Add] = new AddItemStrategy<T>(dao, uow);
        }

        public void ReplaceStrategy(ExecuteType type, AddItemStrategy<T> strategy)
        {
            strategies[type] = strategy;
        }

        public AddItemStrategy<T> GetStrategy(ExecuteType type)
        {
            return strategies[type];
        }
    }
}
