/*
 * Creates a SQL Server Compact database file and runs a schema script into it, but only when the
 * file does not exist yet.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;

namespace Collector
{
    /// <summary>
    /// Creates a database of the data directory from its schema script, which ships beside the
    /// program, when the database does not exist yet.
    /// </summary>
    public static class DatabaseCreator
    {
        public static void CreateIfMissing(string sDataDirectory, string sDatabase, string sScript)
        {
            string sFile = Path.Combine(sDataDirectory, sDatabase);
            // Any existing file counts as present, even an empty one; in that case nothing is
            // checked or run.
            if (File.Exists(sFile))
            {
                return;
            }

            string sConnection = "Data Source=" + sFile;
            using (SqlCeEngine engine = new SqlCeEngine(sConnection))
            {
                engine.CreateDatabase();
            }

            using (SqlCeConnection connection = new SqlCeConnection(sConnection))
            {
                connection.Open();
                // The script is read from the program's base directory and split at each ';'. Each
                // non-blank piece runs in file order on the one open connection. If a statement
                // fails, it throws and leaves the new file holding only the statements that ran
                // before it.
                foreach (string sStatement in File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sScript)).Split(';'))
                {
                    if (sStatement.Trim().Length > 0)
                    {
                        SqlCeCommand command = new SqlCeCommand();
                        command.Connection = connection;
                        command.CommandText = sStatement;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }
    }
}
