/*
 * Login and password policy checks. Static members forward login-attempt and password-history
 * operations to AdministrationDAO, and some of them read the attempt id from Current. Instance
 * members read policy values as option strings by type id. From these they decide whether a new
 * password is acceptable, whether a change is due or forced, and whether a login is refused. For
 * the day and second limits, a null, non-numeric or non-positive value switches that rule off.
 * Instance DAOs share the unit of work given at construction, and the parameterless constructor
 * makes a new UnitOfWork(false).
 */
using System;
using System.Collections;
using IS.DaldeNia.DAL.Common;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.DAL.Common;
using IS.DaldeNia.Platform.Core.Data;
using System.Collections.Generic;
using IS.DaldeNia.Platform.Core.Data.Domain.Administration;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Consts;

namespace IS.DaldeNia.BLL.Common
{
    public class LoginBLL
    {
        private readonly UnitOfWorkBase uow;
        /// <summary>
        /// Every DAO fetched by instance members comes from this factory and so shares uow.
        /// </summary>
        private readonly Platform.BLL.GetDAOFactory getDAOFactory;

        public LoginBLL() : this(new UnitOfWork(false)) { }

        public LoginBLL(UnitOfWorkBase uow)
        {
            this.uow = uow;
            getDAOFactory = new Platform.BLL.GetDAOFactory(uow);
        }

        protected IPlatformOptionDAO optionDAO;
        protected IPlatformOptionDAO OptionDAO
        {
            get
            {
                return optionDAO ?? (optionDAO = getDAOFactory.GetDAO<OptionDAO, IPlatformOptionDAO>());
            }
        }

        #region Static methods

        public static LoginAttempt GetLastSuccessfulLoginAttempt(string login, string pc)
        {
            return AdministrationDAO.GetLastSuccessfulLoginAttempt(login, pc);
        }

        public static void AddLoginAttempt(LoginAttempt loginAttempt)
        {
            AdministrationDAO.AddLoginAttempt(loginAttempt);
        }

        public static void CloseCurrentLoginAttempt(long? id)
        {
            AdministrationDAO.CloseCurrentLoginAttempt(id);
        }

        /// <summary>
        /// Uses whatever attempt id Current.LoginAttempt_Id holds at call time; the parameterless
        /// UpdateCurrentLoginAttempt does the same.
        /// </summary>
        public static void CloseCurrentLoginAttempt()
        {
            AdministrationDAO.CloseCurrentLoginAttempt(Current.LoginAttempt_Id);
        }

        public static IList GetLoginAttemtsBetween(DateTime startDate, DateTime endDate)
        {
            return AdministrationDAO.GetLoginAttemtsBetween(startDate, endDate);
        }

        public static IList GetLoginAttemtsBetween(DateTime startDate, DateTime endDate, BaseQueryParam param, out int count)
        {
            return AdministrationDAO.GetLoginAttemtsBetween(startDate, endDate, param, out count);
        }

        public static void UpdateCurrentLoginAttempt(long? id)
        {
            AdministrationDAO.UpdateCurrentLoginAttempt(id);
        }

        public static void UpdateCurrentLoginAttempt()
        {
            UpdateCurrentLoginAttempt(Current.LoginAttempt_Id);
        }

        public static void PasswordChanged(PasswordChange passwordChange)
        {
            AdministrationDAO.PasswordChanged(passwordChange);
        }
        #endregion

        /// <summary>
        /// Fetches a fresh NotificationDAO on each call and forwards every argument unchanged,
        /// including the duplicate flag and the day window.
        /// </summary>
        public void AddNotificationForAdmins(string text, string typeForGroup, bool checkDuplicate = false, int duplicateCheckDays = 1, long? type = null)
        {
            var notificationDao = getDAOFactory.GetDAO<NotificationDAO>();
            notificationDao.AddNotificationForAdmins(text, typeForGroup, checkDuplicate, duplicateCheckDays, type);
        }

        public Option GetOption(long optionType_Id)
        {
            return OptionDAO.GetByOptionTypeId(optionType_Id);
        }

        public Inspector GetInspector(string login)
        {
            var inspectorDao = getDAOFactory.GetDAO<InspectorDAO, IInspectorDAO>();
            return inspectorDao.Get(login);
        }

        /// <summary>
        /// The checks stop at the first failure and put its text in message. They run in this
        /// order: mismatch, blank, complexity, then reuse and difference. On success message is
        /// null.
        /// </summary>
        public bool CheckNewPassword(string oldPassword, string newPassword, string repeatePassword, out string message)
        {
            // Runs before the blank check, so two empty entries pass here and are rejected by the
            // next step.
            if (newPassword != repeatePassword)
            {
                message = "Новые пароли не совпадают.";
                return false;
            }
            if (string.IsNullOrWhiteSpace(newPassword))
            {
                message = "Пароль не может быть пустым.";
                return false;
            }
            // Complexity is enforced only when option type 263 holds exactly "1"; any other value
            // skips it.
            var option = GetOption(263L);
            string passwordMessage;
            if (option.ValueData == "1" && !PasswordHelper.CheckComplicated(oldPassword, newPassword, out passwordMessage))
            {
                message = passwordMessage;
                return false;
            }

            // Option type 264 set to "1" turns on both the reuse check against earlier passwords
            // and the difference check.
            var optionOftenSwitch = GetOption(264L);
            if (optionOftenSwitch.ValueData == "1")
            {
                // Checks the password history of Current.Login rather than a login passed in.
                if (AdministrationDAO.CheckNewPasswordExisted(Current.Login, newPassword))
                {
                    message = "Новый пароль совпадает с одним из пяти предыдущих.";
                    return false;
                }
                string messageDiff;
                if (!PasswordHelper.CheckDifference(oldPassword, newPassword, out messageDiff, 6))
                {
                    message = messageDiff;
                    return false;
                }
            }
            message = null;
            return true;
        }

