/*
 * Tests the shared BLL and DAO groundwork on a fresh database: paged lists with a total count,
 * dictionary lists, and saving, changing and removing through a BLL. They also cover validation
 * that blocks a save, writes that are never committed, and the refusal of an unknown sort column.
 * Some tests open a second UnitOfWork from the configured connection string. Because a second
 * SQLite connection sees only committed data, its reads show what was really written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.BLL.Common.USMT;
using IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.BLL.Infrastructure.Enum;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.BLL.Common.Tests
{
    public class FoundationTests
    {
        private static readonly List<UserRights> Rights = new List<UserRights>();

        [Fact]
        public void IntegrationLogListIsNewestFirstAndPaged()
        {
            using (var uow = TestDatabase.Create())
            {
                // Five rows are dated days 1 to 5. Newest first, Start = 1 skips day 5 and Limit =
                // 2 takes days 4 and 3, while count stays at the total of 5.
                for (int day = 1; day <= 5; day++)
                    TestDatabase.Execute(uow, "INSERT INTO IntegrationLog (LogDate, Message) VALUES (@p0, @p1)", new DateTime(2026, 3, day), "day " + day);
                uow.Commit();

                int count;
                var page = new IntegrationLogBLL(Rights, uow).GetAll(new RegisterQueryParam { Start = 1, Limit = 2 }, out count)
                    .Cast<IntegrationLog>().ToList();

                Assert.Equal(5, count);
                Assert.Equal(new[] { "day 4", "day 3" }, page.Select(x => x.Message));
            }
        }

        [Fact]
        public void DictionaryListsShowTheirOwnRows()
        {
            using (var uow = TestDatabase.Create())
            {
                // Each list is expected to hold only its own table's rows, two car names and one
                // document type, with counts to match.
                new USMTDictionaryCarNameDAO(uow).Add(new USMTDictionaryCarName { Name = "Трактор" });
                new USMTDictionaryCarNameDAO(uow).Add(new USMTDictionaryCarName { Name = "Экскаватор" });
                new USMTDictionarySpecialDocumentTypeDAO(uow).Add(new USMTDictionarySpecialDocumentType { Name = "Паспорт машины" });
                uow.Commit();

                int carCount, typeCount;
                var cars = new USMTDictionaryCarNameBLL(Rights, uow).GetAll(new BaseQueryParam(), out carCount).Cast<USMTDictionaryCarName>();
                var types = new USMTDictionarySpecialDocumentTypeBLL(Rights, uow).GetAll(new BaseQueryParam(), out typeCount).Cast<USMTDictionarySpecialDocumentType>();

                Assert.Equal(new[] { "Трактор", "Экскаватор" }, cars.Select(x => x.Name));
                Assert.Equal(2, carCount);
                Assert.Equal("Паспорт машины", Assert.Single(types).Name);
                Assert.Equal(1, typeCount);
            }
        }

        [Fact]
        public void OptionIsSavedReadChangedAndRemoved()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var bll = new OptionBLL(Rights, uow);
                var option = new Option { OptionType_Id = 100, Inspectorate_Id = 1, ValueData = "5" };

                // Without IsChangeWithoutSave, Save is expected to commit by itself, since a
                // separate UnitOfWork reads the new value 6.
                var saved = bll.Save(option, null);
                Assert.True(saved.IsSuccess);
                option.ValueData = "6";
                bll.Save(option, null);

                using (var other = new UnitOfWork(true))
                    Assert.Equal("6", new OptionBLL(Rights, other).Get(saved.Id.Value).ValueData);
                // Remove returns true once; after that Get gives null and a second Remove gives
                // false.
                Assert.True(bll.Remove(saved.Id.Value));
                Assert.Null(bll.Get(saved.Id.Value));
                Assert.False(bll.Remove(saved.Id.Value));
            }
        }

        [Fact]
        public void InvalidSaveWritesNothingAndReturnsTheMessages()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var bll = new USMTWrittenOrStealingSpecialDocument_Inclusions_BLL(Rights, uow);
                var item = bll.GetItemForCreate(null);
                item.BlankNumberStart = "20";
                item.BlankNumberEnd = "10";

                // An end number below the start fails validation. The result carries the one
                // message, the item gets no Id, and neither the record nor an information message
                // is written; COUNT(*) comes back as long, hence 0L.
                var result = bll.Save(item, null);

                Assert.False(result.IsSuccess);
                Assert.False(result.ValidateResult.IsValidate);
                Assert.Equal(new[] { "Конечный номер должен быть больше начального" }, result.ValidateResult.Messages);
                Assert.Null(item.Id);
                Assert.Equal(0L, uow.CreateCommand("SELECT COUNT(*) FROM USMTWrittenOrStealingSpecialDocument").ExecuteScalar());
                Assert.Equal(0L, uow.CreateCommand("SELECT COUNT(*) FROM USMTInformationMessage").ExecuteScalar());
            }
        }

        [Fact]
        public void ChangesLeftUncommittedAreNotWritten()
        {
            using (var uow = TestDatabase.Create())
            {
                // IsChangeWithoutSave leaves the write in the open transaction. Disposing the unit
                // of work without Commit disposes that transaction, which rolls it back, so a new
                // connection finds no option of type 100.
                var bll = new OptionBLL(Rights, uow) { IsChangeWithoutSave = true };
                bll.Save(new Option { OptionType_Id = 100, ValueData = "1" }, null);
            }
            using (var uow = new UnitOfWork(true))
            {
                Assert.Null(new PlatformOptionDAO(uow).GetByOptionTypeId(100));
            }
        }

        [Fact]
        public void ListSortedByAnUnknownColumnIsRefused()
        {
            using (var uow = TestDatabase.Create())
            {
                int count;
                // A sort value that is not a plain column name is expected to throw
                // ArgumentException.
                Assert.Throws<ArgumentException>(() =>
                    new IntegrationLogDAO(uow).GetAll(new BaseQueryParam(), new SortingValue("LogDate; DROP TABLE Option", OrderType.ASC), out count));
            }
        }
    }
}
