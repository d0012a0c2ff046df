using System;
using Microsoft.Data.Sqlite;

namespace IS.DaldeNia.Platform.DAL.Common
{
    /// <summary>
    /// One open connection to the database and, for a unit of work that waits for Commit, its
    /// transaction, begun by the first write so that reads hold no lock in the meantime. Every DAO
    /// built on it runs its commands here.
    /// </summary>
    public abstract class UnitOfWorkBase : IDisposable
    {
        private readonly SqliteConnection connection;
        private readonly bool useTransaction;
        private SqliteTransaction transaction;

        protected UnitOfWorkBase(string connectionString, bool useTransaction)
        {
            connection = new SqliteConnection(connectionString);
            connection.Open();
            this.useTransaction = useTransaction;
        }

        /// <summary>
        /// Builds a command on this unit of work; the values are bound to @p0, @p1, ... in order.
        /// </summary>
        public SqliteCommand CreateCommand(string sql, params object[] values)
        {
            if (useTransaction && transaction == null && !sql.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
                transaction = connection.BeginTransaction();
            var command = connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = transaction;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return command;
        }

        public bool TableExists(string name)
        {
            return (long)CreateCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @p0", name).ExecuteScalar() > 0;
        }

        /// <summary>
        /// Writes what waits in the transaction.
        /// </summary>
        public void Commit()
        {
            if (transaction == null)
                return;
            transaction.Commit();
            transaction.Dispose();
            transaction = null;
        }

        public void Dispose()
        {
            transaction?.Dispose();
            connection.Dispose();
        }
    }

    public class UnitOfWork : UnitOfWorkBase
    {
        public const string ConnectionStringKey = "ConnectionString";

        /// <summary>
        /// Connects to the database named by the app setting "ConnectionString". With
        /// useTransaction, writes wait for Commit; without it they go through at once.
        /// </summary>
        public UnitOfWork(bool useTransaction)
            : this(IS.DaldeNia.Platform.Common.ConfigurationManagerHelper.GetValueConfigByKey(ConnectionStringKey), useTransaction)
        {
        }

        public UnitOfWork(string connectionString, bool useTransaction) : base(connectionString, useTransaction)
        {
        }
    }
}
