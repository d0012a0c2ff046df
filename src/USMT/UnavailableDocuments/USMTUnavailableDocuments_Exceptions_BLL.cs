/*
 * Handles reading, creating and saving exclusion records for the unavailable-documents register.
 * Lists come from a web DAO, while single-item CRUD uses the entity DAO. New items are prefilled
 * by the unavailable-documents exclusion strategy with the current user's inspector and
 * inspectorate. After each successful save, an information message about the exclusion is created
 * through a second BLL that shares this one's unit of work.
 */
namespace IS.DaldeNia.BLL.Common.USMT.UnavailableDocuments
{
    using System.Collections.Generic;
    using IS.DaldeNia.DAL.Common;
    using IS.DaldeNia.Platform.BLL;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
    using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
    using IS.DaldeNia.Platform.BLL.Infrastructure;
    using IS.DaldeNia.Platform.BLL.Interface;
    using IS.DaldeNia.Platform.BLL.Param;
    using IS.DaldeNia.Platform.Core.Data;
    using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
    using IS.DaldeNia.Platform.DAL.Common;

    public class USMTUnavailableDocuments_Exceptions_BLL : USMTCommonCRUDBLL<USMTExcludeDateFromTheRegistry, RegisterQueryParam>
    {
        private readonly USMTInformationMessageBLL _infoMsgBll;

        public USMTUnavailableDocuments_Exceptions_BLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
            _infoMsgBll = new USMTInformationMessageBLL(userRights, uow)
            {
                IsChangeWithoutSave = true
            };
        }

        public override IAbstractDAO<USMTExcludeDateFromTheRegistry> GetCRUDDAO()
        {
            return GetDAOFactory().GetDAO<USMTExcludeDateFromTheRegistryDAO, IAbstractDAO<USMTExcludeDateFromTheRegistry>>();
        }

        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return GetDAOFactory().GetDAO<DAL.Common.USMTUnavailableDocuments_Exceptions_WebDAO, IAbstractGetAllDAO>();
        }

        /// <summary>
        /// New items get Type 3 from this factory's strategy; if the current user has no inspector
        /// or inspectorate, the strategy constructor throws ArgumentNullException.
        /// </summary>
        protected override IGetItemForCreateStrategyFactory<USMTExcludeDateFromTheRegistry> GetCreateItemStrategyFactory(ICreateParam param)
        {
            return new USMTUnavailableDocuments_Exceptions_ItemStrategyFactory(
                uow,
                param,
                CurrentUserInspector,
                CurrentUserInspectorate);
        }

        protected override ResultSave SaveContext(USMTExcludeDateFromTheRegistry item, ResultSave resultSave, QueryParamDeserialize queryParamDeserialize)
        {
            // The message is built only after the base save reports success, from the same item
            // instance that was saved, so a failed save creates no message.
            return base.SaveContext(item, resultSave, queryParamDeserialize)
                       .AfterSuccessSaveContext(result =>
                                                {
                                                    // добавляем информационное сообщение об исключении из реестра
                                                    _infoMsgBll.CreateExcludeDateFromTheRegistry(item);
                                                });
        }
    }
}
