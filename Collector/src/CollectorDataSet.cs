/*
 * Typed tables and rows for the four lists in Collector.sdf, and table adapters that move those
 * lists between the file and memory. Each table class hands its name and its column name/type
 * pairs to its base constructor. It then sets a primary key, so Rows.Find works and Rows.Add
 * refuses a second row with the same key. Each adapter subclass only names its key column. The
 * generic base builds SELECT, INSERT, UPDATE and DELETE from the columns of a fresh table of its
 * type the first time Adapter is read, and rebuilds them after Connection is set.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using Common;

namespace Collector
{
    /// <summary>
    /// The wizard's own lists, kept in Collector.sdf: the contact, and the Windows computers,
    /// Ganglia hosts and ESXi hosts to collect from.
    /// </summary>
    public partial class CollectorDataSet : DataSet
    {
        /// <summary>
        /// Contact details keyed by the integer RowID. The order of the columns given below is the
        /// order that AddCT00_ContactRow fills through ItemArray.
        /// </summary>
        public class CT00_ContactDataTable : TypedTable<CT00_ContactRow>
        {
            /// <summary>
            /// The table name passed here is also the name that CollectorTableAdapter puts into
            /// every SQL statement, so it has to match the table's name in Collector.sdf.
            /// </summary>
            public CT00_ContactDataTable() : base("CT00_Contact",
                "RowID", typeof(int),
                "CustomerContactName", typeof(string),
                "CustomerContactEmail", typeof(string),
                "CompanyName", typeof(string),
                "CompanyAddr1", typeof(string),
                "CompanyAddr2", typeof(string),
                "CompanyCityStateZip", typeof(string),
                "CompanyTelephone", typeof(string),
                "IBMContactName", typeof(string),
                "IBMContactEmail", typeof(string),
                "BizPartnerName", typeof(string),
                "BizPartnerAddr1", typeof(string),
                "BizPartnerAddr2", typeof(string),
                "BizPartnerCityStateZip", typeof(string),
                "BizPartnerTelephone", typeof(string))
            {
                // Setting the key does two things: FindByRowID can use Rows.Find, and Rows.Add
                // throws a ConstraintException when a row with the same RowID is already in the
                // table.
                this.PrimaryKey = new DataColumn[] { this.Columns["RowID"] };
            }

            /// <summary>
            /// Looks the row up through the primary key set in the constructor, and returns null
            /// when no row has that RowID.
            /// </summary>
            public CT00_ContactRow FindByRowID(int RowID)
            {
                return (CT00_ContactRow)this.Rows.Find(RowID);
            }

            public CT00_ContactRow AddCT00_ContactRow(int RowID, string CustomerContactName, string CustomerContactEmail, string CompanyName, string CompanyAddr1, string CompanyAddr2, string CompanyCityStateZip, string CompanyTelephone, string IBMContactName, string IBMContactEmail, string BizPartnerName, string BizPartnerAddr1, string BizPartnerAddr2, string BizPartnerCityStateZip, string BizPartnerTelephone)
            {
                // NewRow gets its row from NewRowFromBuilder below, so this cast to
                // CT00_ContactRow always holds.
                CT00_ContactRow row = (CT00_ContactRow)this.NewRow();
                // ItemArray assigns values by position: RowID goes to the first column,
                // CustomerContactName to the second, and so on. The argument order must therefore
                // follow the constructor's column order. If the two orders drift apart, values
                // land silently in the wrong string columns.
                row.ItemArray = new object[] { RowID, CustomerContactName, CustomerContactEmail, CompanyName, CompanyAddr1, CompanyAddr2, CompanyCityStateZip, CompanyTelephone, IBMContactName, IBMContactEmail, BizPartnerName, BizPartnerAddr1, BizPartnerAddr2, BizPartnerCityStateZip, BizPartnerTelephone };
                // If the RowID is already present, Rows.Add throws, the row stays detached and
                // nothing is returned.
                this.Rows.Add(row);
                return row;
            }

            /// <summary>
            /// DataTable calls this for every row it creates, Fill included, so the rows returned
            /// by GetData are also CT00_ContactRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CT00_ContactRow(builder); }
        }

        /// <summary>
        /// There is no RowID property; the key is reached only through the indexer or ItemArray.
        /// </summary>
        public class CT00_ContactRow : TypedRow
        {
            internal CT00_ContactRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Each setter writes through the indexer. On a row that was Unchanged, this marks the
            /// row Modified, and the adapter's next Update sends it with the UPDATE command.
            /// </summary>
            public string CustomerContactName { get { return this.Typed<string>("CustomerContactName"); } set { this["CustomerContactName"] = value; } }

            public string CustomerContactEmail { get { return this.Typed<string>("CustomerContactEmail"); } set { this["CustomerContactEmail"] = value; } }

            public string CompanyName { get { return this.Typed<string>("CompanyName"); } set { this["CompanyName"] = value; } }

            public string CompanyAddr1 { get { return this.Typed<string>("CompanyAddr1"); } set { this["CompanyAddr1"] = value; } }

            public string CompanyAddr2 { get { return this.Typed<string>("CompanyAddr2"); } set { this["CompanyAddr2"] = value; } }

            public string CompanyCityStateZip { get { return this.Typed<string>("CompanyCityStateZip"); } set { this["CompanyCityStateZip"] = value; } }

            public string CompanyTelephone { get { return this.Typed<string>("CompanyTelephone"); } set { this["CompanyTelephone"] = value; } }

            public string IBMContactName { get { return this.Typed<string>("IBMContactName"); } set { this["IBMContactName"] = value; } }

            public string IBMContactEmail { get { return this.Typed<string>("IBMContactEmail"); } set { this["IBMContactEmail"] = value; } }

            public string BizPartnerName { get { return this.Typed<string>("BizPartnerName"); } set { this["BizPartnerName"] = value; } }

            public string BizPartnerAddr1 { get { return this.Typed<string>("BizPartnerAddr1"); } set { this["BizPartnerAddr1"] = value; } }

            public string BizPartnerAddr2 { get { return this.Typed<string>("BizPartnerAddr2"); } set { this["BizPartnerAddr2"] = value; } }

            public string BizPartnerCityStateZip { get { return this.Typed<string>("BizPartnerCityStateZip"); } set { this["BizPartnerCityStateZip"] = value; } }

            public string BizPartnerTelephone { get { return this.Typed<string>("BizPartnerTelephone"); } set { this["BizPartnerTelephone"] = value; } }
        }

        /// <summary>
        /// Computers keyed by ComputerName. Status and Selected are plain strings rather than
        /// flags. There are no Add or Find helpers, so rows come from NewRow plus Rows.Add, or from
        /// Fill.
        /// </summary>
        public class CT01_ComputerDataTable : TypedTable<CT01_ComputerRow>
        {
            public CT01_ComputerDataTable() : base("CT01_Computer",
                "ComputerName", typeof(string),
                "Status", typeof(string),
                "Selected", typeof(string))
            {
                // This key is also the column that the adapter's UPDATE and DELETE match on, so
                // the two must stay the same.
                this.PrimaryKey = new DataColumn[] { this.Columns["ComputerName"] };
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CT01_ComputerRow(builder); }
        }

        public class CT01_ComputerRow : TypedRow
        {
            internal CT01_ComputerRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Renaming a computer through this setter still updates the stored row, because the
            /// adapter matches on the original key value.
            /// </summary>
            public string ComputerName { get { return this.Typed<string>("ComputerName"); } set { this["ComputerName"] = value; } }

            public string Status { get { return this.Typed<string>("Status"); } set { this["Status"] = value; } }

            /// <summary>
            /// Holds whatever text callers store; the code here reads it only as a string.
            /// </summary>
            public string Selected { get { return this.Typed<string>("Selected"); } set { this["Selected"] = value; } }
        }

        /// <summary>
        /// Hosts keyed by HostName. GangliaPort is held as text, not as a number.
        /// </summary>
        public class CT02_HostDataTable : TypedTable<CT02_HostRow>
        {
            public CT02_HostDataTable() : base("CT02_Host",
                "HostName", typeof(string),
                "GangliaPort", typeof(string),
                "Vendor", typeof(string),
                "Model", typeof(string),
                "Status", typeof(string),
                "Selected", typeof(string))
            {
                // Makes HostName unique in memory, matching the key column that
                // CT02_HostTableAdapter names.
                this.PrimaryKey = new DataColumn[] { this.Columns["HostName"] };
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CT02_HostRow(builder); }
        }

        public class CT02_HostRow : TypedRow
        {
            internal CT02_HostRow(DataRowBuilder rb) : base(rb) { }

            public string HostName { get { return this.Typed<string>("HostName"); } set { this["HostName"] = value; } }

            /// <summary>
            /// Because the port is a string, a caller that needs a number has to parse it.
            /// </summary>
            public string GangliaPort { get { return this.Typed<string>("GangliaPort"); } set { this["GangliaPort"] = value; } }

            public string Vendor { get { return this.Typed<string>("Vendor"); } set { this["Vendor"] = value; } }

            public string Model { get { return this.Typed<string>("Model"); } set { this["Model"] = value; } }

            public string Status { get { return this.Typed<string>("Status"); } set { this["Status"] = value; } }

            public string Selected { get { return this.Typed<string>("Selected"); } set { this["Selected"] = value; } }
        }

        /// <summary>
        /// The column names after the key are lower case. The properties below use exactly the same
        /// spelling, and so does the SQL that the adapter builds from them.
        /// </summary>
        public class CT03_ESXIDataTable : TypedTable<CT03_ESXIRow>
        {
            public CT03_ESXIDataTable() : base("CT03_ESXI",
                "ESXIHostName", typeof(string),
                "username", typeof(string),
                "password", typeof(string),
                "vendor", typeof(string),
                "model", typeof(string),
                "status", typeof(string),
                "selected", typeof(string))
            {
                // The host name is both the in-memory key and the column matched by the adapter's
                // UPDATE and DELETE.
                this.PrimaryKey = new DataColumn[] { this.Columns["ESXIHostName"] };
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CT03_ESXIRow(builder); }
        }

        public class CT03_ESXIRow : TypedRow
        {
            internal CT03_ESXIRow(DataRowBuilder rb) : base(rb) { }

            public string ESXIHostName { get { return this.Typed<string>("ESXIHostName"); } set { this["ESXIHostName"] = value; } }

            public string username { get { return this.Typed<string>("username"); } set { this["username"] = value; } }

            public string password { get { return this.Typed<string>("password"); } set { this["password"] = value; } }

            public string vendor { get { return this.Typed<string>("vendor"); } set { this["vendor"] = value; } }

            public string model { get { return this.Typed<string>("model"); } set { this["model"] = value; } }

            public string status { get { return this.Typed<string>("status"); } set { this["status"] = value; } }

            /// <summary>
            /// Like the other Selected columns, this one is a string rather than a bool.
            /// </summary>
            public string selected { get { return this.Typed<string>("selected"); } set { this["selected"] = value; } }
        }
    }
}

namespace Collector.CollectorDataSetTableAdapters
{
    /// <summary>
    /// Reads and writes one table of Collector.sdf with parameterised SELECT, INSERT, UPDATE and
    /// DELETE; UPDATE and DELETE find the row by the original value of the key column.
    /// </summary>
    public abstract class CollectorTableAdapter<TTable> : Component where TTable : DataTable, new()
    {
        /// <summary>
        /// Name of the column that UPDATE and DELETE match on. It must be a column of TTable,
        /// because NewAdapter binds it by that name.
        /// </summary>
        private readonly string keyColumn;
        /// <summary>
        /// Created on first read of Connection unless a caller has set one.
        /// </summary>
        private SqlCeConnection connection;
        /// <summary>
        /// Built on first read of Adapter, and cleared when Connection is replaced.
        /// </summary>
        private SqlCeDataAdapter adapter;

        protected CollectorTableAdapter(string keyColumn)
        {
            this.keyColumn = keyColumn;
        }

        /// <summary>
        /// The connection is shared by all four commands of this adapter instance.
        /// </summary>
        public SqlCeConnection Connection
        {
            get
            {
                if (this.connection == null)
                {
                    // ADO.NET replaces |DataDirectory| with the application domain's data
                    // directory setting, so the file is looked for there.
                    this.connection = new SqlCeConnection(@"Data Source=|DataDirectory|\Collector.sdf");
                }
                return this.connection;
            }
            set
            {
                this.connection = value;
                // Each built command keeps the connection it was made with. Dropping the adapter
                // makes the next read of Adapter rebuild all four commands against the new
                // connection.
                this.adapter = null;
            }
        }

        protected SqlCeDataAdapter Adapter
        {
            get
            {
                if (this.adapter == null)
                {
                    // Built lazily, so setting Connection right after construction costs nothing.
                    this.adapter = this.NewAdapter();
                }
                return this.adapter;
            }
        }

        /// <summary>
        /// Returns a new table on each call, filled by the generated SELECT. Fill opens a closed
        /// connection and closes it again afterwards, and the loaded rows come back Unchanged.
        /// </summary>
        public TTable GetData()
        {
            TTable table = new TTable();
            this.Adapter.Fill(table);
            return table;
        }

        public int Update(TTable table)
        {
            // Sends Added rows through INSERT, Modified rows through UPDATE and Deleted rows
            // through DELETE, then returns the number of rows affected. Rows that succeed are
            // accepted, so calling it twice in a row sends nothing the second time.
            return this.Adapter.Update(table);
        }

        private SqlCeDataAdapter NewAdapter()
        {
            // The fresh table is used only for its column list and table name; it is never filled.
            DataTable table = new TTable();
            SqlCeCommand select = this.NewCommand();
            SqlCeCommand insert = this.NewCommand();
            SqlCeCommand update = this.NewCommand();
            SqlCeCommand delete = this.NewCommand();
            string sColumns = "";
            string sValues = "";
            string sSets = "";
            foreach (DataColumn column in table.Columns)
            {
                string sName = column.ColumnName;
                // INSERT and UPDATE bind the row's Current values, which are the values after any
                // edits.
                AddParameter(insert, "@" + sName, sName, DataRowVersion.Current);
                AddParameter(update, "@" + sName, sName, DataRowVersion.Current);
                // A comma is added only once something has been written already, so the list never
                // starts with a separator.
                sColumns += (sColumns.Length == 0 ? "" : ", ") + sName;
                sValues += (sValues.Length == 0 ? "" : ", ") + "@" + sName;
                sSets += (sSets.Length == 0 ? "" : ", ") + sName + " = @" + sName;
            }
            // Uses the Original version of the key. If ComputerName is edited from A to B, the
            // UPDATE still runs WHERE ComputerName = A and finds the stored row.
            AddParameter(update, "@Original_" + this.keyColumn, this.keyColumn, DataRowVersion.Original);
            AddParameter(delete, "@Original_" + this.keyColumn, this.keyColumn, DataRowVersion.Original);

            // Column and table names are pasted in unquoted, so each must be usable as a bare
            // identifier in SQL.
            select.CommandText = "SELECT " + sColumns + " FROM " + table.TableName;
            insert.CommandText = "INSERT INTO " + table.TableName + " ( " + sColumns + " ) VALUES ( " + sValues + " )";
            update.CommandText = "UPDATE " + table.TableName + " SET " + sSets + " WHERE " + this.keyColumn + " = @Original_" + this.keyColumn;
            delete.CommandText = "DELETE FROM " + table.TableName + " WHERE " + this.keyColumn + " = @Original_" + this.keyColumn;

            SqlCeDataAdapter newAdapter = new SqlCeDataAdapter();
            newAdapter.SelectCommand = select;
            newAdapter.InsertCommand = insert;
            newAdapter.UpdateCommand = update;
            newAdapter.DeleteCommand = delete;
            return newAdapter;
        }

        private SqlCeCommand NewCommand()
        {
            SqlCeCommand command = new SqlCeCommand();
            // Reading Connection here creates the default connection if none was set before.
            command.Connection = this.Connection;
            return command;
        }

        /// <summary>
        /// SourceColumn and SourceVersion tell the adapter which value of each row to bind to this
        /// parameter while Update walks the rows.
        /// </summary>
        private static void AddParameter(SqlCeCommand command, string sParameter, string sColumn, DataRowVersion version)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = sParameter;
            parameter.SourceColumn = sColumn;
            parameter.SourceVersion = version;
            command.Parameters.Add(parameter);
        }
    }

    /// <summary>
    /// Keyed by RowID, the same column the table sets as its primary key.
    /// </summary>
    public class CT00_ContactTableAdapter : CollectorTableAdapter<CollectorDataSet.CT00_ContactDataTable>
    {
        public CT00_ContactTableAdapter() : base("RowID")
        {
        }

        public int Update(CollectorDataSet.CT00_ContactRow row)
        {
            // Sends only this one row; other pending changes in its table stay pending.
            return this.Adapter.Update(new DataRow[] { row });
        }
    }

    public class CT01_ComputerTableAdapter : CollectorTableAdapter<CollectorDataSet.CT01_ComputerDataTable>
    {
        /// <summary>
        /// ComputerName is the column the UPDATE and DELETE commands match on.
        /// </summary>
        public CT01_ComputerTableAdapter() : base("ComputerName")
        {
        }
    }

    public class CT02_HostTableAdapter : CollectorTableAdapter<CollectorDataSet.CT02_HostDataTable>
    {
        /// <summary>
        /// HostName is the column the UPDATE and DELETE commands match on.
        /// </summary>
        public CT02_HostTableAdapter() : base("HostName")
        {
        }
    }

    public class CT03_ESXITableAdapter : CollectorTableAdapter<CollectorDataSet.CT03_ESXIDataTable>
    {
        /// <summary>
        /// ESXIHostName is the column the UPDATE and DELETE commands match on.
        /// </summary>
        public CT03_ESXITableAdapter() : base("ESXIHostName")
        {
        }
    }
}