        /// <summary>
        /// Sets one outcome. It asks about a change when the password expires later or today, and
        /// forces a change when it has already expired. Otherwise it sets neither, with an empty
        /// message.
        /// </summary>
        public void CheckChangePassword(string login, string password, out bool questionChangePassword, out bool mustChangePassword, out string message)
        {
            // Option 262 is parsed as maxCountActiveDays and 265 as nextChangeDays; a non-numeric
            // 265 leaves nextChangeDays at 0.
            var optionActiveDaysData = GetOption(262L).ValueData;
            var nextChangeDaysCountData = GetOption(265L).ValueData;
            if (optionActiveDaysData != null)
            {
                int maxCountActiveDays;
                int nextChangeDays = 0;
                if (int.TryParse(optionActiveDaysData, out maxCountActiveDays))
                {
                    int.TryParse(nextChangeDaysCountData, out nextChangeDays);
                    if (maxCountActiveDays > 0 && AdministrationDAO.UserNeedsToChangePassword(login, password, maxCountActiveDays, nextChangeDays, out int days))
                    {
                        // The sign of days picks the case: e.g. 3 asks with a countdown, 0 asks
                        // about today, and -2 forces the change.
                        if (days >= 0)
                        {
                            if (days > 0)
                            {
                                // Verb agreement for the count: 1, 21 or 101 give "ся", while 11,
                                // 111 and every other count give "ось"; e.g. for 21, 21 % 10 == 1
                                // and 21 % 100 == 21.
                                string day = days % 10 == 1 && days % 100 != 11 ? "ся" : "ось";
                                message = $"До обязательной смены пароля остал{day} {days} {DateHelper.GetStringCountDay(days)}. Хотите сменить пароль сейчас?";
                                mustChangePassword = false;
                                questionChangePassword = true;
                                return;
                            }
                            message = "Время действия вашего пароля истекает сегодня. Хотите сменить пароль сейчас?";
                            mustChangePassword = false;
                            questionChangePassword = true;
                            return;
                        }
                        message = "Время действия вашего пароля истекло. Необходимо сменить пароль.";
                        mustChangePassword = true;
                        questionChangePassword = false;
                        return;
                    }
                }
            }
            message = string.Empty;
            mustChangePassword = false;
            questionChangePassword = false;
        }

        /// <summary>
        /// Skips a null or empty password; otherwise it stores the DESEncrypt result and records it
        /// as a password change for login.
        /// </summary>
        public void ChangePassword(string login, string newPassword)
        {
            if (!string.IsNullOrEmpty(newPassword))
            {
                AdministrationDAO.ChangePassword(login, newPassword.DESEncrypt());
                AdministrationDAO.PasswordChanged(new PasswordChange
                {
                    Login = login,
                    Hash = newPassword.DESEncrypt()
                });
            }
        }

        /// <summary>
        /// Метод проверяет, заблокирован ли пользователь
        /// </summary>
        public void CheckBlockAttemtToLoginOrBlockUser(string login)
        {
            // Options and the notification go through a separate LoginBLL over a new
            // UnitOfWork(false), not through this instance's uow.
            var optionBLL = new LoginBLL(new UnitOfWork(false));
            var optionIntervalData = optionBLL.GetOption(261L).ValueData;
            var optionActiveDaysData = optionBLL.GetOption(260L).ValueData;

            int intervalSeconds;
            // Option 261 is read as seconds and passed to CanAttemptToLogin; a false result
            // throws.
            if (optionIntervalData != null && int.TryParse(optionIntervalData, out intervalSeconds) && intervalSeconds > 0)
            {
                if (!AdministrationDAO.CanAttemptToLogin(login, intervalSeconds))
                {
                    throw new Exception("Превышено число попыток входа в систему. Повторная авторизация станет доступна через несколько минут.");
                }
            }

            int activeDays;
            // Blocks only when UserWasActive returns false for the day count from option 260 and a
            // previous successful login for this login exists on Environment.MachineName.
            if (optionActiveDaysData != null && int.TryParse(optionActiveDaysData, out activeDays) && activeDays > 0)
            {
                if (!AdministrationDAO.UserWasActive(login, activeDays)
                    && AdministrationDAO.GetLastSuccessfulLoginAttempt(login, System.Environment.MachineName) != null)
                {
                    // Admins are notified before the exception, with duplicate checking on over a
                    // one-day window.
                    optionBLL.AddNotificationForAdmins(
                       $"Пользователь с логином \"{login}\" был заблокирован по причине неактивности {activeDays} дней.",
                       NotificationTypeForGroupingConst.Other, true, 1, NotificationTypeConst.NotificationInformation);
                    throw new Exception(
                       $"Пользователь заблокирован по причине неактивности в течении {activeDays} дней. " +
                       "\r\n Для восстановления доступа свяжитесь с администратором.");
                }
            }
        }
    }
}
