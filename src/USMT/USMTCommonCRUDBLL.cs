/*
 * Shared base for USMT CRUD BLLs that also reports the maximum image size. Every constructor
 * creates the same lazy value. The region option is therefore read only on the first
 * GetImageMaxSize call and is cached for the object's lifetime.
 */
using System;
using System.Collections.Generic;
using IS.DaldeNia.BLL.Common.Interfaces;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT
{
    public abstract class USMTCommonCRUDBLL<T, TParam> : AbstractCRUDBLL<T, TParam>, IImageMaxSizeProvider
        where T : DomainObject, new()
        where TParam : IQueryParam
    {
        #region Конструкторы

        private readonly Lazy<long> imageMaxSize;

        public USMTCommonCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
            this.imageMaxSize = CreateLazyImageMaxSize();
        }

        public USMTCommonCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, Platform.BLL.Interface.ICheckRightItem checkRightItem) : base(userRights, uow, checkRightItem)
        {
            this.imageMaxSize = CreateLazyImageMaxSize();
        }

        public USMTCommonCRUDBLL(List<UserRights> userRights, UnitOfWorkBase uow, Inspector inspector, Inspectorate inspectorate) : base(userRights, uow, inspector, inspectorate)
        {
            this.imageMaxSize = CreateLazyImageMaxSize();
        }

        #endregion

        #region IImageMaxSizeProvider implementation

        public long GetImageMaxSize()
        {
            return this.imageMaxSize.Value;
        }

        #endregion
        private Lazy<long> CreateLazyImageMaxSize()
        {
            // Option 395 is multiplied by 1024, so a stored 500 gives 512000. Lazy<long> built
            // from a delegate defaults to thread-safe initialization, so concurrent first calls
            // compute the value once.
            return new Lazy<long>(() => GetDAOFactory().GetDAO<RegionOptionDAO>().GetIntOption(395) * 1024); // быстрее, чем загружать объект опции и делать Convert.ToInt64 на каждый файл
        }
    }
}
