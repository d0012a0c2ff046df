/*
 * Builds DAOs by reflection and hands each one the same unit of work, so all DAOs from one factory
 * work together on it.
 */
using System;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.Platform.BLL
{
    /// <summary>
    /// Creates DAOs on one unit of work.
    /// </summary>
    public class GetDAOFactory
    {
        private readonly UnitOfWorkBase uow;

        public GetDAOFactory(UnitOfWorkBase uow)
        {
            this.uow = uow;
        }

        public TDao GetDAO<TDao>() where TDao : class
        {
            // TDao needs a public constructor taking one UnitOfWorkBase; otherwise Activator
            // throws MissingMethodException.
            return (TDao)Activator.CreateInstance(typeof(TDao), uow);
        }

        /// <summary>
        /// Returns the DAO typed as its interface.
        /// </summary>
        public TInterface GetDAO<TDao, TInterface>() where TDao : class, TInterface
        {
            return GetDAO<TDao>();
        }
    }
}
