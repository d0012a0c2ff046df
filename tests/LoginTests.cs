/*
 * Tests the login, password and security-option rules, plus several small text and number checks,
 * each on a fresh database from TestDatabase. Security options 260 to 265 are set region-wide
 * through SetOption, which commits at once. Login attempts go through the static
 * LoginBLL.AddLoginAttempt. The version test changes the static Current and clears it in finally,
 * because static state is shared by all tests in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IS.DaldeNia.BLL.Common.Common;
using IS.DaldeNia.BLL.Common.USMT;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;
using IS.DaldeNia.Platform.Core.Data.Domain.Administration;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Xunit;

namespace IS.DaldeNia.BLL.Common.Tests
{
    public class LoginTests
    {
        private static readonly List<UserRights> Rights = new List<UserRights>();

        /// <summary>
        /// Only the region-wide row of that option type is updated, so nothing changes when no such
        /// row exists; rows for inspectorates keep their own values.
        /// </summary>
        private static void SetOption(UnitOfWorkBase uow, long type, string value)
        {
            TestDatabase.Execute(uow, "UPDATE Option SET ValueData = @p0 WHERE OptionType_Id = @p1 AND Inspectorate_Id IS NULL", value, type);
            uow.Commit();
        }

        /// <summary>
        /// StartDate and LastActivity start out equal, so a later UpdateCurrentLoginAttempt can be
        /// seen moving LastActivity forward.
        /// </summary>
        private static LoginAttempt AddAttempt(string login, string pc, DateTime start, bool success)
        {
            var attempt = new LoginAttempt { Login = login, PC = pc, StartDate = start, LastActivity = start, Success = success };
            LoginBLL.AddLoginAttempt(attempt);
            return attempt;
        }

        /// <summary>
        /// SQLite returns COUNT(*) as long, which is why the asserts compare with 1L and 4L.
        /// </summary>
        private static object Scalar(UnitOfWorkBase uow, string sql)
        {
            return uow.CreateCommand(sql).ExecuteScalar();
        }

        [Fact]
        public void LoginAttemptIsAddedFoundKeptAliveClosedAndListed()
        {
            using (TestDatabase.Create())
            {
                var now = DateTime.Now;
                var current = AddAttempt("ivanov", "ПК-1", now.AddHours(-1), true);
                var older = AddAttempt("ivanov", "ПК-1", now.AddDays(-1), true);
                var failed = AddAttempt("ivanov", "ПК-1", now, false);
                var other = AddAttempt("ivanov", "ПК-2", now.AddMinutes(1), true);
                AddAttempt("ivanov", "ПК-1", now.AddDays(-3), true);
                AddAttempt("ivanov", "ПК-1", now.AddDays(1), false);

                // The last successful attempt on ПК-1 is the one an hour back. The later attempt
                // at now failed, the one a minute ahead is on ПК-2, and the one a day ahead
                // failed.
                Assert.Equal(current.Id, LoginBLL.GetLastSuccessfulLoginAttempt("ivanov", "ПК-1").Id);
                // UpdateCurrentLoginAttempt and CloseCurrentLoginAttempt act on the attempt whose
                // Id is in Current.LoginAttempt_Id, so that Id is set first.
                Current.LoginAttempt_Id = current.Id;
                LoginBLL.UpdateCurrentLoginAttempt();
                Assert.True(LoginBLL.GetLastSuccessfulLoginAttempt("ivanov", "ПК-1").LastActivity > current.LastActivity);
                LoginBLL.CloseCurrentLoginAttempt();

                int count;
                // The range runs from now minus two days to now plus one minute. The attempts at
                // minus three days and plus one day fall out, while the one at exactly plus one
                // minute stays in. They come oldest start first, and only the closed one has an
                // EndDate.
                var all = LoginBLL.GetLoginAttemtsBetween(now.AddDays(-2), now.AddMinutes(1)).Cast<LoginAttempt>();
                // Start = 1 skips one row and Limit = 1 takes one, so the page holds the second
                // attempt by start time, while count is the total of 4.
                var page = LoginBLL.GetLoginAttemtsBetween(now.AddDays(-2), now.AddMinutes(1), new BaseQueryParam { Start = 1, Limit = 1 }, out count).Cast<LoginAttempt>();
                Assert.Equal(new[] { older.Id, current.Id, failed.Id, other.Id }, all.Select(x => x.Id));
                Assert.Equal(new[] { current.Id }, all.Where(x => x.EndDate != null).Select(x => x.Id));
                Assert.Equal(4, count);
                Assert.Equal(current.Id, Assert.Single(page).Id);
            }
        }

        [Fact]
        public void ChangePasswordStoresTheEncryptedPasswordTodayAndItsHistory()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var bll = new LoginBLL(uow);

                bll.ChangePassword("ivanov", "Весна2026");
                // The empty password is expected to change nothing. After both calls there is one
                // history row, and the stored form is still that of the first password, dated
                // today.
                bll.ChangePassword("ivanov", "");

                // The same text gives the same stored form in every process.
                const string encrypted = "UX9W/y9gtt++S19jycF90A==";
                var inspector = bll.GetInspector("ivanov");
                Assert.Equal(encrypted, inspector.Password);
                Assert.Equal(DateTime.Today, inspector.PasswordDate);
                Assert.Equal(1L, Scalar(uow, "SELECT COUNT(*) FROM PasswordChange"));
                // The history row keeps the login together with the same stored form as the
                // inspector's Password.
                Assert.Equal("ivanov " + encrypted, Scalar(uow, "SELECT Login || ' ' || Hash FROM PasswordChange"));
            }
        }

        [Fact]
        public void CheckNewPasswordRefusesByTheSwitchedOnRules()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                var bll = new LoginBLL(uow);
                // Returns null when the check accepts, else its message. The repeat defaults to
                // the new password, so only the mismatch case passes a different one.
                string Refusal(string old, string password, string repeat = null)
                {
                    string message;
                    return bll.CheckNewPassword(old, password, repeat ?? password, out message) ? null : message;
                }

                // With option 263 not yet set, even a three-character password passes; the repeat
                // and blank checks still apply.
                Assert.Null(Refusal("старый", "123"));
                Assert.Equal("Новые пароли не совпадают.", Refusal("старый", "Весна2026", "Весна2027"));
                Assert.Equal("Пароль не может быть пустым.", Refusal("старый", " "));

                SetOption(uow, 263, "1");
                // Each of these fails one part of the rule: seven characters, no digits, no
                // capitals, no small letters.
                foreach (var weak in new[] { "Вес2026", "ВеснаЛето", "весна2026", "ВЕСНА2026" })
                    Assert.Equal("Пароль должен содержать не менее 8 символов, цифры, строчные и прописные буквы.", Refusal("старый", weak));
                // With 263 on, a new password equal to the old one is refused.
                Assert.Equal("Новый пароль совпадает со старым.", Refusal("Весна2026", "Весна2026"));

                SetOption(uow, 264, "1");
                // Six changes leave Пароль6Ок newest, so the five previous ones are Пароль2Ок to
                // Пароль6Ок. Пароль2Ок is refused, while Пароль1Ок, sixth back, passes. The other
                // login's later change does not push Пароль2Ок out of that five.
                for (int i = 1; i <= 6; i++)
                    bll.ChangePassword("ivanov", "Пароль" + i + "Ок");
                bll.ChangePassword("petrov", "ПАРОЛЬ7Ок");
                Assert.Equal("Новый пароль совпадает с одним из пяти предыдущих.", Refusal("Снег2020Х", "Пароль2Ок"));
                Assert.Null(Refusal("Снег2020Х", "Пароль1Ок"));
                // Пароль6Ок and ПАРОЛЬ6Ок differ in five characters, by case only, which is below
                // six. ПАРОЛЬ7Ок differs in those five plus the digit, six in all, and passes.
                Assert.Equal("Новый пароль должен отличаться от старого не менее чем на 6 символов.", Refusal("Пароль6Ок", "ПАРОЛЬ6Ок"));
                Assert.Null(Refusal("Пароль6Ок", "ПАРОЛЬ7Ок"));
            }
        }

        [Fact]
        public void CheckChangePasswordAsksBeforeExpiryAndOnTheDayAndForcesOncePast()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                // As the cases show, option 262 is how many days a password lasts and 265 how many
                // days ahead of expiry the question starts.
                SetOption(uow, 262, "30");
                SetOption(uow, 265, "3");
                // Sets PasswordDate age days back and commits it, then returns the two flags and
                // the message from a fresh LoginBLL.
                Func<int, (bool, bool, string)> check = age =>
                {
                    TestDatabase.Execute(uow, "UPDATE Inspector SET PasswordDate = @p0", DateTime.Today.AddDays(-age));
                    uow.Commit();
                    bool question, must;
                    string message;
                    new LoginBLL(uow).CheckChangePassword("ivanov", "Весна2026", out question, out must, out message);
                    return (question, must, message);
                };

                // Age 26 leaves four days, more than 3, so there is no question. Age 27 leaves
                // three and asks. Age 30 is the last day. At age 31 the password has expired, so
                // the change is forced instead of asked.
                Assert.Equal((false, false, ""), check(26));
                Assert.Equal((true, false, "До обязательной смены пароля осталось 3 дня. Хотите сменить пароль сейчас?"), check(27));
                Assert.Equal((true, false, "Время действия вашего пароля истекает сегодня. Хотите сменить пароль сейчас?"), check(30));
                Assert.Equal((false, true, "Время действия вашего пароля истекло. Необходимо сменить пароль."), check(31));
                // With a 21-day warning, ages 9 and 19 leave 21 and 11 days. The message uses the
                // Russian noun form for each count: день for 21, дня for 3, дней for 11.
                SetOption(uow, 265, "21");
                Assert.Equal("До обязательной смены пароля остался 21 день. Хотите сменить пароль сейчас?", check(9).Item3);
                Assert.Equal("До обязательной смены пароля осталось 11 дней. Хотите сменить пароль сейчас?", check(19).Item3);
            }
        }

        [Fact]
        public void LoginIsRefusedAfterThreeFailedAttemptsWithinTheInterval()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                SetOption(uow, 261, "300");
                var bll = new LoginBLL(uow);
                var now = DateTime.Now;
                AddAttempt("ivanov", "ПК-1", now.AddMinutes(-10), false);
                AddAttempt("petrov", "ПК-1", now, false);
                AddAttempt("ivanov", "ПК-1", now, true);
                AddAttempt("ivanov", "ПК-1", now, false);
                AddAttempt("ivanov", "ПК-1", now, false);

                // Option 261 is 300. This login has three failures so far, one of them ten minutes
                // back; this first check is expected to pass, and the next failure at now makes it
                // throw.
                bll.CheckBlockAttemtToLoginOrBlockUser("ivanov");
                AddAttempt("ivanov", "ПК-1", now, false);
                var error = Assert.Throws<Exception>(() => bll.CheckBlockAttemtToLoginOrBlockUser("ivanov"));
                Assert.StartsWith("Превышено число попыток входа в систему.", error.Message);
            }
        }

        [Fact]
        public void InactiveUserIsRefusedAndTheAdminsAreNotifiedOnce()
        {
            using (var uow = TestDatabase.Create())
            {
                TestDatabase.AddInspector(uow);
                SetOption(uow, 260, "30");
                var bll = new LoginBLL(uow);
                AddAttempt("ivanov", "ПК-1", DateTime.Now.AddDays(-40), true);
                // Option 260 is 30 days. A success 40 days back on ПК-1 alone is expected not to
                // block the login.
                bll.CheckBlockAttemtToLoginOrBlockUser("ivanov");

                AddAttempt("ivanov", Environment.MachineName, DateTime.Now.AddDays(-40), true);
                // Once an equally old success exists under this machine's name, every check
                // throws, yet the administrators get a single notification text.
                for (int i = 0; i < 2; i++)
                {
                    var error = Assert.Throws<Exception>(() => bll.CheckBlockAttemtToLoginOrBlockUser("ivanov"));
                    Assert.StartsWith("Пользователь заблокирован по причине неактивности в течении 30 дней.", error.Message);
                }
                Assert.Equal("Пользователь с логином \"ivanov\" был заблокирован по причине неактивности 30 дней.",
                    Scalar(uow, "SELECT group_concat(Text, ' | ') FROM Notification"));

                AddAttempt("ivanov", "ПК-1", DateTime.Now.AddDays(-29), true);
                // A success 29 days back, inside the 30, lets the login through again.
                bll.CheckBlockAttemtToLoginOrBlockUser("ivanov");
            }
        }

        [Fact]
        public void NotificationForAdminsSkipsOnlyARequestedDuplicateWithinTheDays()
        {
            using (var uow = TestDatabase.Create())
            {
                var bll = new LoginBLL(uow);
                TestDatabase.Execute(uow, "INSERT INTO Notification (Text, CreateDate) VALUES ('Сбой обмена', @p0)", DateTime.Now.AddDays(-3));
                for (int i = 0; i < 2; i++)
                {
                    // The stored notice is three days old, outside the two-day window, so the
                    // first deduplicated call adds one and the second finds that new one and
                    // skips. The other text, with no deduplication, is added both times: 1 + 1 + 2
                    // = 4.
                    bll.AddNotificationForAdmins("Сбой обмена", NotificationTypeForGroupingConst.Other, true, 2, NotificationTypeConst.NotificationInformation);
                    bll.AddNotificationForAdmins("Сбой печати", NotificationTypeForGroupingConst.Other);
                }

                Assert.Equal(4L, Scalar(uow, "SELECT COUNT(*) FROM Notification"));
            }
        }

        [Fact]
        public void OptionsAreFoundForTheInspectorateAndRegionWide()
        {
            using (var uow = TestDatabase.Create())
            {
                long inspectorate = TestDatabase.AddInspector(uow).Inspectorate_Id.Value;
                var bll = new OptionBLL(Rights, uow);
                bll.Save(new Option { OptionType_Id = 261, Inspectorate_Id = inspectorate, ValueData = "60" }, null);
                bll.Save(new Option { OptionType_Id = 100, Inspectorate_Id = inspectorate, ValueData = "Да" }, null);

                // Option 261 is saved for the inspectorate as 60, but LoginBLL.GetOption reads the
                // region-wide row, still 0. The form list comes ordered by type, 100 before 261,
                // though they were saved the other way round.
                Assert.Equal("60", bll.Get(inspectorate, 261).ValueData);
                Assert.Null(bll.Get(inspectorate, 262));
                Assert.Equal("0", new LoginBLL(uow).GetOption(261).ValueData);
                Assert.Equal(new long[] { 260, 261, 262, 263, 264, 265 }, bll.GetOptionsForSecurity().Select(x => x.OptionType_Id));
                Assert.Equal(new long[] { 100, 261 }, bll.GetAllForOptionForm(inspectorate).Select(x => x.OptionType_Id));
            }
        }

        [Fact]
        public void UserOptionFlagIsTheInspectorsOwn()
        {
            using (var uow = TestDatabase.Create())
            {
                long id = TestDatabase.AddInspector(uow).Id.Value;
                TestDatabase.Execute(uow, "INSERT INTO Inspector (Login) VALUES ('petrov')");
                // The second inspector is taken to get Id id + 1, the next row after the inspector
                // added above.
                TestDatabase.Execute(uow, "INSERT INTO UserOption (Inspector_Id, OptionTypeName, ValueData) VALUES (@p0, 'ShowMap', '1'), (@p0, 'Sound', '0'), (@p1, 'Hints', '1')", id, id + 1);
                var bll = new UserOptionWebBLL(Rights, uow);

                // Only the inspector's own rows count. Hints is 1 for the other inspector yet
                // reads false here, and a stored 0 reads false.
                Assert.True(bll.GetOptionBoolean(id, "ShowMap"));
                Assert.False(bll.GetOptionBoolean(id, "Sound"));
                Assert.False(bll.GetOptionBoolean(id, "Hints"));
            }
        }

        [Fact]
        public void ServiceVersionBelowTheRequiredOneIsAnError()
        {
            try
            {
                // Version compares the parts as numbers, so 3.10 is above 3.9 even though it sorts
                // below it as text.
                Current.ValidVersionSMEVService = "3.10";
                Current.VersionSMEVService = "3.9";
                var invalid = VersionVerifier.CheckServiceVersion();
                Current.VersionSMEVService = "3.10";

                Assert.False(invalid.IsValidate);
                Assert.Equal(new[] { "Для работы запросов СМЭВ необходима версия 3.10. Текущая версия 3.9" }, invalid.Messages);
                Assert.True(VersionVerifier.CheckServiceVersion().IsValidate);
            }
            finally
            {
                // Current is static, so both values are cleared for the tests that follow.
                Current.ValidVersionSMEVService = Current.VersionSMEVService = null;
            }
        }

        [Fact]
        public void ImageMaxSizeIsTheRegionOptionInKilobytes()
        {
            using (var uow = TestDatabase.Create())
            {
                // Expects 1024 × 1024 bytes with the options as TestDatabase creates them.
                Assert.Equal(1024L * 1024, new USMTCarRestrictionAboutRegistration_Inclusions_BLL(Rights, uow).GetImageMaxSize());
            }
        }

        [Fact]
        public void CheckTextGivesTheBossNameAndRefusesLatinLetters()
        {
            string message;
            Assert.Equal("Петров П. П.", CheckTextBLL.GetBossNameForPrint(true, "Петров П. П."));
            Assert.Null(CheckTextBLL.GetBossNameForPrint(false, "Петров П. П."));
            // With printing on, an empty name throws; with printing off, null comes back whatever
            // the name.
            Assert.Throws<Exception>(() => CheckTextBLL.GetBossNameForPrint(true, ""));
            Assert.True(CheckTextBLL.CheckForLatinSymbols("Трактор МТЗ-82", out message));
            // The first text has Cyrillic МТЗ and the second Latin MTZ. The message is expected to
            // start with the format text as it stands, {0} included.
            Assert.False(CheckTextBLL.CheckForLatinSymbols("Трактор MTZ-82", out message));
            Assert.StartsWith("Наличие латинских символов{0} недопустимо.", message);
        }

        [Fact]
        public void PaymentSumGetsItsKopecks()
        {
            // The last two digits become kopecks after a comma: 5 gives 0,05 and 5100 gives 51,00.
            // Blank input gives an empty string.
            Assert.Equal("0,05", PaymentSumCreator.CreateSum("5"));
            Assert.Equal("51,00", PaymentSumCreator.CreateSum("5100"));
            Assert.Equal("", PaymentSumCreator.CreateSum(" "));
        }

        [Fact]
        public void StatePlateOfTheStandardFormIsRecognised()
        {
            // Four digits, two Cyrillic letters and three digits count as standard, and null is
            // not called non-standard. Latin letters with two end digits, or four end digits,
            // count as non-standard.
            Assert.False(CheckGRZ.IsNotStandardGrz("1234 АБ 567"));
            Assert.False(CheckGRZ.IsNotStandardGrz(null));
            Assert.True(CheckGRZ.IsNotStandardGrz("1234 AB 56"));
            Assert.True(CheckGRZ.IsNotStandardGrz("1234 АБ 5678"));
        }
    }
}
