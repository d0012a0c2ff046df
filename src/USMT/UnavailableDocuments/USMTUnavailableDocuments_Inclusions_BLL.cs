/*
 * Handles reading, creating and saving unavailable-document records. Single-item CRUD uses the
 * entity DAO, and lists use a web DAO. New items are prefilled by the inclusion strategy from the
 * current user's inspector and inspectorate, and the Add operation is handed to a dedicated add
 * strategy. After each successful save, an information message about the unavailable document is
 * created through a second BLL that shares this one's unit of work.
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
    using IS.DaldeNia.Platform.Core.Data.Enum;
    using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
    using IS.DaldeNia.Platform.DAL.Common;

    public class USMTUnavailableDocuments_Inclusions_BLL : USMTCommonCRUDBLL<USMTUnavailableDocuments, RegisterQueryParam>
    {
        private readonly USMTInformationMessageBLL _infoMsgBll;

        public USMTUnavailableDocuments_Inclusions_BLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
            _infoMsgBll = new USMTInformationMessageBLL(userRights, uow)
            {
                IsChangeWithoutSave = true
            };

            // установка стратего для добавления новой записи
            USMTUnavailableDocuments_Inclusions_AddItemStrategy strategy =
                new USMTUnavailableDocuments_Inclusions_AddItemStrategy(GetCRUDDAO(), uow);
            // Replaces whatever strategy the factory held for ExecuteType.Add with one built from
            // the entity DAO and this unit of work. It runs after the base constructor, so it is
            // in place before any add is executed on this instance.
            GetItemStrategyFactory().ReplaceStrategy(ExecuteType.Add, strategy);
        }

        public override IAbstractDAO<USMTUnavailableDocuments> GetCRUDDAO()
        {
            return GetDAOFactory().GetDAO<USMTUnavailableDocumentsDAO, IAbstractDAO<USMTUnavailableDocuments>>();
        }

        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return GetDAOFactory().GetDAO<DAL.Common.USMTUnavailableDocuments_Inclusions_WebDAO, IAbstractGetAllDAO>();
        }

        protected override IGetItemForCreateStrategyFactory<USMTUnavailableDocuments> GetCreateItemStrategyFactory(ICreateParam param)
        {
            return new USMTUnavailableDocuments_Inclusions_ItemStrategyFactory(
                uow,
                param,
                CurrentUserInspector,
                CurrentUserInspectorate);
        }

        protected override ResultSave SaveContext(USMTUnavailableDocuments item, ResultSave resultSave, QueryParamDeserialize queryParamDeserialize)
        {
            // The message is created only after the base save succeeds, using the saved item
            // instance.
            return base.SaveContext(item, resultSave, queryParamDeserialize)
                       .AfterSuccessSaveContext(result =>
                                                {
                                                    // добавляем информационное сообщение о недоступном документе
                                                    _infoMsgBll.CreateUnavailableDocument(item);
                                                });
        }
    }
}
