/*
 * Checks the two CarReportBLL reports on a fresh database. Rows for two inspectorates are inserted
 * with raw SQL around the edges of a period and committed. Each report is then read for one
 * inspectorate and for all of them, which shows which dates fall inside, what a null filter means
 * and the order of the rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.BLL.Common.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Empty rights list handed to every report object.
        /// </summary>
        private static readonly List<UserRights> Rights = new List<UserRights>();

        /// <summary>
        /// Add fills in the new Id, which the raw inserts then use as Inspectorate_Id.
        /// </summary>
        private static long AddInspectorate(UnitOfWork uow, string name)
        {
            var inspectorate = new Inspectorate { Name = name, RegionCode = "50" };
            new BaseDAO<Inspectorate>(uow).Add(inspectorate);
            return inspectorate.Id.Value;
        }

        [Fact]
        public void HalfSumReportHasTheHalfPaidFinesOfThePeriod()
        {
            using (var uow = TestDatabase.Create())
            {
                long ramenskoe = AddInspectorate(uow, "Раменская инспекция"), klin = AddInspectorate(uow, "Клинская инспекция");
                // The values bind to @p0 through @p5 in order.
                void Add(long inspectorate, string number, decimal fine, decimal paid, DateTime paidOn) =>
                    TestDatabase.Execute(uow, "INSERT INTO AdministrativeViolation (Inspectorate_Id, ProtocolNumber, Violator, FineSum, PaidSum, PaymentDate) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                        inspectorate, number, "Петров Пётр Петрович", fine, paid, paidOn);
                // Edge rows: the 31 March afternoon and 1 March payments fall inside. The fully
                // paid fine and the 28 February and 1 April payments stay out. The Klin row shows
                // only in the unfiltered report.
                Add(ramenskoe, "50 АА 000003", 5000m, 2500m, new DateTime(2019, 3, 31, 17, 45, 0));
                Add(ramenskoe, "50 АА 000001", 3000m, 1500m, new DateTime(2019, 3, 1));
                Add(klin, "50 КЛ 000001", 4000m, 2000m, new DateTime(2019, 3, 10));
                Add(ramenskoe, "50 АА 000004", 5000m, 5000m, new DateTime(2019, 3, 10));
                Add(ramenskoe, "50 АА 000005", 5000m, 2500m, new DateTime(2019, 2, 28, 23, 59, 0));
                Add(ramenskoe, "50 АА 000006", 5000m, 2500m, new DateTime(2019, 4, 1));
                uow.Commit();
                var bll = new CarReportBLL(Rights, uow);

                var rows = bll.GetHalfSumAdmViolationForReport(ramenskoe, new DateTime(2019, 3, 1), new DateTime(2019, 3, 31));
                var all = bll.GetHalfSumAdmViolationForReport(null, new DateTime(2019, 3, 1), new DateTime(2019, 3, 31));

                // Rows follow payment date, not insertion order: 000003 was added first but paid
                // last.
                Assert.Equal(new[] { "50 АА 000001", "50 АА 000003" }, rows.Select(x => x.ProtocolNumber));
                Assert.Equal(new[] { "50 АА 000001", "50 КЛ 000001", "50 АА 000003" }, all.Select(x => x.ProtocolNumber));
                var row = rows[1];
                Assert.Equal(("Петров Пётр Петрович", 5000m, 2500m, new DateTime(2019, 3, 31, 17, 45, 0)), (row.Violator, row.FineSum, row.PaidSum, row.PaymentDate));
            }
        }

        [Fact]
        public void PlanCheckupReportHasTheMachinesOfTheMonth()
        {
            using (var uow = TestDatabase.Create())
            {
                long ramenskoe = AddInspectorate(uow, "Раменская инспекция"), klin = AddInspectorate(uow, "Клинская инспекция");
                void Add(long inspectorate, string plate, DateTime planned) =>
                    TestDatabase.Execute(uow, "INSERT INTO Car (Inspectorate_Id, StatePlate, Mark, Owner, PlanCheckupDate) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        inspectorate, plate, "МТЗ-82", "ГБУ Мосавтодор", planned);
                // Plan dates on 1 and 31 March fall inside the month of 20 March and the
                // neighbouring days do not; the row dated today is there for the null-date call.
                Add(ramenskoe, "5001 МО 50", new DateTime(2019, 3, 31, 10, 0, 0));
                Add(ramenskoe, "5002 МО 50", new DateTime(2019, 3, 1));
                Add(klin, "7001 МО 50", new DateTime(2019, 3, 15));
                Add(ramenskoe, "5003 МО 50", new DateTime(2019, 2, 28, 23, 0, 0));
                Add(ramenskoe, "5004 МО 50", new DateTime(2019, 4, 1));
                Add(ramenskoe, "5005 МО 50", DateTime.Today);
                uow.Commit();
                var bll = new CarReportBLL(Rights, uow);

                // Only the month of the given date counts, and a null inspectorate means all of
                // them.
                var rows = bll.ReportPlanCheckupMoscow(ramenskoe, new DateTime(2019, 3, 20));
                var all = bll.ReportPlanCheckupMoscow(null, new DateTime(2019, 3, 20));
                // A null date takes the current month, so only the row planned for today remains.
                var today = bll.ReportPlanCheckupMoscow(ramenskoe, null);

                // Rows run in plan-date order.
                Assert.Equal(new[] { "5002 МО 50", "5001 МО 50" }, rows.Select(x => x.StatePlate));
                Assert.Equal(new[] { "5002 МО 50", "7001 МО 50", "5001 МО 50" }, all.Select(x => x.StatePlate));
                Assert.Equal(("МТЗ-82", "ГБУ Мосавтодор", new DateTime(2019, 3, 31, 10, 0, 0)), (rows[1].Mark, rows[1].Owner, rows[1].PlanCheckupDate));
                Assert.Equal("5005 МО 50", Assert.Single(today).StatePlate);
            }
        }
    }
}
