/*
 * Business logic for written-or-stolen special document records. Lists come from the inclusions
 * web DAO, and create, update and delete use the record's own DAO. New items are prefilled by the
 * inclusions item strategy factory, and the Add step is replaced so that region code and document
 * type are filled when a record is added. Saves are checked for a consistent blank number range,
 * and each successful save is followed by creating an information message for the record.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.BLL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.BLL.Infrastructure;
using IS.DaldeNia.Platform.BLL.Param;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Enum;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs
{
    public class USMTWrittenOrStealingSpecialDocument_Inclusions_BLL
        : USMTCommonCRUDBLL<USMTWrittenOrStealingSpecialDocument, RegisterQueryParam>
    {
        private readonly USMTInformationMessageBLL _infoMsgBll;
		
		/// *********** Конструкторы ************* ///
        public USMTWrittenOrStealingSpecialDocument_Inclusions_BLL(List<UserRights> userRights, UnitOfWorkBase uow)
            : base(userRights, uow)
        {
            // The helper message BLL shares this BLL's rights and unit of work. Its
            // IsChangeWithoutSave flag is set before any save can reach it.
            _infoMsgBll = new USMTInformationMessageBLL(userRights, uow);
            _infoMsgBll.IsChangeWithoutSave = true;

            // The custom add strategy is built from this BLL's CRUD DAO and unit of work. It
            // replaces the strategy registered for ExecuteType.Add, so every add goes through its
            // region-code and document-type handling.
            var addStrategy = new USMTWrittenOrStealingSpecialDocument_Inclusions_AddItemStrategy(
                GetCRUDDAO(), uow);
            GetItemStrategyFactory().ReplaceStrategy(ExecuteType.Add, addStrategy);
        }
        
	    /// <summary>
	    /// Метод для получения класса доступа к таблице в БД
	    /// Используется для операций добавления, удаления и т.д.
	    /// </summary>
	    /// <returns>Класс для операций обращения к БД</returns>
	    public override IAbstractDAO<USMTWrittenOrStealingSpecialDocument> GetCRUDDAO()
		{   // INIT THE DAO
			return GetDAOFactory().GetDAO<USMTWrittenOrStealingSpecialDocumentDAO, 
				IAbstractDAO<USMTWrittenOrStealingSpecialDocument>>();
		}
	
	    /// <summary>
	    /// Метод для получения класса доступа к таблице в БД
	    /// Используется для операций получения всех записей
	    /// </summary>
	    /// <returns>Класс для операций обращения к БД</returns>
	    protected override IAbstractGetAllDAO GetAllDAO()
		{   // INIT THE DAO
			return GetDAOFactory().GetDAO<USMTWrittenOrStealingSpecialDocument_Inclusions_WebDAO, IAbstractGetAllDAO>();
		}
		
		protected override IGetItemForCreateStrategyFactory<USMTWrittenOrStealingSpecialDocument> GetCreateItemStrategyFactory(ICreateParam param)
		{
		    return new USMTWrittenOrStealingSpecialDocument_Inclusions_ItemStrategyFactory(uow, param
                    , CurrentUserInspector, CurrentUserInspectorate);
		}

        /// <summary>
        /// Adds a blank range check after the base validation, run only if either blank number is
        /// non-blank. Both numbers must then parse as int, and the start must not exceed the end.
        /// For example, "3" to "9" passes, "9" to "3" gives the ordering error, and "abc" or a
        /// missing end gives the filled-incorrectly error.
        /// </summary>
        public override ValidateResult IsValidate(USMTWrittenOrStealingSpecialDocument item, BaseParamValidate baseParamValidate)
        {
            return base.IsValidate(item, baseParamValidate)
                .Validate(result =>
                    {
                        if (!string.IsNullOrWhiteSpace(item.BlankNumberStart) ||
                            !string.IsNullOrWhiteSpace(item.BlankNumberEnd))
                        {
                            int start, end;
                            if (int.TryParse(item.BlankNumberStart, out start) &&
                                int.TryParse(item.BlankNumberEnd, out end))
                            {
                                if (start > end)
                                {
                                    result.AddError("Конечный номер должен быть больше начального", MessageType.Error);
                                    return;
                                }
                            }
                            else
                            {
                                result.AddError("Конечный и начальный номер заполнены неверно!", MessageType.Error);
                            }
                        }
                    }
                );
            
        }
        

        /// <summary>
        /// The information message is created only after the base save succeeds, and it is built
        /// from the saved item. A failure there surfaces as the helper's wrapped Exception.
        /// </summary>
        protected override ResultSave SaveContext(USMTWrittenOrStealingSpecialDocument item, ResultSave resultSave, QueryParamDeserialize queryParamDeserialize)
        {
            return base.SaveContext(item, resultSave, queryParamDeserialize)
                .AfterSuccessSaveContext(result =>
                {
                    _infoMsgBll.CreateWrittenOrStealingSpecialDocument(item);
                });
        }
    }
}
