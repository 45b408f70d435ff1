/*
 * Builds a throwaway database for one test: a new GUID-named folder under the temp path, a
 * database file created from a schema script, and a connection string. Open hands out opened
 * connections, Execute runs scalar queries, and Dispose deletes the folder with everything in it.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;

namespace Collector.Tests
{
    /// <summary>A database made from one of the program's schema scripts, as the program makes it, in a new temporary folder.</summary>
    public sealed class TestDatabase : IDisposable
    {
        public readonly string Directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        public readonly string ConnectionString;

        public TestDatabase(string file, string script)
        {
            System.IO.Directory.CreateDirectory(Directory);
            DatabaseCreator.CreateIfMissing(Directory, file, script);
            // Written as SqlCeWrapper writes it.
            ConnectionString = @"Data Source=" + Directory + @"\" + file + ";Password=x;Persist Security Info=False;Max Database Size=4091";
        }

        /// <summary>
        /// The caller owns and disposes the returned connection.
        /// </summary>
        public SqlCeConnection Open()
        {
            SqlCeConnection connection = new SqlCeConnection(ConnectionString);
            connection.Open();
            return connection;
        }

        public static object Execute(SqlCeConnection connection, string sql)
        {
            SqlCeCommand command = new SqlCeCommand();
            command.Connection = connection;
            command.CommandText = sql;
            // Returns the first column of the first row; the tests compare COUNT and MAX results
            // with long values.
            return command.ExecuteScalar();
        }

        public void Dispose()
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            System.IO.Directory.Delete(Directory, true);
        }
    }
}
