/*
 * Tests CommonLogBLLWrapper over the change log, each test on a fresh database with one inspector
 * added. Records are written through the BLLs so that their log entries exist, then GetLogs,
 * GetLogDetails or GetLogData is read for a type and an Id. The path dictionary, empty in NoPath,
 * names a linked record or a set of child rows, and a log entry Id narrows what is read. The casts
 * show which list type each call returns for the path it is given.
 */
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.BLL.Common.Logs;
using IS.DaldeNia.BLL.Common.USMT;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.BLL.Common.Tests
{
    public class AuditLogTests
    {
        private static readonly List<UserRights> Rights = new List<UserRights>();

        /// <summary>
        /// An empty path reads the log of the given type itself.
        /// </summary>
        private static readonly Dictionary<int, string> NoPath = new Dictionary<int, string>();

        [Fact]
        public void AddedChangedAndRemovedRecordHasItsEntriesAndTheChangedField()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var carName = new USMTDictionaryCarName { Name = "Экскаватор ЭО-2621" };
                new USMTDictionaryCarNameDAO(uow).Add(carName);
                uow.Commit();
                var bll = new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, uow);
                // The car name is saved and committed first, so that its Id exists for the
                // restriction to point at.
                var item = bll.GetItemForCreate(null);
                item.VehicleProductionYear = 2010;
                item.USMTDictionaryCarName_Id = carName.Id;
                long id = bll.Save(item, null).Id.Value;
                var stored = bll.Get(id);
                stored.VehicleProductionYear = 2012;
                bll.Save(stored, null);
                bll.Remove(id);

                var type = typeof(USMTCarRestrictionAboutRegistration);
                var logs = (List<LogObject<USMTCarRestrictionAboutRegistration>>)new CommonLogBLLWrapper(id, null, NoPath, type, uow).GetLogs();
                // There are three entries, in the order of the changes. The removal entry keeps
                // the last state, so its year is 2012, the same as the change entry.
                Assert.Equal(new[] { "Добавление", "Изменение", "Удаление" }, logs.Select(x => x.Action));
                Assert.Equal(new[] { 2010, 2012, 2012 }, logs.Select(x => x.State.VehicleProductionYear));

                // Details of the change entry set it against the state before: exactly one field
                // differs, and both values come back as strings.
                var details = new CommonLogBLLWrapper(id, logs[1].Id, NoPath, type, uow).GetLogDetails();
                var changed = Assert.Single(details, x => x.ValueBefore != x.ValueAfter);
                Assert.Equal("VehicleProductionYear", changed.Name);
                Assert.Equal(new[] { "2010", "2012" }, new[] { changed.ValueBefore, changed.ValueAfter });
            }
        }

        [Fact]
        public void LogOfTheLinkedRecordIsFoundThroughTheParentsLogEntry()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var dao = new USMTDictionaryCarNameDAO(uow);
                // The first row gives the car name an Id other than the restriction's.
                var other = new USMTDictionaryCarName { Name = "Погрузчик" };
                var carName = new USMTDictionaryCarName { Name = "Бульдозер" };
                dao.Add(other);
                dao.Add(carName);
                carName.Name = "Бульдозер Б10М";
                dao.Update(carName);
                uow.Commit();
                var bll = new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, uow);
                var item = bll.GetItemForCreate(null);
                item.VehicleProductionYear = 2001;
                item.USMTDictionaryCarName_Id = carName.Id;
                long id = bll.Save(item, null).Id.Value;
                var restrictionLog = (List<LogObject<USMTCarRestrictionAboutRegistration>>)new CommonLogBLLWrapper(
                    id, null, NoPath, typeof(USMTCarRestrictionAboutRegistration), uow).GetLogs();

                // Path step 0 names the linked car name. With the restriction's single entry Id,
                // the wrapper returns the car name's own log as LogObject<USMTDictionaryCarName>.
                var logs = (List<LogObject<USMTDictionaryCarName>>)new CommonLogBLLWrapper(id, restrictionLog.Single().Id,
                    new Dictionary<int, string> { { 0, "USMTDictionaryCarName" } }, typeof(USMTCarRestrictionAboutRegistration), uow).GetLogs();

                // The car name was added and then changed before the restriction was saved, and
                // both of those entries are still returned.
                Assert.Equal(new[] { "Добавление", "Изменение" }, logs.Select(x => x.Action));
                Assert.Equal(new[] { "Бульдозер", "Бульдозер Б10М" }, logs.Select(x => x.State.Name));
            }
        }

        [Fact]
        public void LogDataListsTheChildRowsOfTheParent()
        {
            using (var uow = TestDatabase.Create())
            {
                var inspector = TestDatabase.AddInspector(uow);
                var bll = new OptionBLL(Rights, uow);
                var first = new Option { OptionType_Id = 100, Inspectorate_Id = inspector.Inspectorate_Id, ValueData = "1" };
                bll.Save(first, null);
                bll.Save(new Option { OptionType_Id = 101, ValueData = "2" }, null);
                bll.Save(new Option { OptionType_Id = 102, Inspectorate_Id = inspector.Inspectorate_Id, ValueData = "3" }, null);
                first.ValueData = "4";
                bll.Save(first, null);

                // Children of the inspectorate are found by Inspectorate_Id. The option with none
                // (value 2) is left out, and every entry of the other two comes in order, so the
                // first option appears twice, as 1 and then as 4.
                var rows = (List<LogObject<Option>>)new CommonLogBLLWrapper(inspector.Inspectorate_Id.Value, null,
                    new Dictionary<int, string> { { 0, "Options" } }, typeof(Inspectorate), uow).GetLogData();

                Assert.Equal(new[] { "1", "3", "4" }, rows.Select(x => x.State.ValueData));
            }
        }

        [Fact]
        public void TypeWithoutALogTableHasEmptyLists()
        {
            using (var uow = TestDatabase.Create())
            {
                var inspector = TestDatabase.AddInspector(uow);
                // Inspector has no log table, so both lists are expected to come back empty rather
                // than throw.
                var wrapper = new CommonLogBLLWrapper(inspector.Id.Value, null, NoPath, typeof(Inspector), uow);

                Assert.Empty((List<LogObject<Inspector>>)wrapper.GetLogs());
                Assert.Empty((List<LogObject<Inspector>>)wrapper.GetLogData());
            }
        }
    }
}
