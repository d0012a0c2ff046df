using System;
using System.Collections.Generic;
using IS.DaldeNia.Core.Data.Domain.AdministrativeViolation.Views;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.AdministrativeViolation
{
    public interface IAdministrativeViolationViewDAO
    {
        List<PenaltyReportView> GetHalfSumAdmViolation(long? inspectorate_Id, DateTime beginDate, DateTime endDate);
    }

    public class AdministrativeViolationViewDAO : BaseDAO<PenaltyReportView>, IAdministrativeViolationViewDAO
    {
        public AdministrativeViolationViewDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        /// <summary>
        /// The violations of the inspectorate (of all when null) whose fine was paid at half its sum,
        /// paid from beginDate to endDate inclusive, by payment date.
        /// </summary>
        public List<PenaltyReportView> GetHalfSumAdmViolation(long? inspectorate_Id, DateTime beginDate, DateTime endDate)
        {
            return Find("(@p0 IS NULL OR \"Inspectorate_Id\" = @p0) AND \"PaidSum\" * 2 = \"FineSum\" AND \"PaymentDate\" >= @p1 AND \"PaymentDate\" < @p2",
                "\"PaymentDate\", \"Id\"", inspectorate_Id, beginDate.Date, endDate.Date.AddDays(1));
        }
    }
}
