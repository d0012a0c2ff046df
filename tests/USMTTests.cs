/*
 * Tests the USMT registers: three inclusions registers, three exclusions registers that share one
 * record type, and the information messages. GetItemForCreate prefills a record from the signed-in
 * inspector, and the test completes and saves it. Each successful save also queues a message whose
 * Kind names the register and whose JSON Content carries the record. Lists and messages are read
 * on a second UnitOfWork, so a test sees only what Save committed, and a rejected save must leave
 * neither a row nor a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.BLL.Common.USMT;
using IS.DaldeNia.BLL.Common.USMT.UnavailableDocuments;
using IS.DaldeNia.BLL.Common.USMT.WrittenSpecDocs;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IS.DaldeNia.BLL.Common.Tests
{
    public class USMTTests
    {
        /// <summary>
        /// Empty rights list given to every BLL.
        /// </summary>
        private static readonly List<UserRights> Rights = new List<UserRights>();

        /// <summary>
        /// Prefills a new record, checks the prefill from the signed-in inspector, completes and saves it.
        /// </summary>
        private static T SaveNew<T>(USMTCommonCRUDBLL<T, RegisterQueryParam> bll, Action<T> fill) where T : USMTRecord, new()
        {
            // The prefill takes the inspectorate name and the inspector's full name; region "7"
            // from TestDatabase.AddInspector comes out padded as "07".
            var item = bll.GetItemForCreate(null);
            Assert.Equal("Инспекция Гостехнадзора", item.ClaimAgency);
            Assert.Equal("Иванов Иван Иванович", item.ClaimAgencyOperator);
            Assert.Equal("07", item.ClaimAgencyRegionCode);
            // The create date must fall within the last minute.
            Assert.InRange(item.CreateDate.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            fill(item);
            Assert.True(bll.Save(item, null).IsSuccess);
            return item;
        }

        /// <summary>
        /// A register's list, read on a second connection: committed rows only.
        /// </summary>
        private static List<T> Committed<T>(Func<UnitOfWorkBase, USMTCommonCRUDBLL<T, RegisterQueryParam>> bll) where T : USMTRecord, new()
        {
            using (var other = new UnitOfWork(true))
            {
                int count;
                var list = bll(other).GetAll(new RegisterQueryParam(), out count).Cast<T>().ToList();
                // With a default query, the out count equals the number of rows returned.
                Assert.Equal(list.Count, count);
                return list;
            }
        }

        private static List<USMTInformationMessage> CommittedMessages()
        {
            using (var other = new UnitOfWork(true))
            {
                int count;
                return new USMTInformationMessageBLL(Rights, other).GetAll(new BaseQueryParam(), out count).Cast<USMTInformationMessage>().ToList();
            }
        }

        /// <summary>
        /// Counts every committed message, then matches the last one's Kind, and the Id stored in
        /// its Content, against the record.
        /// </summary>
        private static void AssertLastMessage(int count, string kind, DomainObject item)
        {
            var messages = CommittedMessages();
            Assert.Equal(count, messages.Count);
            Assert.Equal(kind, messages.Last().Kind);
            // Content is JSON, and its Id is read as a long to compare with the record's Id.
            Assert.Equal(item.Id, (long)JObject.Parse(messages.Last().Content)["Id"]);
        }

        [Fact]
        public void RegistrationRestrictionIsSavedWithTheCarNameAndItsMessage()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                // The saved row reports this dictionary name as VehicleTypeDictionary.
                var carName = new USMTDictionaryCarName { Name = "Трактор Беларус-82.1" };
                new USMTDictionaryCarNameDAO(uow).Add(carName);
                uow.Commit();

                var item = SaveNew(new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, uow), x =>
                {
                    // "5" is stored as "05", because region codes are padded to two digits.
                    x.StatePlateRegionCode = "5";
                    x.VehicleProductionYear = 2015;
                    x.USMTDictionaryCarName_Id = carName.Id;
                });

                // Assert.Single also proves the register holds no other row.
                var saved = Assert.Single(Committed(u => new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, u)));
                Assert.Equal(item.Id, saved.Id);
                Assert.Equal("05", saved.StatePlateRegionCode);
                Assert.Equal("Трактор Беларус-82.1", saved.VehicleTypeDictionary);
                AssertLastMessage(1, "CarRestrictionAboutRegistration", item);
            }
        }

        [Fact]
        public void UnavailableDocumentAndWrittenOffFormsAreSavedWithTheDocumentTypeAndTheirMessages()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var type = new USMTDictionarySpecialDocumentType { Name = "Паспорт самоходной машины" };
                new USMTDictionarySpecialDocumentTypeDAO(uow).Add(type);
                uow.Commit();

                var document = SaveNew(new USMTUnavailableDocuments_Inclusions_BLL(Rights, uow), x =>
                {
                    x.DocumentRegionCode = "9";
                    x.USMTDictionarySpecialDocumentType_Id = type.Id;
                });
                // Checked between the saves: the first save has already queued exactly one
                // message.
                AssertLastMessage(1, "UnavailableDocument", document);
                var forms = SaveNew(new USMTWrittenOrStealingSpecialDocument_Inclusions_BLL(Rights, uow), x =>
                {
                    x.BlankRegionCode = "3";
                    x.USMTDictionarySpecialDocumentType_Id = type.Id;
                });

                var savedDocument = Assert.Single(Committed(u => new USMTUnavailableDocuments_Inclusions_BLL(Rights, u)));
                // Both records show the document type's name, and regions "9" and "3" come back as
                // "09" and "03".
                Assert.Equal(new object[] { document.Id, "09", "Паспорт самоходной машины" },
                    new object[] { savedDocument.Id, savedDocument.DocumentRegionCode, savedDocument.DocumentSpecialProductType });
                var savedForms = Assert.Single(Committed(u => new USMTWrittenOrStealingSpecialDocument_Inclusions_BLL(Rights, u)));
                Assert.Equal(new object[] { forms.Id, "03", "Паспорт самоходной машины" },
                    new object[] { savedForms.Id, savedForms.BlankRegionCode, savedForms.BlankSpecialProductType });
                AssertLastMessage(2, "WrittenOrStealingSpecialDocument", forms);
            }
        }

        /// <summary>
        /// Three registers over USMTExcludeDateFromTheRegistry; the index order matches the Type
        /// each one stamps, 1 to 3.
        /// </summary>
        private static readonly Func<UnitOfWorkBase, USMTCommonCRUDBLL<USMTExcludeDateFromTheRegistry, RegisterQueryParam>>[] Exclusions =
        {
            u => new USMTCarRestrictionAboutRegistration_Exceptions_BLL(Rights, u),
            u => new USMTWrittenOrStealingSpecialDocument_Exceptions_BLL(Rights, u),
            u => new USMTUnavailableDocuments_Exceptions_BLL(Rights, u)
        };

        [Fact]
        public void EachExclusionsRegisterSavesAndListsOnlyItsOwnType()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                // One record per register, then a second record in the first register.
                var items = Exclusions.Select(bll => SaveNew(bll(uow), x => { })).ToList();
                var second = SaveNew(Exclusions[0](uow), x => { });

                // Each register stamps its own Type; the fill action sets nothing.
                Assert.Equal(new[] { 1, 2, 3 }, items.Select(x => x.Type));
                // Each list holds only its own Type, in save order.
                Assert.Equal(new[] { items[0].Id, second.Id }, Committed(Exclusions[0]).Select(x => x.Id));
                Assert.Equal(new[] { items[1].Id }, Committed(Exclusions[1]).Select(x => x.Id));
                Assert.Equal(new[] { items[2].Id }, Committed(Exclusions[2]).Select(x => x.Id));
                var messages = CommittedMessages();
                Assert.All(messages, m => Assert.Equal("ExcludeDateFromTheRegistry", m.Kind));
                // Message Types follow the save order: the three registers, then the second record
                // of the first one.
                Assert.Equal(new[] { 1, 2, 3, 1 }, messages.Select(m => (int)JObject.Parse(m.Content)["Type"]));

                int count;
                // Start 1 and Limit 1 skip one row and take one, so the page holds the second
                // record, while count stays at the total of 2.
                var page = Exclusions[0](uow).GetAll(new RegisterQueryParam { Start = 1, Limit = 1 }, out count)
                    .Cast<USMTExcludeDateFromTheRegistry>();
                Assert.Equal(2, count);
                // This read uses the test's own UnitOfWork, not a second one.
                Assert.Equal(second.Id, Assert.Single(page).Id);
            }
        }

        [Fact]
        public void NewRecordNeedsTheInspectorAndTheInspectorate()
        {
            // The prefill of all six registers.
            var prefills = new Func<UnitOfWorkBase, object>[]
            {
                u => new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, u).GetItemForCreate(null),
                u => new USMTUnavailableDocuments_Inclusions_BLL(Rights, u).GetItemForCreate(null),
                u => new USMTWrittenOrStealingSpecialDocument_Inclusions_BLL(Rights, u).GetItemForCreate(null),
                u => Exclusions[0](u).GetItemForCreate(null),
                u => Exclusions[1](u).GetItemForCreate(null),
                u => Exclusions[2](u).GetItemForCreate(null)
            };
            using (var uow = TestDatabase.Create())
            {
                // Nobody is signed in after TestDatabase.Create, so each prefill throws for the
                // parameter curInspector.
                foreach (var prefill in prefills)
                    Assert.Equal("curInspector", Assert.Throws<ArgumentNullException>(() => prefill(uow)).ParamName);

                var inspector = TestDatabase.AddInspector(uow);
                // The inspector is signed in but has no inspectorate, so each prefill now throws
                // for curInspectorate.
                TestDatabase.Execute(uow, "UPDATE Inspector SET Inspectorate_Id = NULL WHERE Id = @p0", inspector.Id);
                uow.Commit();
                foreach (var prefill in prefills)
                    Assert.Equal("curInspectorate", Assert.Throws<ArgumentNullException>(() => prefill(uow)).ParamName);
            }
        }

        [Fact]
        public void ProductionYearMustBeFrom1930ToThisYear()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var bll = new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, uow);
                int thisYear = DateTime.Now.Year;

                // The years just outside the range, 1929 and next year, each fail with the single
                // range message.
                foreach (int year in new[] { 1929, thisYear + 1 })
                {
                    // Each attempt starts from a fresh prefill.
                    var item = bll.GetItemForCreate(null);
                    item.VehicleProductionYear = year;
                    var result = bll.Save(item, null);
                    Assert.False(result.IsSuccess);
                    Assert.Equal(new[] { "Год выпуска машины не может быть меньше 1930-го года или больше текущего" }, result.ValidateResult.Messages);
                }
                // Rejected saves add no row and no message.
                Assert.Empty(Committed(u => new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, u)));
                Assert.Empty(CommittedMessages());

                // Both ends of the range pass: 1930 and the current year.
                SaveNew(bll, x => x.VehicleProductionYear = 1930);
                SaveNew(bll, x => x.VehicleProductionYear = thisYear);
            }
        }

        [Fact]
        public void WrittenOffFormNumbersAreBothBlankOrAnOrderedRange()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var inclusions = new USMTWrittenOrStealingSpecialDocument_Inclusions_BLL(Rights, uow);
                var exclusions = Exclusions[1](uow);
                // Two blank numbers pass, and so do two equal numbers; a start alone, or a start
                // above the end, fails with its own message.
                var cases = new[]
                {
                    new { Start = (string)null, End = (string)null, Error = (string)null },
                    new { Start = "15", End = "15", Error = (string)null },
                    new { Start = "15", End = (string)null, Error = "Конечный и начальный номер заполнены неверно!" },
                    new { Start = "16", End = "15", Error = "Конечный номер должен быть больше начального" }
                };

                foreach (var c in cases)
                {
                    var inclusion = inclusions.GetItemForCreate(null);
                    var exclusion = exclusions.GetItemForCreate(null);
                    // The same values go to an inclusions record and an exclusions record, so both
                    // registers are held to the same rules.
                    inclusion.BlankNumberStart = exclusion.BlankNumberStart = c.Start;
                    inclusion.BlankNumberEnd = exclusion.BlankNumberEnd = c.End;
                    foreach (var result in new[] { inclusions.Save(inclusion, null), exclusions.Save(exclusion, null) })
                    {
                        Assert.Equal(c.Error == null, result.IsSuccess);
                        Assert.Equal(c.Error == null ? new string[0] : new[] { c.Error }, result.ValidateResult.Messages);
                    }
                }
                // Two passing cases saved in two registers give four messages; the failed saves
                // queue none.
                Assert.Equal(4, CommittedMessages().Count);
            }
        }

        [Fact]
        public void QueryMessagesHoldTheirValues()
        {
            using (var uow = TestDatabase.Create())
            {
                var bll = new USMTInformationMessageBLL(Rights, uow);
                // No inspector is signed in here; the messages are committed so that the second
                // connection sees them.
                bll.CreateQueryStartAndEndDate(new DateTime(2026, 1, 1), new DateTime(2026, 3, 31), 4);
                bll.CreateQueryStatusClaim(123456);
                uow.Commit();

                var messages = CommittedMessages();
                Assert.Equal(new[] { "QueryStartAndEndDate", "QueryStatusClaim" }, messages.Select(x => x.Kind));
                var period = JObject.Parse(messages[0].Content);
                // The period message holds StartDate, EndDate and EventType; the status message
                // holds ClaimNumber.
                Assert.Equal(new DateTime(2026, 1, 1), (DateTime)period["StartDate"]);
                Assert.Equal(new DateTime(2026, 3, 31), (DateTime)period["EndDate"]);
                Assert.Equal(4L, (long)period["EventType"]);
                Assert.Equal(123456, (int)JObject.Parse(messages[1].Content)["ClaimNumber"]);
            }
        }
    }
}
