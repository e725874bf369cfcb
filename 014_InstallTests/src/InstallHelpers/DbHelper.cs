using System;
using System.Data.SQLite;

namespace InstallHelpers
{
    /// <summary>
    /// Reads the state of a server database file without changing it. Both methods throw when the
    /// file cannot be opened or lacks the table they read.
    /// </summary>
    public static class DbHelper
    {
        /// <summary>
        /// Returns DbVersion from the DBDetails table, or -1 when the table has no row.
        /// </summary>
        public static int GetDbVersion(string fileName)
        {
            using (SQLiteConnection connection = Open(fileName))
            using (var command = new SQLiteCommand("SELECT DbVersion FROM DBDetails", connection))
            {
                object result = command.ExecuteScalar();
                return result == null || result == DBNull.Value ? -1 : Convert.ToInt32(result);
            }
        }

        /// <summary>
        /// Returns 0 when the database is clean, that is when the first ResourceId of the
        /// ServerConfiguration table is 0, and 1 otherwise (no row counts as not clean).
        /// </summary>
        public static int IsDbClean(string fileName)
        {
            using (SQLiteConnection connection = Open(fileName))
            using (var command = new SQLiteCommand("SELECT ResourceId FROM ServerConfiguration", connection))
            {
                object result = command.ExecuteScalar();
                return result != null && result != DBNull.Value && Convert.ToInt64(result) == 0 ? 0 : 1;
            }
        }

        private static SQLiteConnection Open(string fileName)
        {
            var builder = new SQLiteConnectionStringBuilder
                {
                    DataSource = fileName,
                    ReadOnly = true,
                    FailIfMissing = true
                };
            var connection = new SQLiteConnection(builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }
    }
}
