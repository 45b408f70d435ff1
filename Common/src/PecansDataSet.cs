/*
 * Typed data set over the tables of Pecans.sdf. It has fourteen tables, each created once in a
 * readonly field, added in the constructor and exposed by a property of the same name. All tables
 * but GangliaPerfData pass column name/type pairs to TypedTable and create rows of their own row
 * class. Only GangliaPerfData and Host can be written to the database. A caller must first call
 * both Construct methods with a connection, then add rows, then call UpdateAll, which inserts the
 * added rows through insert-only adapters built from each table's columns. None of the tables sets
 * a primary key.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;

namespace Common
{
    /// <summary>
    /// The tables of Pecans.sdf that the collectors fill, and the adapters that write the rows
    /// ReadXml brings into GangliaPerfData and Host.
    /// </summary>
    public partial class PecansDataSet
    {
        /// <summary>
        /// The table fields are readonly, so each property always returns the same instance that
        /// the constructor added to Tables.
        /// </summary>
        private readonly GangliaPerfDataDataTable tableGangliaPerfData = new GangliaPerfDataDataTable();
        private readonly ErrorLogDataTable tableErrorLog = new ErrorLogDataTable();
        private readonly ContactDataTable tableContact = new ContactDataTable();
        private readonly ComputerDataTable tableComputer = new ComputerDataTable();
        private readonly ProcessorDataTable tableProcessor = new ProcessorDataTable();
        private readonly MemoryDataTable tableMemory = new MemoryDataTable();
        private readonly LogicalDiskDataTable tableLogicalDisk = new LogicalDiskDataTable();
        private readonly WindowsPerfDataDataTable tableWindowsPerfData = new WindowsPerfDataDataTable();
        private readonly WindowsProcRawDataDataTable tableWindowsProcRawData = new WindowsProcRawDataDataTable();
        private readonly esxiHostDataTable tableesxiHost = new esxiHostDataTable();
        private readonly esxiPerfDataTable tableesxiPerf = new esxiPerfDataTable();
        private readonly nmonHostDataTable tablenmonHost = new nmonHostDataTable();
        private readonly nmonPerfDataTable tablenmonPerf = new nmonPerfDataTable();
        private readonly HostDataTable tableHost = new HostDataTable();
        /// <summary>
        /// Both adapters stay null until their Construct method runs, and UpdateAll uses both, so
        /// both Construct methods must run first.
        /// </summary>
        private SqlCeDataAdapter adapterGangliaPerfData;
        private SqlCeDataAdapter adapterHost;

        public PecansDataSet()
        {
            // DataSetName names the root element that WriteXml writes and ReadXml expects, and
            // Namespace is that element's XML namespace. Changing either changes which XML these
            // tables can read back.
            this.DataSetName = "PecansDataSet";
            this.Namespace = "http://tempuri.org/PecansDataSet.xsd";
            // The order of adding sets the index order of Tables: GangliaPerfData is at index 0
            // and Host at index 13.
            this.Tables.Add(this.tableGangliaPerfData);
            this.Tables.Add(this.tableErrorLog);
            this.Tables.Add(this.tableContact);
            this.Tables.Add(this.tableComputer);
            this.Tables.Add(this.tableProcessor);
            this.Tables.Add(this.tableMemory);
            this.Tables.Add(this.tableLogicalDisk);
            this.Tables.Add(this.tableWindowsPerfData);
            this.Tables.Add(this.tableWindowsProcRawData);
            this.Tables.Add(this.tableesxiHost);
            this.Tables.Add(this.tableesxiPerf);
            this.Tables.Add(this.tablenmonHost);
            this.Tables.Add(this.tablenmonPerf);
            this.Tables.Add(this.tableHost);
        }

        /// <summary>
        /// None of these properties can return null, because every field is assigned at
        /// declaration.
        /// </summary>
        public GangliaPerfDataDataTable GangliaPerfData { get { return this.tableGangliaPerfData; } }

        public ErrorLogDataTable ErrorLog { get { return this.tableErrorLog; } }

        public ContactDataTable Contact { get { return this.tableContact; } }

        public ComputerDataTable Computer { get { return this.tableComputer; } }

        public ProcessorDataTable Processor { get { return this.tableProcessor; } }

        public MemoryDataTable Memory { get { return this.tableMemory; } }

        public LogicalDiskDataTable LogicalDisk { get { return this.tableLogicalDisk; } }

        public WindowsPerfDataDataTable WindowsPerfData { get { return this.tableWindowsPerfData; } }

        public WindowsProcRawDataDataTable WindowsProcRawData { get { return this.tableWindowsProcRawData; } }

        public esxiHostDataTable esxiHost { get { return this.tableesxiHost; } }

        public esxiPerfDataTable esxiPerf { get { return this.tableesxiPerf; } }

        public nmonHostDataTable nmonHost { get { return this.tablenmonHost; } }

        public nmonPerfDataTable nmonPerf { get { return this.tablenmonPerf; } }

        public HostDataTable Host { get { return this.tableHost; } }

        public void ConstructGangliaPerfDataTableAdapter(SqlCeConnection connection)
        {
            // The command keeps this connection. During Update the adapter opens it if it is
            // closed and closes it again afterwards. Calling this method again replaces the
            // adapter.
            this.adapterGangliaPerfData = NewInsertAdapter(this.tableGangliaPerfData, connection);
        }

        public void ConstructHostTableAdapter(SqlCeConnection connection)
        {
            // Same as the GangliaPerfData adapter, but for Host; both must exist before UpdateAll
            // is called.
            this.adapterHost = NewInsertAdapter(this.tableHost, connection);
        }

        /// <summary>
        /// Inserts the rows added to GangliaPerfData and Host and accepts them, so a later ReadXml
        /// of the same key breaks the table's constraint. Returns the number of rows written.
        /// </summary>
        public int UpdateAll()
        {
            // GangliaPerfData is sent first. If the Host insert then throws, the GangliaPerfData
            // rows already inserted stay inserted and accepted. For example, three added perf rows
            // and one added host row return 4, and a second call returns 0.
            return this.adapterGangliaPerfData.Update(this.tableGangliaPerfData) + this.adapterHost.Update(this.tableHost);
        }

        /// <summary>An adapter whose parameterised INSERT takes every column of the table.</summary>
        private static SqlCeDataAdapter NewInsertAdapter(DataTable table, SqlCeConnection connection)
        {
            // Only an InsertCommand is built, so this adapter can write new rows but has no
            // SELECT, UPDATE or DELETE.
            SqlCeCommand insert = new SqlCeCommand();
            insert.Connection = connection;
            string sColumns = "";
            string sValues = "";
            foreach (DataColumn column in table.Columns)
            {
                DbParameter parameter = insert.CreateParameter();
                // Each parameter carries its column's name with '@' in front and binds the column
                // value of the row being inserted.
                parameter.ParameterName = "@" + column.ColumnName;
                parameter.SourceColumn = column.ColumnName;
                insert.Parameters.Add(parameter);
                sColumns += (sColumns.Length == 0 ? "" : ", ") + column.ColumnName;
                sValues += (sValues.Length == 0 ? "" : ", ") + parameter.ParameterName;
            }
            // For Host this gives INSERT INTO Host ( ID, IP_Addr, NAME, RPE2_name, RPE2_val,
            // report, Vendor, Model ) VALUES ( @ID, @IP_Addr, @NAME, @RPE2_name, @RPE2_val,
            // @report, @Vendor, @Model ). ID is included, so each row's ID value is sent as it
            // stands.
            insert.CommandText = "INSERT INTO " + table.TableName + " ( " + sColumns + " ) VALUES ( " + sValues + " )";

            SqlCeDataAdapter adapter = new SqlCeDataAdapter();
            adapter.InsertCommand = insert;
            return adapter;
        }

        public partial class GangliaPerfDataDataTable
        {
            private global::System.Data.DataColumn columnID;
            private global::System.Data.DataColumn columnIP_Addr;
            private global::System.Data.DataColumn columntime_stamp;
            private global::System.Data.DataColumn columnload_one;
            private global::System.Data.DataColumn columnload_five;
            private global::System.Data.DataColumn columnload_fifteen;
            private global::System.Data.DataColumn columnproc_run;
            private global::System.Data.DataColumn columnproc_total;
            private global::System.Data.DataColumn columndisk_free;
            private global::System.Data.DataColumn columnswap_free;
            private global::System.Data.DataColumn columnmem_cached;
            private global::System.Data.DataColumn columnmem_free;
            private global::System.Data.DataColumn columnmem_buffers;
            private global::System.Data.DataColumn columnmem_shared;
            private global::System.Data.DataColumn columnpkts_in;
            private global::System.Data.DataColumn columnpkts_out;
            private global::System.Data.DataColumn columnbytes_in;
            private global::System.Data.DataColumn columnbytes_out;
            private global::System.Data.DataColumn columncpu_aidle;
            private global::System.Data.DataColumn columncpu_user;
            private global::System.Data.DataColumn columncpu_nice;
            private global::System.Data.DataColumn columncpu_idle;
            private global::System.Data.DataColumn columncpu_system;
            private global::System.Data.DataColumn columncpu_wio;
            private global::System.Data.DataColumn columnpart_max_used;
            private global::System.Data.DataColumn columndisk_read;
            private global::System.Data.DataColumn columndisk_write;
            private global::System.Data.DataColumn columncpu_entitlement;
            private global::System.Data.DataColumn columncpu_pool_idle;
            private global::System.Data.DataColumn columncpu_used;
            private global::System.Data.DataColumn columnmem_total;
            private global::System.Data.DataColumn columnos_release;
            private global::System.Data.DataColumn columnos_name;
            private global::System.Data.DataColumn columnmachine_type;
            private global::System.Data.DataColumn columncpu_num;
            private global::System.Data.DataColumn columncpu_speed;
            private global::System.Data.DataColumn columnswap_total;
            private global::System.Data.DataColumn columnboottime;
            private global::System.Data.DataColumn columndisk_total;
            private global::System.Data.DataColumn columncapped;
            private global::System.Data.DataColumn columncpu_in_machine;
            private global::System.Data.DataColumn columnkernel64bit;
            private global::System.Data.DataColumn columnlpar;
            private global::System.Data.DataColumn columnlpar_name;
            private global::System.Data.DataColumn columnlpar_num;
            private global::System.Data.DataColumn columnoslevel;
            private global::System.Data.DataColumn columnserial_num;
            private global::System.Data.DataColumn columnsmt;
            private global::System.Data.DataColumn columnsplpar;
            private global::System.Data.DataColumn columnweight;
            private global::System.Data.DataColumn columncpu_in_lpar;
            private global::System.Data.DataColumn columncpu_in_pool;

            /// <summary>
            /// TableName is set before anything else, and NewInsertAdapter later uses it in INSERT
            /// INTO GangliaPerfData. InitClass runs between BeginInit and EndInit, so the table
            /// applies that setup as one batch when EndInit is called.
            /// </summary>
            public GangliaPerfDataDataTable()
            {
                this.TableName = "GangliaPerfData";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
        }

        public partial class GangliaPerfDataRow : global::System.Data.DataRow
        {
            /// <summary>
            /// This part of the row class has no typed accessors, so its values are read and
            /// written through the column indexer.
            /// </summary>
            internal GangliaPerfDataRow(global::System.Data.DataRowBuilder rb) : base(rb)
            {
            }
        }

        public class GangliaPerfDataRowChangeEvent : global::System.EventArgs
        {
            /// <summary>
            /// Row and Action have private setters, so they are fixed once this constructor has set
            /// them.
            /// </summary>
            public GangliaPerfDataRowChangeEvent(GangliaPerfDataRow row, global::System.Data.DataRowAction action)
            {
                this.Row = row;
                this.Action = action;
            }

            public GangliaPerfDataRow Row { get; private set; }

            public global::System.Data.DataRowAction Action { get; private set; }
        }

        /// <summary>
        /// A handler receives the sender together with the changed GangliaPerfDataRow and the
        /// DataRowAction that was applied to it.
        /// </summary>
        public delegate void GangliaPerfDataRowChangeEventHandler(object sender, GangliaPerfDataRowChangeEvent e);

        public partial class ErrorLogDataTable : TypedTable<ErrorLogRow>
        {
            /// <summary>
            /// Holds error entries with a long ID, a DateTime TimeStamp and two strings. There is
            /// no key and no adapter in this class, so duplicate IDs are kept and UpdateAll never
            /// writes these rows.
            /// </summary>
            public ErrorLogDataTable() : base("ErrorLog",
                "ID", typeof(long),
                "TimeStamp", typeof(DateTime),
                "Source", typeof(string),
                "Message", typeof(string))
            {
            }

            /// <summary>
            /// Returns a detached row with this table's columns; it joins the table only through
            /// Rows.Add. The cast holds because NewRowFromBuilder below creates ErrorLogRow.
            /// </summary>
            public ErrorLogRow NewErrorLogRow() { return (ErrorLogRow)this.NewRow(); }

            /// <summary>
            /// DataTable calls this for every row it creates, so each row of this table is an
            /// ErrorLogRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ErrorLogRow(builder); }
        }

        public partial class ErrorLogRow : TypedRow
        {
            internal ErrorLogRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            /// <summary>
            /// Reads through Typed&lt;DateTime&gt;; the setter stores the DateTime in the TimeStamp
            /// column.
            /// </summary>
            public DateTime TimeStamp { get { return this.Typed<DateTime>("TimeStamp"); } set { this["TimeStamp"] = value; } }

            public string Source { get { return this.Typed<string>("Source"); } set { this["Source"] = value; } }

            public string Message { get { return this.Typed<string>("Message"); } set { this["Message"] = value; } }
        }

        public partial class ContactDataTable : TypedTable<ContactRow>
        {
            /// <summary>
            /// Has the same string columns as the collector's CT00_Contact, but its key-like column
            /// is ID of type long instead of RowID of type int, so copying between the two has to
            /// map that column.
            /// </summary>
            public ContactDataTable() : base("Contact",
                "ID", typeof(long),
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
            }

            /// <summary>
            /// Returns a detached ContactRow; it joins the table only through Rows.Add.
            /// </summary>
            public ContactRow NewContactRow() { return (ContactRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContactRow(builder); }
        }

        public partial class ContactRow : TypedRow
        {
            internal ContactRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Nothing in this table makes ID unique, so two rows can hold the same value.
            /// </summary>
            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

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

        public partial class ComputerDataTable : TypedTable<ComputerRow>
        {
            /// <summary>
            /// A computer row mixes types: report is a bool, RPEVal and the processor counts are
            /// ints, PhysicalMemory is a long, and SPMajor and SPMinor are shorts.
            /// </summary>
            public ComputerDataTable() : base("Computer",
                "ID", typeof(long),
                "Name", typeof(string),
                "Domain", typeof(string),
                "Manufacturer", typeof(string),
                "Model", typeof(string),
                "Description", typeof(string),
                "SystemType", typeof(string),
                "report", typeof(bool),
                "RPE", typeof(string),
                "RPEVal", typeof(int),
                "DomainRole", typeof(string),
                "LogicalProcessors", typeof(int),
                "PhysicalProcessors", typeof(int),
                "PhysicalMemory", typeof(long),
                "OSType", typeof(string),
                "OSName", typeof(string),
                "OSVersion", typeof(string),
                "SPMajor", typeof(short),
                "SPMinor", typeof(short))
            {
            }

            /// <summary>
            /// Returns a detached ComputerRow; it joins the table only through Rows.Add.
            /// </summary>
            public ComputerRow NewComputerRow() { return (ComputerRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ComputerRow(builder); }
        }

        public partial class ComputerRow : TypedRow
        {
            internal ComputerRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string Name { get { return this.Typed<string>("Name"); } set { this["Name"] = value; } }

            public string Domain { get { return this.Typed<string>("Domain"); } set { this["Domain"] = value; } }

            public string Manufacturer { get { return this.Typed<string>("Manufacturer"); } set { this["Manufacturer"] = value; } }

            public string Model { get { return this.Typed<string>("Model"); } set { this["Model"] = value; } }

            public string Description { get { return this.Typed<string>("Description"); } set { this["Description"] = value; } }

            public string SystemType { get { return this.Typed<string>("SystemType"); } set { this["SystemType"] = value; } }

            /// <summary>
            /// The only bool column here, read through Typed&lt;bool&gt;.
            /// </summary>
            public bool report { get { return this.Typed<bool>("report"); } set { this["report"] = value; } }

            public string RPE { get { return this.Typed<string>("RPE"); } set { this["RPE"] = value; } }

            /// <summary>
            /// Stored as an int, next to the RPE string column.
            /// </summary>
            public int RPEVal { get { return this.Typed<int>("RPEVal"); } set { this["RPEVal"] = value; } }

            public string DomainRole { get { return this.Typed<string>("DomainRole"); } set { this["DomainRole"] = value; } }

            public int LogicalProcessors { get { return this.Typed<int>("LogicalProcessors"); } set { this["LogicalProcessors"] = value; } }

            public int PhysicalProcessors { get { return this.Typed<int>("PhysicalProcessors"); } set { this["PhysicalProcessors"] = value; } }

            /// <summary>
            /// Held as a long, so values above 2147483647, which would overflow an int, still fit.
            /// </summary>
            public long PhysicalMemory { get { return this.Typed<long>("PhysicalMemory"); } set { this["PhysicalMemory"] = value; } }

            public string OSType { get { return this.Typed<string>("OSType"); } set { this["OSType"] = value; } }

            public string OSName { get { return this.Typed<string>("OSName"); } set { this["OSName"] = value; } }

            public string OSVersion { get { return this.Typed<string>("OSVersion"); } set { this["OSVersion"] = value; } }

            /// <summary>
            /// SPMajor and SPMinor are shorts, so a caller holding an int has to cast it before
            /// using these setters.
            /// </summary>
            public short SPMajor { get { return this.Typed<short>("SPMajor"); } set { this["SPMajor"] = value; } }

            public short SPMinor { get { return this.Typed<short>("SPMinor"); } set { this["SPMinor"] = value; } }
        }

        public partial class ProcessorDataTable : TypedTable<ProcessorRow>
        {
            /// <summary>
            /// Processor rows carry Name and Domain like the other hardware tables, descriptive
            /// strings, AddressWidth and DataWidth as shorts, and ClockSpeed, Cores and
            /// LogicalProcessors as ints.
            /// </summary>
            public ProcessorDataTable() : base("Processor",
                "ID", typeof(long),
                "Name", typeof(string),
                "Domain", typeof(string),
                "DeviceID", typeof(string),
                "ProcessorID", typeof(string),
                "Label", typeof(string),
                "Description", typeof(string),
                "Manufacturer", typeof(string),
                "Architecture", typeof(string),
                "Family", typeof(string),
                "AddressWidth", typeof(short),
                "DataWidth", typeof(short),
                "ClockSpeed", typeof(int),
                "Cores", typeof(int),
                "LogicalProcessors", typeof(int),
                "Status", typeof(string))
            {
            }

            /// <summary>
            /// Returns a detached ProcessorRow; it joins the table only through Rows.Add.
            /// </summary>
            public ProcessorRow NewProcessorRow() { return (ProcessorRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ProcessorRow(builder); }
        }

        public partial class ProcessorRow : TypedRow
        {
            internal ProcessorRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string Name { get { return this.Typed<string>("Name"); } set { this["Name"] = value; } }

            public string Domain { get { return this.Typed<string>("Domain"); } set { this["Domain"] = value; } }

            public string DeviceID { get { return this.Typed<string>("DeviceID"); } set { this["DeviceID"] = value; } }

            public string ProcessorID { get { return this.Typed<string>("ProcessorID"); } set { this["ProcessorID"] = value; } }

            public string Label { get { return this.Typed<string>("Label"); } set { this["Label"] = value; } }

            public string Description { get { return this.Typed<string>("Description"); } set { this["Description"] = value; } }

            public string Manufacturer { get { return this.Typed<string>("Manufacturer"); } set { this["Manufacturer"] = value; } }

            public string Architecture { get { return this.Typed<string>("Architecture"); } set { this["Architecture"] = value; } }

            public string Family { get { return this.Typed<string>("Family"); } set { this["Family"] = value; } }

            /// <summary>
            /// AddressWidth and DataWidth are shorts, in the range -32768 to 32767.
            /// </summary>
            public short AddressWidth { get { return this.Typed<short>("AddressWidth"); } set { this["AddressWidth"] = value; } }

            public short DataWidth { get { return this.Typed<short>("DataWidth"); } set { this["DataWidth"] = value; } }

            /// <summary>
            /// ClockSpeed, Cores and LogicalProcessors are ints.
            /// </summary>
            public int ClockSpeed { get { return this.Typed<int>("ClockSpeed"); } set { this["ClockSpeed"] = value; } }

            public int Cores { get { return this.Typed<int>("Cores"); } set { this["Cores"] = value; } }

            public int LogicalProcessors { get { return this.Typed<int>("LogicalProcessors"); } set { this["LogicalProcessors"] = value; } }

            public string Status { get { return this.Typed<string>("Status"); } set { this["Status"] = value; } }
        }

        public partial class MemoryDataTable : TypedTable<MemoryRow>
        {
            /// <summary>
            /// Memory rows are mostly strings, with Speed as an int, Capacity as a long and
            /// DataWidth as a short.
            /// </summary>
            public MemoryDataTable() : base("Memory",
                "ID", typeof(long),
                "Name", typeof(string),
                "Domain", typeof(string),
                "DeviceID", typeof(string),
                "Locator", typeof(string),
                "Bank", typeof(string),
                "SerialNumber", typeof(string),
                "Manufacturer", typeof(string),
                "Model", typeof(string),
                "FormFactor", typeof(string),
                "MemoryType", typeof(string),
                "TypeDetail", typeof(string),
                "Label", typeof(string),
                "Description", typeof(string),
                "Caption", typeof(string),
                "Speed", typeof(int),
                "Capacity", typeof(long),
                "DataWidth", typeof(short))
            {
            }

            /// <summary>
            /// Returns a detached MemoryRow; it joins the table only through Rows.Add.
            /// </summary>
            public MemoryRow NewMemoryRow() { return (MemoryRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MemoryRow(builder); }
        }

        public partial class MemoryRow : TypedRow
        {
            internal MemoryRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string Name { get { return this.Typed<string>("Name"); } set { this["Name"] = value; } }

            public string Domain { get { return this.Typed<string>("Domain"); } set { this["Domain"] = value; } }

            public string DeviceID { get { return this.Typed<string>("DeviceID"); } set { this["DeviceID"] = value; } }

            public string Locator { get { return this.Typed<string>("Locator"); } set { this["Locator"] = value; } }

            public string Bank { get { return this.Typed<string>("Bank"); } set { this["Bank"] = value; } }

            public string SerialNumber { get { return this.Typed<string>("SerialNumber"); } set { this["SerialNumber"] = value; } }

            public string Manufacturer { get { return this.Typed<string>("Manufacturer"); } set { this["Manufacturer"] = value; } }

            public string Model { get { return this.Typed<string>("Model"); } set { this["Model"] = value; } }

            public string FormFactor { get { return this.Typed<string>("FormFactor"); } set { this["FormFactor"] = value; } }

            public string MemoryType { get { return this.Typed<string>("MemoryType"); } set { this["MemoryType"] = value; } }

            public string TypeDetail { get { return this.Typed<string>("TypeDetail"); } set { this["TypeDetail"] = value; } }

            public string Label { get { return this.Typed<string>("Label"); } set { this["Label"] = value; } }

            public string Description { get { return this.Typed<string>("Description"); } set { this["Description"] = value; } }

            public string Caption { get { return this.Typed<string>("Caption"); } set { this["Caption"] = value; } }

            public int Speed { get { return this.Typed<int>("Speed"); } set { this["Speed"] = value; } }

            /// <summary>
            /// Capacity is a long, so sizes larger than an int can hold still fit.
            /// </summary>
            public long Capacity { get { return this.Typed<long>("Capacity"); } set { this["Capacity"] = value; } }

            /// <summary>
            /// This DataWidth is a short, as it is in the Processor table.
            /// </summary>
            public short DataWidth { get { return this.Typed<short>("DataWidth"); } set { this["DataWidth"] = value; } }
        }

        public partial class LogicalDiskDataTable : TypedTable<LogicalDiskRow>
        {
            /// <summary>
            /// Logical disk rows, with Size and FreeSpace as longs and all other columns except ID
            /// as strings.
            /// </summary>
            public LogicalDiskDataTable() : base("LogicalDisk",
                "ID", typeof(long),
                "Name", typeof(string),
                "Domain", typeof(string),
                "DeviceID", typeof(string),
                "SerialNumber", typeof(string),
                "MediaType", typeof(string),
                "Label", typeof(string),
                "Description", typeof(string),
                "FileSystem", typeof(string),
                "Size", typeof(long),
                "FreeSpace", typeof(long))
            {
            }

            /// <summary>
            /// Returns a detached LogicalDiskRow; it joins the table only through Rows.Add.
            /// </summary>
            public LogicalDiskRow NewLogicalDiskRow() { return (LogicalDiskRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LogicalDiskRow(builder); }
        }

        public partial class LogicalDiskRow : TypedRow
        {
            internal LogicalDiskRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string Name { get { return this.Typed<string>("Name"); } set { this["Name"] = value; } }

            public string Domain { get { return this.Typed<string>("Domain"); } set { this["Domain"] = value; } }

            public string DeviceID { get { return this.Typed<string>("DeviceID"); } set { this["DeviceID"] = value; } }

            public string SerialNumber { get { return this.Typed<string>("SerialNumber"); } set { this["SerialNumber"] = value; } }

            public string MediaType { get { return this.Typed<string>("MediaType"); } set { this["MediaType"] = value; } }

            public string Label { get { return this.Typed<string>("Label"); } set { this["Label"] = value; } }

            public string Description { get { return this.Typed<string>("Description"); } set { this["Description"] = value; } }

            public string FileSystem { get { return this.Typed<string>("FileSystem"); } set { this["FileSystem"] = value; } }

            /// <summary>
            /// Size and FreeSpace are longs.
            /// </summary>
            public long Size { get { return this.Typed<long>("Size"); } set { this["Size"] = value; } }

            public long FreeSpace { get { return this.Typed<long>("FreeSpace"); } set { this["FreeSpace"] = value; } }
        }

        public partial class WindowsPerfDataDataTable : TypedTable<WindowsPerfDataRow>
        {
            /// <summary>
            /// Twenty-seven columns per sample. Name, Domain and TimeStamp come first, but nothing
            /// enforces one row per combination of them. ProcessorBusy, DiskFreeSpacePct and
            /// DiskBusy are shorts, the page and disk count rates are ints, and the byte, queue and
            /// network values are longs.
            /// </summary>
            public WindowsPerfDataDataTable() : base("WindowsPerfData",
                "ID", typeof(long),
                "Name", typeof(string),
                "Domain", typeof(string),
                "TimeStamp", typeof(DateTime),
                "ProcessorBusy", typeof(short),
                "FreeMemory", typeof(long),
                "PageReadsPerSec", typeof(int),
                "PageWritesPerSec", typeof(int),
                "PagesInputPerSec", typeof(int),
                "PagesOutputPerSec", typeof(int),
                "DiskFreeSpaceMB", typeof(long),
                "DiskFreeSpacePct", typeof(short),
                "DiskBusy", typeof(short),
                "DiskTransfersPerSec", typeof(int),
                "DiskReadsPerSec", typeof(int),
                "DiskWritesPerSec", typeof(int),
                "DiskBytesPerSec", typeof(long),
                "DiskReadBytesPerSec", typeof(long),
                "DiskWriteBytesPerSec", typeof(long),
                "DiskQueueLength", typeof(long),
                "NetBandwidth", typeof(long),
                "NetBytesTotalPerSec", typeof(long),
                "NetBytesSentPerSec", typeof(long),
                "NetBytesReceivedPerSec", typeof(long),
                "NetPacketsTotalPerSec", typeof(long),
                "NetPacketsSentPerSec", typeof(long),
                "NetPacketsReceivedPerSec", typeof(long))
            {
            }

            /// <summary>
            /// Returns a detached WindowsPerfDataRow; it joins the table only through Rows.Add.
            /// </summary>
            public WindowsPerfDataRow NewWindowsPerfDataRow() { return (WindowsPerfDataRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WindowsPerfDataRow(builder); }
        }

        public partial class WindowsPerfDataRow : TypedRow
        {
            internal WindowsPerfDataRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string Name { get { return this.Typed<string>("Name"); } set { this["Name"] = value; } }

            public string Domain { get { return this.Typed<string>("Domain"); } set { this["Domain"] = value; } }

            public DateTime TimeStamp { get { return this.Typed<DateTime>("TimeStamp"); } set { this["TimeStamp"] = value; } }

            /// <summary>
            /// This setter takes a short, so a value computed as an int or double has to be
            /// converted before it is stored, and values outside -32768 to 32767 do not fit.
            /// </summary>
            public short ProcessorBusy { get { return this.Typed<short>("ProcessorBusy"); } set { this["ProcessorBusy"] = value; } }

            public long FreeMemory { get { return this.Typed<long>("FreeMemory"); } set { this["FreeMemory"] = value; } }

            /// <summary>
            /// The four page-rate columns are ints.
            /// </summary>
            public int PageReadsPerSec { get { return this.Typed<int>("PageReadsPerSec"); } set { this["PageReadsPerSec"] = value; } }

            public int PageWritesPerSec { get { return this.Typed<int>("PageWritesPerSec"); } set { this["PageWritesPerSec"] = value; } }

            public int PagesInputPerSec { get { return this.Typed<int>("PagesInputPerSec"); } set { this["PagesInputPerSec"] = value; } }

            public int PagesOutputPerSec { get { return this.Typed<int>("PagesOutputPerSec"); } set { this["PagesOutputPerSec"] = value; } }

            /// <summary>
            /// DiskFreeSpaceMB is a long, while its companion DiskFreeSpacePct is a short.
            /// </summary>
            public long DiskFreeSpaceMB { get { return this.Typed<long>("DiskFreeSpaceMB"); } set { this["DiskFreeSpaceMB"] = value; } }

            public short DiskFreeSpacePct { get { return this.Typed<short>("DiskFreeSpacePct"); } set { this["DiskFreeSpacePct"] = value; } }

            public short DiskBusy { get { return this.Typed<short>("DiskBusy"); } set { this["DiskBusy"] = value; } }

            public int DiskTransfersPerSec { get { return this.Typed<int>("DiskTransfersPerSec"); } set { this["DiskTransfersPerSec"] = value; } }

            public int DiskReadsPerSec { get { return this.Typed<int>("DiskReadsPerSec"); } set { this["DiskReadsPerSec"] = value; } }

            public int DiskWritesPerSec { get { return this.Typed<int>("DiskWritesPerSec"); } set { this["DiskWritesPerSec"] = value; } }

            /// <summary>
            /// From DiskBytesPerSec onward, every column of this row is a long.
            /// </summary>
            public long DiskBytesPerSec { get { return this.Typed<long>("DiskBytesPerSec"); } set { this["DiskBytesPerSec"] = value; } }

            public long DiskReadBytesPerSec { get { return this.Typed<long>("DiskReadBytesPerSec"); } set { this["DiskReadBytesPerSec"] = value; } }

            public long DiskWriteBytesPerSec { get { return this.Typed<long>("DiskWriteBytesPerSec"); } set { this["DiskWriteBytesPerSec"] = value; } }

            public long DiskQueueLength { get { return this.Typed<long>("DiskQueueLength"); } set { this["DiskQueueLength"] = value; } }

            public long NetBandwidth { get { return this.Typed<long>("NetBandwidth"); } set { this["NetBandwidth"] = value; } }

            public long NetBytesTotalPerSec { get { return this.Typed<long>("NetBytesTotalPerSec"); } set { this["NetBytesTotalPerSec"] = value; } }

            public long NetBytesSentPerSec { get { return this.Typed<long>("NetBytesSentPerSec"); } set { this["NetBytesSentPerSec"] = value; } }

            public long NetBytesReceivedPerSec { get { return this.Typed<long>("NetBytesReceivedPerSec"); } set { this["NetBytesReceivedPerSec"] = value; } }

            public long NetPacketsTotalPerSec { get { return this.Typed<long>("NetPacketsTotalPerSec"); } set { this["NetPacketsTotalPerSec"] = value; } }

            public long NetPacketsSentPerSec { get { return this.Typed<long>("NetPacketsSentPerSec"); } set { this["NetPacketsSentPerSec"] = value; } }

            public long NetPacketsReceivedPerSec { get { return this.Typed<long>("NetPacketsReceivedPerSec"); } set { this["NetPacketsReceivedPerSec"] = value; } }
        }

        public partial class WindowsProcRawDataDataTable : TypedTable<WindowsProcRawDataRow>
        {
            /// <summary>
            /// Per-process rows with two time values, a DateTime TimeStamp and a long
            /// TimeStamp_Sys100NS. ProcessID and ParentID are ints, and Frequency_Sys100NS and
            /// PercentProcessorTime are longs.
            /// </summary>
            public WindowsProcRawDataDataTable() : base("WindowsProcRawData",
                "ID", typeof(long),
                "Name", typeof(string),
                "Domain", typeof(string),
                "TimeStamp", typeof(DateTime),
                "ProcessID", typeof(int),
                "ParentID", typeof(int),
                "ProcessName", typeof(string),
                "TimeStamp_Sys100NS", typeof(long),
                "Frequency_Sys100NS", typeof(long),
                "PercentProcessorTime", typeof(long))
            {
            }

            /// <summary>
            /// Returns a detached WindowsProcRawDataRow; it joins the table only through Rows.Add.
            /// </summary>
            public WindowsProcRawDataRow NewWindowsProcRawDataRow() { return (WindowsProcRawDataRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new WindowsProcRawDataRow(builder); }
        }

        public partial class WindowsProcRawDataRow : TypedRow
        {
            internal WindowsProcRawDataRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string Name { get { return this.Typed<string>("Name"); } set { this["Name"] = value; } }

            public string Domain { get { return this.Typed<string>("Domain"); } set { this["Domain"] = value; } }

            public DateTime TimeStamp { get { return this.Typed<DateTime>("TimeStamp"); } set { this["TimeStamp"] = value; } }

            public int ProcessID { get { return this.Typed<int>("ProcessID"); } set { this["ProcessID"] = value; } }

            /// <summary>
            /// ParentID sits in the same row as ProcessID, but nothing in the table ties it to
            /// another row.
            /// </summary>
            public int ParentID { get { return this.Typed<int>("ParentID"); } set { this["ParentID"] = value; } }

            public string ProcessName { get { return this.Typed<string>("ProcessName"); } set { this["ProcessName"] = value; } }

            public long TimeStamp_Sys100NS { get { return this.Typed<long>("TimeStamp_Sys100NS"); } set { this["TimeStamp_Sys100NS"] = value; } }

            public long Frequency_Sys100NS { get { return this.Typed<long>("Frequency_Sys100NS"); } set { this["Frequency_Sys100NS"] = value; } }

            /// <summary>
            /// Held as a long, unlike the short ProcessorBusy of WindowsPerfData, so the two cannot
            /// be stored in each other's column without conversion.
            /// </summary>
            public long PercentProcessorTime { get { return this.Typed<long>("PercentProcessorTime"); } set { this["PercentProcessorTime"] = value; } }
        }

        public partial class esxiHostDataTable : TypedTable<esxiHostRow>
        {
            /// <summary>
            /// Host rows with mixed types: MemSize is a long, CPUMhz a double, NumCores, NumThreads
            /// and NumOSPkgs are shorts, Port, NumHBAs, NumNICs and TZOffset are ints, and report
            /// is a bool.
            /// </summary>
            public esxiHostDataTable() : base("esxiHost",
                "ID", typeof(long),
                "IP_ADDR", typeof(string),
                "CPUModel", typeof(string),
                "VMmodel", typeof(string),
                "Vendor", typeof(string),
                "apiType", typeof(string),
                "MemSize", typeof(long),
                "CPUMhz", typeof(double),
                "NumCores", typeof(short),
                "NumThreads", typeof(short),
                "HostName", typeof(string),
                "Port", typeof(int),
                "NumHBAs", typeof(int),
                "NumNICs", typeof(int),
                "NumOSPkgs", typeof(short),
                "TZName", typeof(string),
                "TZOffset", typeof(int),
                "report", typeof(bool))
            {
            }

            /// <summary>
            /// Returns a detached esxiHostRow; it joins the table only through Rows.Add.
            /// </summary>
            public esxiHostRow NewesxiHostRow() { return (esxiHostRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new esxiHostRow(builder); }
        }

        public partial class esxiHostRow : TypedRow
        {
            internal esxiHostRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string IP_ADDR { get { return this.Typed<string>("IP_ADDR"); } set { this["IP_ADDR"] = value; } }

            public string CPUModel { get { return this.Typed<string>("CPUModel"); } set { this["CPUModel"] = value; } }

            public string VMmodel { get { return this.Typed<string>("VMmodel"); } set { this["VMmodel"] = value; } }

            public string Vendor { get { return this.Typed<string>("Vendor"); } set { this["Vendor"] = value; } }

            public string apiType { get { return this.Typed<string>("apiType"); } set { this["apiType"] = value; } }

            public long MemSize { get { return this.Typed<long>("MemSize"); } set { this["MemSize"] = value; } }

            /// <summary>
            /// The one double column in this row.
            /// </summary>
            public double CPUMhz { get { return this.Typed<double>("CPUMhz"); } set { this["CPUMhz"] = value; } }

            /// <summary>
            /// NumCores and NumThreads are shorts, while NumHBAs and NumNICs below are ints.
            /// </summary>
            public short NumCores { get { return this.Typed<short>("NumCores"); } set { this["NumCores"] = value; } }

            public short NumThreads { get { return this.Typed<short>("NumThreads"); } set { this["NumThreads"] = value; } }

            public string HostName { get { return this.Typed<string>("HostName"); } set { this["HostName"] = value; } }

            public int Port { get { return this.Typed<int>("Port"); } set { this["Port"] = value; } }

            public int NumHBAs { get { return this.Typed<int>("NumHBAs"); } set { this["NumHBAs"] = value; } }

            public int NumNICs { get { return this.Typed<int>("NumNICs"); } set { this["NumNICs"] = value; } }

            public short NumOSPkgs { get { return this.Typed<short>("NumOSPkgs"); } set { this["NumOSPkgs"] = value; } }

            public string TZName { get { return this.Typed<string>("TZName"); } set { this["TZName"] = value; } }

            /// <summary>
            /// TZOffset is an int stored beside the TZName string.
            /// </summary>
            public int TZOffset { get { return this.Typed<int>("TZOffset"); } set { this["TZOffset"] = value; } }

            public bool report { get { return this.Typed<bool>("report"); } set { this["report"] = value; } }
        }

        public partial class esxiPerfDataTable : TypedTable<esxiPerfRow>
        {
            /// <summary>
            /// Every measure after the timestamp is a double. The time column is spelled timestamp
            /// here, lower case, where the Windows tables use TimeStamp.
            /// </summary>
            public esxiPerfDataTable() : base("esxiPerf",
                "ID", typeof(long),
                "IP_ADDR", typeof(string),
                "timestamp", typeof(DateTime),
                "PctCPU", typeof(double),
                "PctMem", typeof(double),
                "RateRecvKBS", typeof(double),
                "RateTranKBS", typeof(double),
                "RateMemSwapOut", typeof(double),
                "RateMemSwapIn", typeof(double),
                "RateDiskIO", typeof(double),
                "RateDiskRd", typeof(double),
                "RateDiskWrt", typeof(double))
            {
            }

            /// <summary>
            /// Returns a detached esxiPerfRow; it joins the table only through Rows.Add.
            /// </summary>
            public esxiPerfRow NewesxiPerfRow() { return (esxiPerfRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new esxiPerfRow(builder); }
        }

        public partial class esxiPerfRow : TypedRow
        {
            internal esxiPerfRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string IP_ADDR { get { return this.Typed<string>("IP_ADDR"); } set { this["IP_ADDR"] = value; } }

            /// <summary>
            /// The property name matches the lower-case column name exactly.
            /// </summary>
            public DateTime timestamp { get { return this.Typed<DateTime>("timestamp"); } set { this["timestamp"] = value; } }

            public double PctCPU { get { return this.Typed<double>("PctCPU"); } set { this["PctCPU"] = value; } }

            public double PctMem { get { return this.Typed<double>("PctMem"); } set { this["PctMem"] = value; } }

            public double RateRecvKBS { get { return this.Typed<double>("RateRecvKBS"); } set { this["RateRecvKBS"] = value; } }

            public double RateTranKBS { get { return this.Typed<double>("RateTranKBS"); } set { this["RateTranKBS"] = value; } }

            public double RateMemSwapOut { get { return this.Typed<double>("RateMemSwapOut"); } set { this["RateMemSwapOut"] = value; } }

            public double RateMemSwapIn { get { return this.Typed<double>("RateMemSwapIn"); } set { this["RateMemSwapIn"] = value; } }

            public double RateDiskIO { get { return this.Typed<double>("RateDiskIO"); } set { this["RateDiskIO"] = value; } }

            public double RateDiskRd { get { return this.Typed<double>("RateDiskRd"); } set { this["RateDiskRd"] = value; } }

            public double RateDiskWrt { get { return this.Typed<double>("RateDiskWrt"); } set { this["RateDiskWrt"] = value; } }
        }

        public partial class nmonHostDataTable : TypedTable<nmonHostRow>
        {
            /// <summary>
            /// Thirty-three columns. interval and num_cpu are ints, num_snaps is a long, timestamp
            /// is a DateTime and report is a bool, and every other column after ID is text. That
            /// text includes mem_tot, swap_tot, MHz and all the lp columns.
            /// </summary>
            public nmonHostDataTable() : base("nmonHost",
                "ID", typeof(long),
                "IP_ADDR", typeof(string),
                "name", typeof(string),
                "timestamp", typeof(DateTime),
                "timezone", typeof(string),
                "OS", typeof(string),
                "cmd", typeof(string),
                "interval", typeof(int),
                "num_snaps", typeof(long),
                "num_cpu", typeof(int),
                "sys_model", typeof(string),
                "serial_num", typeof(string),
                "mem_tot", typeof(string),
                "swap_tot", typeof(string),
                "MHz", typeof(string),
                "processor", typeof(string),
                "lpname", typeof(string),
                "lptype", typeof(string),
                "lpmode", typeof(string),
                "lpecap", typeof(string),
                "lpolvcpu", typeof(string),
                "lpmxvcpu", typeof(string),
                "lpmnvcpu", typeof(string),
                "lpvcapwt", typeof(string),
                "lpmincap", typeof(string),
                "lpmaxcap", typeof(string),
                "lpmxphycpu", typeof(string),
                "lpactphycpu", typeof(string),
                "lpphyscpupct", typeof(string),
                "Vendor", typeof(string),
                "Model", typeof(string),
                "SMT", typeof(string),
                "report", typeof(bool))
            {
            }

            /// <summary>
            /// Returns a detached nmonHostRow; it joins the table only through Rows.Add.
            /// </summary>
            public nmonHostRow NewnmonHostRow() { return (nmonHostRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new nmonHostRow(builder); }
        }

        public partial class nmonHostRow : TypedRow
        {
            internal nmonHostRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string IP_ADDR { get { return this.Typed<string>("IP_ADDR"); } set { this["IP_ADDR"] = value; } }

            public string name { get { return this.Typed<string>("name"); } set { this["name"] = value; } }

            public DateTime timestamp { get { return this.Typed<DateTime>("timestamp"); } set { this["timestamp"] = value; } }

            public string timezone { get { return this.Typed<string>("timezone"); } set { this["timezone"] = value; } }

            public string OS { get { return this.Typed<string>("OS"); } set { this["OS"] = value; } }

            public string cmd { get { return this.Typed<string>("cmd"); } set { this["cmd"] = value; } }

            /// <summary>
            /// interval is one of only three integer columns in this row, with num_snaps and
            /// num_cpu.
            /// </summary>
            public int interval { get { return this.Typed<int>("interval"); } set { this["interval"] = value; } }

            public long num_snaps { get { return this.Typed<long>("num_snaps"); } set { this["num_snaps"] = value; } }

            public int num_cpu { get { return this.Typed<int>("num_cpu"); } set { this["num_cpu"] = value; } }

            public string sys_model { get { return this.Typed<string>("sys_model"); } set { this["sys_model"] = value; } }

            public string serial_num { get { return this.Typed<string>("serial_num"); } set { this["serial_num"] = value; } }

            /// <summary>
            /// Held as a string, so comparing two values compares characters: "9" sorts after "10".
            /// </summary>
            public string mem_tot { get { return this.Typed<string>("mem_tot"); } set { this["mem_tot"] = value; } }

            public string swap_tot { get { return this.Typed<string>("swap_tot"); } set { this["swap_tot"] = value; } }

            public string MHz { get { return this.Typed<string>("MHz"); } set { this["MHz"] = value; } }

            public string processor { get { return this.Typed<string>("processor"); } set { this["processor"] = value; } }

            public string lpname { get { return this.Typed<string>("lpname"); } set { this["lpname"] = value; } }

            public string lptype { get { return this.Typed<string>("lptype"); } set { this["lptype"] = value; } }

            public string lpmode { get { return this.Typed<string>("lpmode"); } set { this["lpmode"] = value; } }

            public string lpecap { get { return this.Typed<string>("lpecap"); } set { this["lpecap"] = value; } }

            /// <summary>
            /// The lp columns are all strings; a caller needing numbers has to parse them.
            /// </summary>
            public string lpolvcpu { get { return this.Typed<string>("lpolvcpu"); } set { this["lpolvcpu"] = value; } }

            public string lpmxvcpu { get { return this.Typed<string>("lpmxvcpu"); } set { this["lpmxvcpu"] = value; } }

            public string lpmnvcpu { get { return this.Typed<string>("lpmnvcpu"); } set { this["lpmnvcpu"] = value; } }

            public string lpvcapwt { get { return this.Typed<string>("lpvcapwt"); } set { this["lpvcapwt"] = value; } }

            public string lpmincap { get { return this.Typed<string>("lpmincap"); } set { this["lpmincap"] = value; } }

            public string lpmaxcap { get { return this.Typed<string>("lpmaxcap"); } set { this["lpmaxcap"] = value; } }

            public string lpmxphycpu { get { return this.Typed<string>("lpmxphycpu"); } set { this["lpmxphycpu"] = value; } }

            public string lpactphycpu { get { return this.Typed<string>("lpactphycpu"); } set { this["lpactphycpu"] = value; } }

            public string lpphyscpupct { get { return this.Typed<string>("lpphyscpupct"); } set { this["lpphyscpupct"] = value; } }

            public string Vendor { get { return this.Typed<string>("Vendor"); } set { this["Vendor"] = value; } }

            public string Model { get { return this.Typed<string>("Model"); } set { this["Model"] = value; } }

            public string SMT { get { return this.Typed<string>("SMT"); } set { this["SMT"] = value; } }

            public bool report { get { return this.Typed<bool>("report"); } set { this["report"] = value; } }

            /// <summary>
            /// DataRow.IsNull returns true when timezone holds DBNull, for example in a new row
            /// whose timezone was never set. timezone is the only column in this class with such a
            /// check.
            /// </summary>
            public bool IstimezoneNull() { return this.IsNull("timezone"); }
        }

        public partial class nmonPerfDataTable : TypedTable<nmonPerfRow>
        {
            /// <summary>
            /// Sample rows with a DateTime timestamp and float measures for CPU, memory, disk and
            /// network. The LPAR columns are strings, except LPARpoolIdle, which is a float.
            /// </summary>
            public nmonPerfDataTable() : base("nmonPerf",
                "ID", typeof(long),
                "IP_ADDR", typeof(string),
                "timestamp", typeof(DateTime),
                "cpu_sys", typeof(float),
                "cpu_user", typeof(float),
                "cpu_wio", typeof(float),
                "cpu_idle", typeof(float),
                "rmem_free", typeof(float),
                "disk_rdkbs", typeof(float),
                "disk_wtkbs", typeof(float),
                "disk_xfers", typeof(float),
                "net_rdkbs", typeof(float),
                "net_wtkbs", typeof(float),
                "LPARphysCPU", typeof(string),
                "LPARcapped", typeof(string),
                "LPARsharedMode", typeof(string),
                "LPARmaxCPU", typeof(string),
                "LPARentitled", typeof(string),
                "LPARvirtCPU", typeof(string),
                "LPARweight", typeof(string),
                "LPARpoolIdle", typeof(float),
                "LPARpoolCPUs", typeof(string))
            {
            }

            /// <summary>
            /// Returns a detached nmonPerfRow; it joins the table only through Rows.Add.
            /// </summary>
            public nmonPerfRow NewnmonPerfRow() { return (nmonPerfRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new nmonPerfRow(builder); }
        }

        public partial class nmonPerfRow : TypedRow
        {
            internal nmonPerfRow(DataRowBuilder rb) : base(rb) { }

            public long ID { get { return this.Typed<long>("ID"); } set { this["ID"] = value; } }

            public string IP_ADDR { get { return this.Typed<string>("IP_ADDR"); } set { this["IP_ADDR"] = value; } }

            public DateTime timestamp { get { return this.Typed<DateTime>("timestamp"); } set { this["timestamp"] = value; } }

            /// <summary>
            /// cpu_sys, cpu_user, cpu_wio and cpu_idle are floats, unlike the doubles of esxiPerf.
            /// </summary>
            public float cpu_sys { get { return this.Typed<float>("cpu_sys"); } set { this["cpu_sys"] = value; } }

            public float cpu_user { get { return this.Typed<float>("cpu_user"); } set { this["cpu_user"] = value; } }

            public float cpu_wio { get { return this.Typed<float>("cpu_wio"); } set { this["cpu_wio"] = value; } }

            public float cpu_idle { get { return this.Typed<float>("cpu_idle"); } set { this["cpu_idle"] = value; } }

            public float rmem_free { get { return this.Typed<float>("rmem_free"); } set { this["rmem_free"] = value; } }

            public float disk_rdkbs { get { return this.Typed<float>("disk_rdkbs"); } set { this["disk_rdkbs"] = value; } }

            public float disk_wtkbs { get { return this.Typed<float>("disk_wtkbs"); } set { this["disk_wtkbs"] = value; } }

            public float disk_xfers { get { return this.Typed<float>("disk_xfers"); } set { this["disk_xfers"] = value; } }

            public float net_rdkbs { get { return this.Typed<float>("net_rdkbs"); } set { this["net_rdkbs"] = value; } }

            public float net_wtkbs { get { return this.Typed<float>("net_wtkbs"); } set { this["net_wtkbs"] = value; } }

            /// <summary>
            /// LPARphysCPU through LPARweight are stored as text.
            /// </summary>
            public string LPARphysCPU { get { return this.Typed<string>("LPARphysCPU"); } set { this["LPARphysCPU"] = value; } }

            public string LPARcapped { get { return this.Typed<string>("LPARcapped"); } set { this["LPARcapped"] = value; } }

            public string LPARsharedMode { get { return this.Typed<string>("LPARsharedMode"); } set { this["LPARsharedMode"] = value; } }

            public string LPARmaxCPU { get { return this.Typed<string>("LPARmaxCPU"); } set { this["LPARmaxCPU"] = value; } }

            public string LPARentitled { get { return this.Typed<string>("LPARentitled"); } set { this["LPARentitled"] = value; } }

            public string LPARvirtCPU { get { return this.Typed<string>("LPARvirtCPU"); } set { this["LPARvirtCPU"] = value; } }

            public string LPARweight { get { return this.Typed<string>("LPARweight"); } set { this["LPARweight"] = value; } }

            /// <summary>
            /// The one float among the LPAR columns.
            /// </summary>
            public float LPARpoolIdle { get { return this.Typed<float>("LPARpoolIdle"); } set { this["LPARpoolIdle"] = value; } }

            /// <summary>
            /// LPARpoolCPUs is text, although LPARpoolIdle just above it is a float.
            /// </summary>
            public string LPARpoolCPUs { get { return this.Typed<string>("LPARpoolCPUs"); } set { this["LPARpoolCPUs"] = value; } }
        }

        public partial class HostDataTable : TypedTable<HostRow>
        {
            /// <summary>
            /// The Host table is one of the two tables that UpdateAll writes. Its column order here
            /// is the column order of the generated INSERT. The types are a long ID, an int
            /// RPE2_val, a bool report and strings for the rest.
            /// </summary>
            public HostDataTable() : base("Host",
                "ID", typeof(long),
                "IP_Addr", typeof(string),
                "NAME", typeof(string),
                "RPE2_name", typeof(string),
                "RPE2_val", typeof(int),
                "report", typeof(bool),
                "Vendor", typeof(string),
                "Model", typeof(string))
            {
            }

            /// <summary>
            /// A row added to the table with Rows.Add is in the Added state, so the next UpdateAll
            /// inserts it.
            /// </summary>
            public HostRow NewHostRow() { return (HostRow)this.NewRow(); }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new HostRow(builder); }
        }

        public partial class HostRow : TypedRow
        {
            /// <summary>
            /// HostRow has no typed properties, so callers set values through the indexer, for
            /// example row["NAME"]. The indexer converts the value to the column's type where it
            /// can, and throws ArgumentException where it cannot.
            /// </summary>
            internal HostRow(DataRowBuilder rb) : base(rb) { }
        }
    }
}
