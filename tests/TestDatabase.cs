/*
 * Gives every test a new SQLite database built from schema.sql at the configured connection
 * string, a UnitOfWork over it, a helper for raw SQL and a signed-in inspector. The database file
 * and the Current sign-in fields are shared by all tests, so tests run one at a time.
 */
using System.IO;
using IS.DaldeNia.Platform.Common;
using IS.DaldeNia.Platform.Core.Data;
using IS.DaldeNia.Platform.DAL.Common;
using Microsoft.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IS.DaldeNia.BLL.Common.Tests
{
    /// <summary>
    /// Each test starts on a fresh database made from src/schema.sql, at the connection string of
    /// the app settings, with no user signed in.
    /// </summary>
    public static class TestDatabase
    {
        public static UnitOfWork Create()
        {
            string connectionString = ConfigurationManagerHelper.GetValueConfigByKey(UnitOfWork.ConnectionStringKey);
            // Pooled connections can keep the file open, so they are cleared before it is deleted.
            SqliteConnection.ClearAllPools();
            File.Delete(new SqliteConnectionStringBuilder(connectionString).DataSource);
            using (var connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // The whole schema script runs as one command.
                command.CommandText = File.ReadAllText("schema.sql");
                command.ExecuteNonQuery();
            }
            Current.Login = null;
            Current.LoginAttempt_Id = null;
            Current.RegionCode = null;
            return new UnitOfWork(true);
        }

        public static void Execute(UnitOfWorkBase uow, string sql, params object[] values)
        {
            // Values bind to @p0, @p1 and so on in order, as the callers' SQL shows.
            uow.CreateCommand(sql, values).ExecuteNonQuery();
        }

        /// <summary>
        /// Adds an inspectorate and its inspector, and signs the inspector in.
        /// </summary>
        public static Inspector AddInspector(UnitOfWorkBase uow, string login = "ivanov", string regionCode = "7")
        {
            // The default region "7" appears as "07" in the USMT prefill.
            var inspectorate = new Inspectorate { Name = "Инспекция Гостехнадзора", ShortPrintName = "ИГТН", RegionCode = regionCode };
            new BaseDAO<Inspectorate>(uow).Add(inspectorate);
            var inspector = new Inspector
            {
                Login = login,
                FullName = "Иванов Иван Иванович",
                InitialsName = "Иванов И. И.",
                Post = "Главный инспектор",
                Inspectorate_Id = inspectorate.Id
            };
            new BaseDAO<Inspector>(uow).Add(inspector);
            // Committed before signing in, so a second connection sees the inspector; signing in
            // only sets Current.Login.
            uow.Commit();
            Current.Login = login;
            return inspector;
        }
    }
}
