// Replacement for SQL Server Compact (System.Data.SqlServerCe), which no registry serves. It keeps
// the classes and members the program calls and hands the work on to SQLite through
// Microsoft.Data.Sqlite. Only the Data Source of a connection string reaches SQLite.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Unlike SQL CE's SqlCeConnection, which derives from DbConnection, this class only wraps a
    /// SqliteConnection. Code that asks a command for its DbConnection therefore gets the inner
    /// SqliteConnection.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;

        public SqlCeConnection(string connectionString)
        {
            Inner = new SqliteConnection(ToSqlite(connectionString, SqliteOpenMode.ReadWrite));
        }

        public ConnectionState State { get { return Inner.State; } }

        public void Open() { SqlCeException.Run(() => { Inner.Open(); return 0; }); }

        public void Close() { Inner.Close(); }

        public void Dispose() { Inner.Dispose(); }

        /// <summary>
        /// Keeps the Data Source only: |DataDirectory| expands from the AppDomain's "DataDirectory"
        /// data, and backslashes become this system's directory separator.
        /// </summary>
        internal static string ToSqlite(string connectionString, SqliteOpenMode mode)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            string path = ((string)builder["Data Source"])
                .Replace("|DataDirectory|", AppDomain.CurrentDomain.GetData("DataDirectory") as string)
                .Replace('\\', Path.DirectorySeparatorChar);
            return new SqliteConnectionStringBuilder { DataSource = path, Mode = mode }.ToString();
        }
    }

    public sealed class SqlCeCommand : DbCommand
    {
        // SQL CE resets an identity column with this statement; SQLite keeps the counter in sqlite_sequence.
        static readonly Regex IdentityReset = new Regex(
            @"^\s*alter\s+table\s+(\w+)\s+alter\s+column\s+\w+\s+identity\s*\(\s*(-?\d+)\s*,\s*-?\d+\s*\)\s*$",
            RegexOptions.IgnoreCase);

        readonly SqliteCommand command = new SqliteCommand();
        SqlCeConnection connection;

        public new SqlCeConnection Connection
        {
            get { return connection; }
            set { connection = value; command.Connection = value == null ? null : value.Inner; }
        }

        public new SqliteParameterCollection Parameters { get { return command.Parameters; } }

        public override string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public override int CommandTimeout { get; set; }
        /// <summary>
        /// The value is kept but never reaches SQLite, so TableDirect reads no table here. SQL CE,
        /// by contrast, reads the named table directly.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get { return UpdateRowSource.None; } set { } }

        protected override DbConnection DbConnection
        {
            get { return command.Connection; }
            set { command.Connection = (SqliteConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return command.Parameters; } }

        protected override DbTransaction DbTransaction
        {
            get { return command.Transaction; }
            set { command.Transaction = (SqliteTransaction)value; }
        }

        public override int ExecuteNonQuery()
        {
            Match identity = IdentityReset.Match(CommandText);
            if (!identity.Success)
                return SqlCeException.Run(() => command.ExecuteNonQuery());

            // The next identity value of the table becomes the seed.
            using (SqliteCommand reset = new SqliteCommand(
                "DELETE FROM sqlite_sequence WHERE name = @table; " +
                "INSERT INTO sqlite_sequence (name, seq) VALUES (@table, @seq)", command.Connection))
            {
                reset.Parameters.AddWithValue("@table", identity.Groups[1].Value);
                reset.Parameters.AddWithValue("@seq", long.Parse(identity.Groups[2].Value) - 1);
                return SqlCeException.Run(() => reset.ExecuteNonQuery());
            }
        }

        public override object ExecuteScalar() { return SqlCeException.Run(() => command.ExecuteScalar()); }

        public new SqlCeDataReader ExecuteReader()
        {
            return new SqlCeDataReader(SqlCeException.Run(() => command.ExecuteReader()));
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return SqlCeException.Run(() => command.ExecuteReader(behavior));
        }

        protected override DbParameter CreateDbParameter() { return new SqlCeParameter(); }

        public override void Cancel() { command.Cancel(); }

        public override void Prepare() { command.Prepare(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                command.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>Keeps SourceVersion, which SqliteParameter ignores, so UPDATE and DELETE can bind a row's original values.</summary>
    public sealed class SqlCeParameter : SqliteParameter
    {
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
    }

    /// <summary>
    /// Unlike SQL CE's reader, which derives from DbDataReader, this one offers only the members
    /// listed here.
    /// </summary>
    public sealed class SqlCeDataReader : IDisposable
    {
        readonly SqliteDataReader reader;

        internal SqlCeDataReader(SqliteDataReader reader) { this.reader = reader; }

        public int FieldCount { get { return reader.FieldCount; } }

        public object this[int ordinal] { get { return reader[ordinal]; } }

        public bool Read() { return SqlCeException.Run(() => reader.Read()); }

        public string GetName(int ordinal) { return reader.GetName(ordinal); }

        public bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }

        public DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }

        public string GetString(int ordinal) { return reader.GetString(ordinal); }

        public void Close() { reader.Close(); }

        public void Dispose() { reader.Dispose(); }
    }

    /// <summary>
    /// Adds nothing to DbDataAdapter, so its command properties are typed DbCommand. SQL CE's
    /// adapter types them as SqlCeCommand.
    /// </summary>
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
    }

    public sealed class SqlCeEngine : IDisposable
    {
        readonly string connectionString;

        public SqlCeEngine(string connectionString) { this.connectionString = connectionString; }

        /// <summary>
        /// ReadWriteCreate also opens a file that already exists, whereas SQL CE's CreateDatabase
        /// throws when the file is already there.
        /// </summary>
        public void CreateDatabase() { Execute(SqliteOpenMode.ReadWriteCreate, null); }

        /// <summary>Compacts the database file.</summary>
        public void Shrink() { Execute(SqliteOpenMode.ReadWrite, "VACUUM"); }

        void Execute(SqliteOpenMode mode, string sql)
        {
            using (SqliteConnection connection = new SqliteConnection(SqlCeConnection.ToSqlite(connectionString, mode)))
            {
                SqlCeException.Run(() => { connection.Open(); return 0; });
                if (sql != null)
                {
                    using (SqliteCommand command = new SqliteCommand(sql, connection))
                        SqlCeException.Run(() => command.ExecuteNonQuery());
                }
            }
        }

        public void Dispose() { }
    }

    public sealed class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception innerException) : base(message, innerException) { }

        internal static T Run<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (SqliteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }
    }
}
