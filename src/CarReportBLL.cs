/*
 * Business-layer access to two reports. The constructor builds an administrative-violation view
 * DAO and a car report DAO over the unit of work it is given. Each public method passes its
 * inspectorate filter and dates straight to one of these DAOs and returns the DAO's list
 * unchanged.
 */
using System;
using System.Collections.Generic;
using IS.DaldeNia.DAL.AdministrativeViolation;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.DAL.Registration;
using IS.DaldeNia.Platform.BLL;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views;
using IS.DaldeNia.Core.Data;



namespace IS.DaldeNia.BLL.Common
{
    public class CarReportBLL : BaseBLL<IS.DaldeNia.Platform.Core.Data.Inspectorate>
    {
        protected IAdministrativeViolationViewDAO administrativeViolationViewDAO;
        protected CarReportDAO carReportDAO;


        /// <summary>
        /// Both DAOs are created here over the uow passed in, so report queries use the same unit
        /// of work as the base class.
        /// </summary>
        public CarReportBLL(List<UserRights> userRights, UnitOfWorkBase uow)
            : base(userRights, uow)
        {
            administrativeViolationViewDAO = new AdministrativeViolationViewDAO(uow);
            carReportDAO = new CarReportDAO(uow);
        }

   

        /// <summary>
        /// The nullable inspectorate_Id and both dates are forwarded as they are; this layer adds
        /// no filtering or range check.
        /// </summary>
        public List<PenaltyReportView> GetHalfSumAdmViolationForReport(long? inspectorate_Id,
                                                                        DateTime beginDate,
                                                                        DateTime endDate)
        {
            return administrativeViolationViewDAO.GetHalfSumAdmViolation(inspectorate_Id, beginDate, endDate);
        }
        /// <summary>
        /// Отчёт о плановых проверках дорожного хозяйства МосОбл
        /// </summary>
        public List<CarReportView> ReportPlanCheckupMoscow(long? inspectorate_Id, DateTime? reportDate)
        {
            // Both nullable arguments, including a null reportDate, are forwarded unchanged with
            // no default applied here.
            return carReportDAO.ReportPlanCheckupMoscow(inspectorate_Id, reportDate);
        }
    }
}
