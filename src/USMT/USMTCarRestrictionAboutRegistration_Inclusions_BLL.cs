/*
 * CRUD business logic for registration restriction inclusions. The constructor prepares an
 * information-message BLL marked IsChangeWithoutSave. It also swaps the default Add strategy for
 * the one that fills the region code and car name. Listing uses a separate web DAO, while the CRUD
 * operations use the main DAO. Validation adds a production-year range check to the base rules,
 * and after a successful save an information message is created for the saved item.
 */
using System;
using System.Collections.Generic;
using IS.DaldeNia.BLL.Common.USMT;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.BLL.Common;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy;
using IS.DaldeNia.Platform.BLL.CreateItemStrategy.CreateParamTypes.Interface;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Enum;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using static IS.DaldeNia.Platform.BLL.Infrastructure.Extensions;

namespace IS.DaldeNia.BLL.Common.USMT
{
    public class USMTCarRestrictionAboutRegistration_Inclusions_BLL : USMTCommonCRUDBLL<USMTCarRestrictionAboutRegistration, RegisterQueryParam>
    {
        private readonly USMTInformationMessageBLL _infoMsgBll;
        public USMTCarRestrictionAboutRegistration_Inclusions_BLL(List<UserRights> userRights, UnitOfWorkBase uow) : base(userRights, uow)
        {
            _infoMsgBll = new USMTInformationMessageBLL(userRights, uow);
            // Set once here, before SaveContext can use _infoMsgBll after a successful save.
            _infoMsgBll.IsChangeWithoutSave = true;
            //Переопределение для обновлении всех данных
            var strategyAdd = new USMTCarRestrictionAboutRegistration_Inclusions_AddItemStrategy(GetCRUDDAO(), uow);
            // Items handled through ExecuteType.Add then use the strategy built above instead of
            // the default one.
            GetItemStrategyFactory().ReplaceStrategy(ExecuteType.Add, strategyAdd);
        }

        public override IAbstractDAO<USMTCarRestrictionAboutRegistration> GetCRUDDAO()
        {
            return GetDAOFactory().GetDAO<
                USMTCarRestrictionAboutRegistrationDAO,
                IAbstractDAO<USMTCarRestrictionAboutRegistration>>();
        }

        /// <summary>
        /// Listing reads through this web DAO, while GetCRUDDAO serves the CRUD operations.
        /// </summary>
        protected override IAbstractGetAllDAO GetAllDAO()
        {
            return GetDAOFactory().GetDAO<USMTCarRestrictionAboutRegistration_Inclusions_WebDAO, IAbstractGetAllDAO>();
        }

        protected override IGetItemForCreateStrategyFactory<USMTCarRestrictionAboutRegistration> GetCreateItemStrategyFactory(ICreateParam param)
        {
            // The create-item factory receives the current user's inspector and inspectorate along
            // with uow and param.
            return new USMT.RegRestrictions.USMTCarRestrictionAboutRegistration_Inclusions_ItemStrategyFactory(this.uow, param, CurrentUserInspector, CurrentUserInspectorate);
        }

        public override ValidateResult IsValidate(USMTCarRestrictionAboutRegistration item, Platform.BLL.Param.BaseParamValidate baseParamValidate)
        {
            var result = base.IsValidate(item, baseParamValidate);
            return result.Validate(
                validateResult =>
                {
                    // Inclusive range from 1930 to the current year by DateTime.Now; e.g. in year
                    // Y, 1930 and Y pass while 1929 and Y+1 add an error.
                    if (item.VehicleProductionYear < 1930 || item.VehicleProductionYear > DateTime.Now.Year)
                    {
                        validateResult.AddError("Год выпуска машины не может быть меньше 1930-го года или больше текущего", MessageType.Error);
                    }
                }
            );
        }

        protected override ResultSave SaveContext(USMTCarRestrictionAboutRegistration item, ResultSave resultSave, Platform.BLL.Param.QueryParamDeserialize queryParamDeserialize)
        {
            var result = base.SaveContext(item, resultSave, queryParamDeserialize);
            // The message is created only after the base save succeeds, so a failed save creates
            // none.
            return result.AfterSuccessSaveContext(_ =>
                {
                    _infoMsgBll.CreateCarRestrictionAboutRegistration(item);
                });
        }
    }
}
