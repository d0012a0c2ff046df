/*
 * Business logic for date-exclusion records (USMTExcludeDateFromTheRegistry) reached from the
 * written-or-stolen special document screens. Lists come from the
 * WrittenOrStealingSpecialDocument_Exceptions web DAO, while create, update and delete use the
 * common exclusion DAO. New items are prefilled by the matching exceptions item strategy factory,
 * and saves are checked for a consistent blank number range. Each successful save is followed by
 * creating an information message for the saved record, through a helper BLL that shares this unit
 * of work.
 */
using System.Collections.Generic;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.BLL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.BLL.Infrastructure;
using IS.DaldeNia.Platform.BLL.Param;
using IS.DaldeNia.BLL.Common.USMT.RegRestrictions;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs
{
    public class USMTWrittenOrStealingSpecialDocument_Exceptions_BLL
        : USMTCommonCRUDBLL<USMTExcludeDateFromTheRegistry, RegisterQueryParam>
    {
        private readonly USMTInformationMessageBLL _infoMsgBll;
		
		/// *********** Конструкторы ************* ///
        public USMTWrittenOrStealingSpecialDocument_Exceptions_BLL(List<UserRights> userRights, UnitOfWorkBase uow)
            : base(userRights, uow)
        {
            // The helper message BLL is built on the same rights and unit of work as this BLL. Its
            // IsChangeWithoutSave flag is set here, before SaveContext first uses it.
            _infoMsgBll = new USMTInformationMessageBLL(userRights, uow);
            _infoMsgBll.IsChangeWithoutSave = true;
        }
        
	    /// <summary>
	    /// Метод для получения класса доступа к таблице в БД
	    /// Используется для операций добавления, удаления и т.д.
	    /// </summary>
	    /// <returns>Класс для операций обращения к БД</returns>
	    public override IAbstractDAO<USMTExcludeDateFromTheRegistry> GetCRUDDAO()
		{   // INIT THE DAO
			return GetDAOFactory().GetDAO<USMTExcludeDateFromTheRegistryDAO, 
				IAbstractDAO<USMTExcludeDateFromTheRegistry>>();
		}
	
	    /// <summary>
	    /// Метод для получения класса доступа к таблице в БД
	    /// Используется для операций получения всех записей
	    /// </summary>
	    /// <returns>Класс для операций обращения к БД</returns>
	    protected override IAbstractGetAllDAO GetAllDAO()
		{   // INIT THE DAO
			return GetDAOFactory().GetDAO<USMTWrittenOrStealingSpecialDocument_Exceptions_WebDAO, IAbstractGetAllDAO>();
		}
		
		protected override IGetItemForCreateStrategyFactory<USMTExcludeDateFromTheRegistry> GetCreateItemStrategyFactory(ICreateParam param)
		{
		    return new USMTWrittenOrStealingSpecialDocument_Exceptions_ItemStrategyFactory(uow, param
                    , CurrentUserInspector, CurrentUserInspectorate);
		}

        /// <summary>
        /// Adds a blank range check on top of the base validation. The check runs only when at
        /// least one of BlankNumberStart and BlankNumberEnd is non-blank, and then both must parse
        /// as int. For example, "10" and "5" give the ordering error, "5" and "5" pass, and "5"
        /// with an empty end fails to parse and gives the filled-incorrectly error.
        /// </summary>
        public override ValidateResult IsValidate(USMTExcludeDateFromTheRegistry item, BaseParamValidate baseParamValidate)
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
        /// Runs the base save first. Only when it succeeds is CreateExcludeDateFromTheRegistry
        /// called for the same item; any failure there is rethrown by the helper as an Exception
        /// carrying the shared request-creation text.
        /// </summary>
        protected override ResultSave SaveContext(USMTExcludeDateFromTheRegistry item, ResultSave resultSave, QueryParamDeserialize queryParamDeserialize)
        {
            return base.SaveContext(item, resultSave, queryParamDeserialize)
                .AfterSuccessSaveContext(result =>
                {
                    _infoMsgBll.CreateExcludeDateFromTheRegistry(item);
                });
        }
    }
}
