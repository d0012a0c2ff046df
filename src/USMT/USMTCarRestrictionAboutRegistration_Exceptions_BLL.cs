using System;
using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.BLL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.BLL.Infrastructure;
using IS.DaldeNia.Platform.BLL.Param;
using IS.DaldeNia.BLL.Common.USMT.RegRestrictions;
using IS.DaldeNia.DAL.Common;

namespace IS.DaldeNia.BLL.Common.USMT
{
    /// <summary>
    /// Business layer for registration-exclusion records; every successful save also queues an
    /// information message through a shared message layer.
    /// </summary>
    public class USMTCarRestrictionAboutRegistration_Exceptions_BLL
        : USMTCommonCRUDBLL<USMTExcludeDateFromTheRegistry, RegisterQueryParam>
    {
        private readonly USMTInformationMessageBLL _infoMsgBll;
        
        /// *********** Конструкторы ************* ///
        public USMTCarRestrictionAboutRegistration_Exceptions_BLL(List<UserRights> userRights, UnitOfWorkBase uow)
            : base(userRights, uow)
        {
            // The message layer is built on the same unit of work, so the queued message and the
            // saved record live in one unit of work.
            _infoMsgBll = new USMTInformationMessageBLL(userRights, uow);
            // IsChangeWithoutSave is set so the message layer adds its message to the unit of work
            // without committing on its own; the outer save decides when it is written.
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
			return GetDAOFactory().GetDAO<USMTCarRestrictionAboutRegistration_Exceptions_WebDAO, IAbstractGetAllDAO>();
		}
		
		protected override IGetItemForCreateStrategyFactory<USMTExcludeDateFromTheRegistry> GetCreateItemStrategyFactory(ICreateParam param)
		{
		    return new USMTCarRestrictionAboutRegistration_Exceptions_ItemStrategyFactory(uow, param
                    , CurrentUserInspector, CurrentUserInspectorate);
		}

        /// <summary>
        /// The message is queued only after the base save reports success; a failed save queues
        /// nothing.
        /// </summary>
        protected override ResultSave SaveContext(USMTExcludeDateFromTheRegistry item, ResultSave resultSave, QueryParamDeserialize queryParamDeserialize)
        {
            return base.SaveContext(item, resultSave, queryParamDeserialize)
                .AfterSuccessSaveContext(result =>
                {
                    // A failure here surfaces as an exception with the inner cause attached, not
                    // as a validation error.
                    _infoMsgBll.CreateExcludeDateFromTheRegistry(item);
                });
        }
    }

    /// <summary>
    /// Builds outgoing information messages for the federal registry service; each public Create
    /// method asks the message DAO for one kind of message.
    /// </summary>
    public class USMTInformationMessageBLL : AbstractCRUDBLL<USMTInformationMessage, BaseQueryParam>
    {
        /// *********** Конструкторы ************* ///
        public USMTInformationMessageBLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
        }

        public USMTInformationMessage CreateQueryStartAndEndDate(DateTime? startDate, DateTime endDate, long eventType)
        {
            try
            {
                // The Create methods are inherited from the platform's message DAO.
                return GetDAOFactory().GetDAO<USMTInformationMessageDAO>().CreateQueryStartAndEndDate(startDate, endDate, eventType);
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as a plain Exception with
                // one shared text and the original kept as the inner exception.
                throw new Exception("Возникли проблемы при создании запроса ФГИС УСМТ", ex);
            }
        }

        /// <summary>
        /// The claim number is passed through as is; no range check is done here.
        /// </summary>
        public USMTInformationMessage CreateQueryStatusClaim(int claimNumber)
        {
            try
            {
                return GetDAOFactory().GetDAO<USMTInformationMessageDAO>().CreateQueryStatusClaim(claimNumber);
            }
            catch (Exception ex)
            {
                throw new Exception("Возникли проблемы при создании запроса ФГИС УСМТ", ex);
            }
        }
        
        /// <summary>
        /// Этот метод для создания запроса на исключение даты из реестра
        /// </summary>
        /// <param name="item">Запись для отправки</param>
        public USMTInformationMessage CreateExcludeDateFromTheRegistry(USMTExcludeDateFromTheRegistry item)
        {
            try
            {
                // The item is passed straight to the DAO; a null item is not checked here.
                return GetDAOFactory().GetDAO<USMTInformationMessageDAO>().CreateExcludeDateFromTheRegistry(item);
            }
            catch (Exception ex)
            {
                throw new Exception("Возникли проблемы при создании запроса ФГИС УСМТ", ex);
            }
        }

        /// <summary>
        /// Этот метод для создания запроса недоступности сервиса для документов
        /// </summary>
        /// <param name="item">Запись для отправки</param>
        public USMTInformationMessage CreateUnavailableDocument(USMTUnavailableDocuments item)
        {
            try
            {
                return GetDAOFactory().GetDAO<USMTInformationMessageDAO>().CreateUnavailableDocument(item);
            }
            catch (Exception ex)
            {
                throw new Exception("Возникли проблемы при создании запроса ФГИС УСМТ", ex);
            }
        }

        /// <summary>
        /// Этот метод для создания запроса о бланках заявлений и похищенных документах
        /// </summary>
        /// <param name="item">Запись для отправки</param>
        public USMTInformationMessage CreateWrittenOrStealingSpecialDocument(USMTWrittenOrStealingSpecialDocument item)
        {
            try
            {
                return GetDAOFactory().GetDAO<USMTInformationMessageDAO>().CreateWrittenOrStealingSpecialDocument(item);
            }
            catch (Exception ex)
            {
                throw new Exception("Возникли проблемы при создании запроса ФГИС УСМТ", ex);
            }
        }

        /// <summary>
        /// Этот метод для создания запроса на ограничения в отношении регистрации ТС
        /// </summary>
        /// <param name="item">Запись для отправки</param>
        public USMTInformationMessage CreateCarRestrictionAboutRegistration(USMTCarRestrictionAboutRegistration item)
        {
            try
            {
                return GetDAOFactory().GetDAO<USMTInformationMessageDAO>().CreateCarRestrictionAboutRegistration(item);
            }
            catch (Exception ex)
            {
                throw new Exception("Возникли проблемы при создании запроса ФГИС УСМТ", ex);
            }
        }
        
        
        /// <summary>
	    /// Метод для получения класса доступа к таблице в БД
	    /// Используется для операций добавления, удаления и т.д.
	    /// </summary>
	    /// <returns>Класс для операций обращения к БД</returns>
	    public override IAbstractDAO<USMTInformationMessage> GetCRUDDAO()
		{   // INIT THE DAO
			return GetDAOFactory().GetDAO<USMTInformationMessageDAO, 
				IAbstractDAO<USMTInformationMessage>>();
		}
	
	    /// <summary>
	    /// Метод для получения класса доступа к таблице в БД
	    /// Используется для операций получения всех записей
	    /// </summary>
	    /// <returns>Класс для операций обращения к БД</returns>
	    protected override IAbstractGetAllDAO GetAllDAO()
		{   // INIT THE DAO
			return GetDAOFactory().GetDAO<USMTInformationMessageDAO, IAbstractGetAllDAO>();
		}
    }
}
