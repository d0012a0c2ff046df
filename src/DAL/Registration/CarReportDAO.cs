using System;
using System.Collections.Generic;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;

namespace IS.DaldeNia.DAL.Registration
{
    public class CarReportDAO : BaseDAO<CarReportView>
    {
        public CarReportDAO(UnitOfWorkBase uow) : base(uow)
        {
        }

        /// <summary>
        /// The machines of the inspectorate (of all when null) whose planned checkup falls in the
        /// month of the report date (today when null), by that date.
        /// </summary>
        public List<CarReportView> ReportPlanCheckupMoscow(long? inspectorate_Id, DateTime? reportDate)
        {
            var date = reportDate ?? DateTime.Today;
            var month = new DateTime(date.Year, date.Month, 1);
            return Find("(@p0 IS NULL OR \"Inspectorate_Id\" = @p0) AND \"PlanCheckupDate\" >= @p1 AND \"PlanCheckupDate\" < @p2",
                "\"PlanCheckupDate\", \"Id\"", inspectorate_Id, month, month.AddMonths(1));
        }
    }
}
