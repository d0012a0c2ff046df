/*
 * Rebuilds example.db from schema.sql and then, in one shared unit of work, adds an inspectorate,
 * an inspector and a machine name, commits them, and calls the business classes the way a web
 * controller would. Setting Current.Login after the commit makes every business class below act as
 * that inspector, because BaseBLL.CurrentUserInspector looks the inspector up by that login. The
 * restriction's Id from its first save feeds the log read at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IS.DaldeNia.BLL.Common;
using IS.DaldeNia.BLL.Common.Logs;
using IS.DaldeNia.BLL.Common.USMT;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.Core.Data.Domain;
using IS.DaldeNia.Platform.Core.Data.Domain.Administration;
using IS.DaldeNia.Platform.Core.Data.Infrastructure.ParamQuery;
using IS.DaldeNia.Platform.DAL.Common;
using Microsoft.Data.Sqlite;

namespace IS.DaldeNia.Example
{
    /// <summary>
    /// Makes a database from the schema, adds an inspectorate and an inspector, and runs a few jobs
    /// as a web application's controllers would.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Starts from an empty file so the schema script does not meet tables that already
            // exist; File.Delete does nothing when the file is missing.
            File.Delete("example.db");
            using (var connection = new SqliteConnection("Data Source=example.db"))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // The whole script is sent as one command text, and Microsoft.Data.Sqlite runs
                // each statement in it in turn.
                command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"));
                command.ExecuteNonQuery();
            }

            var rights = new List<UserRights>();
            // Every DAO and business class below gets this same unit of work.
            using (var uow = new UnitOfWork(true))
            {
                var inspectorate = new Inspectorate { Name = "Инспекция Гостехнадзора Московской области", ShortPrintName = "ИГТН МО", RegionCode = "5" };
                // Add must fill inspectorate.Id here, because the inspector below and the option
                // calls read it.
                new BaseDAO<Inspectorate>(uow).Add(inspectorate);
                new BaseDAO<Inspector>(uow).Add(new Inspector
                {
                    Login = "petrov", FullName = "Петров Пётр Петрович", InitialsName = "Петров П. П.",
                    Post = "Инспектор", Inspectorate_Id = inspectorate.Id
                });
                var carName = new USMTDictionaryCarName { Name = "Трактор колёсный" };
                new USMTDictionaryCarNameDAO(uow).Add(carName);
                uow.Commit();
                // BaseBLL resolves CurrentUserInspector and CurrentUserInspectorate from this
                // login, which the restriction's create strategy receives.
                Current.Login = "petrov";

                var login = new LoginBLL(uow);
                Console.WriteLine("Inspector: " + login.GetInspector("petrov").InitialsName);
                LoginBLL.AddLoginAttempt(new LoginAttempt { Login = "petrov", PC = Environment.MachineName, StartDate = DateTime.Now, Success = true });
                Console.WriteLine("Last login attempt Id: " + LoginBLL.GetLastSuccessfulLoginAttempt("petrov", Environment.MachineName).Id);
                string message;
                Console.WriteLine("Password \"abc\" / \"abd\" accepted: " + login.CheckNewPassword("old", "abc", "abd", out message) + " (" + message + ")");

                var options = new OptionBLL(rights, uow);
                options.Save(new Option { OptionType_Id = 100, Inspectorate_Id = inspectorate.Id, ValueData = "1" }, null);
                Console.WriteLine("Options of the inspectorate: " + options.GetAllForOptionForm(inspectorate.Id.Value).Count);

                var restrictions = new USMTCarRestrictionAboutRegistration_Inclusions_BLL(rights, uow);
                Console.WriteLine("Largest image: " + restrictions.GetImageMaxSize() + " bytes");
                // Returns an unsaved item already prefilled by the create strategy; only the
                // fields set next are overwritten, and the prefilled agency fields are printed
                // after the save.
                var restriction = restrictions.GetItemForCreate(null);
                restriction.StatePlateRegionCode = "7";
                restriction.VehicleProductionYear = 2015;
                restriction.USMTDictionaryCarName_Id = carName.Id;
                // Save validates first; when the item is valid, it adds the item, commits because
                // IsChangeWithoutSave is unset, and returns the new Id.
                var saved = restrictions.Save(restriction, null);
                Console.WriteLine($"Restriction saved: {saved.IsSuccess}, Id {saved.Id}, agency \"{restriction.ClaimAgency}\" ({restriction.ClaimAgencyRegionCode}), "
                                  + $"plate region {restriction.StatePlateRegionCode}, machine \"{restriction.VehicleTypeDictionary}\"");
                // The item now has an Id, so a save that passed validation would update it; only
                // the validation messages are printed here.
                restriction.VehicleProductionYear = 1900;
                Console.WriteLine("Year 1900: " + string.Join("; ", restrictions.Save(restriction, null).ValidateResult.Messages));

                int count;
                // Only count is used: it receives the number of all rows, and the returned page is
                // discarded.
                restrictions.GetAll(new RegisterQueryParam(), out count);
                Console.WriteLine("Restrictions in the register: " + count);
                var messages = new USMTInformationMessageBLL(rights, uow).GetAll(new BaseQueryParam(), out count).Cast<USMTInformationMessage>();
                Console.WriteLine("Messages for USMT: " + string.Join(", ", messages.Select(m => m.Kind)));

                // The cast expects GetLogs to return a list of log rows typed by the entity type
                // passed in.
                var log = (List<LogObject<USMTCarRestrictionAboutRegistration>>)new CommonLogBLLWrapper(saved.Id.Value, null,
                    new Dictionary<int, string>(), typeof(USMTCarRestrictionAboutRegistration), uow).GetLogs();
                Console.WriteLine("Log of the restriction: " + string.Join(", ", log.Select(l => l.Action)));
            }
        }
    }
}
