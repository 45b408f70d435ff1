namespace Common {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("PecansDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class PecansDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class GangliaPerfDataDataTable : global::System.Data.TypedTableBase<GangliaPerfDataRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn cpu_in_lparColumn {
                get {
                    return this.columncpu_in_lpar;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn cpu_in_poolColumn {
                get {
                    return this.columncpu_in_pool;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public GangliaPerfDataRow this[int index] {
                get {
                    return ((GangliaPerfDataRow)(this.Rows[index]));
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event GangliaPerfDataRowChangeEventHandler GangliaPerfDataRowChanging;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event GangliaPerfDataRowChangeEventHandler GangliaPerfDataRowChanged;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event GangliaPerfDataRowChangeEventHandler GangliaPerfDataRowDeleting;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event GangliaPerfDataRowChangeEventHandler GangliaPerfDataRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void AddGangliaPerfDataRow(GangliaPerfDataRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public GangliaPerfDataRow AddGangliaPerfDataRow(long ID, string IP_Addr, System.DateTime time_stamp, double load_one, double load_five, double load_fifteen, long proc_run, long proc_total, double disk_free, double swap_free, double mem_cached, double mem_free, double mem_buffers, double mem_shared, double pkts_in, double pkts_out, double bytes_in, double bytes_out, double cpu_aidle, double cpu_user, double cpu_nice, double cpu_idle, double cpu_system, double cpu_wio, double part_max_used, double disk_read, double disk_write, double cpu_entitlement, double cpu_pool_idle, double cpu_used, double mem_total, string os_release, string os_name, string machine_type, long cpu_num, long cpu_speed, double swap_total, long boottime, double disk_total, string capped, int cpu_in_machine, string kernel64bit, string lpar, string lpar_name, int lpar_num, string oslevel, string serial_num, string smt, string splpar, int weight, int cpu_in_lpar, int cpu_in_pool) {
                GangliaPerfDataRow rowGangliaPerfDataRow = ((GangliaPerfDataRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        ID,
                        IP_Addr,
                        time_stamp,
                        load_one,
                        load_five,
                        load_fifteen,
                        proc_run,
                        proc_total,
                        disk_free,
                        swap_free,
                        mem_cached,
                        mem_free,
                        mem_buffers,
                        mem_shared,
                        pkts_in,
                        pkts_out,
                        bytes_in,
                        bytes_out,
                        cpu_aidle,
                        cpu_user,
                        cpu_nice,
                        cpu_idle,
                        cpu_system,
                        cpu_wio,
                        part_max_used,
                        disk_read,
                        disk_write,
                        cpu_entitlement,
                        cpu_pool_idle,
                        cpu_used,
                        mem_total,
                        os_release,
                        os_name,
                        machine_type,
                        cpu_num,
                        cpu_speed,
                        swap_total,
                        boottime,
                        disk_total,
                        capped,
                        cpu_in_machine,
                        kernel64bit,
                        lpar,
                        lpar_name,
                        lpar_num,
                        oslevel,
                        serial_num,
                        smt,
                        splpar,
                        weight,
                        cpu_in_lpar,
                        cpu_in_pool};
                rowGangliaPerfDataRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowGangliaPerfDataRow);
                return rowGangliaPerfDataRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public GangliaPerfDataRow FindByIDIP_Addrtime_stamp(long ID, string IP_Addr, System.DateTime time_stamp) {
                return ((GangliaPerfDataRow)(this.Rows.Find(new object[] {
                            ID,
                            IP_Addr,
                            time_stamp})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                GangliaPerfDataDataTable cln = ((GangliaPerfDataDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new GangliaPerfDataDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal void InitVars() {
                this.columnID = base.Columns["ID"];
                this.columnIP_Addr = base.Columns["IP_Addr"];
                this.columntime_stamp = base.Columns["time_stamp"];
                this.columnload_one = base.Columns["load_one"];
                this.columnload_five = base.Columns["load_five"];
                this.columnload_fifteen = base.Columns["load_fifteen"];
                this.columnproc_run = base.Columns["proc_run"];
                this.columnproc_total = base.Columns["proc_total"];
                this.columndisk_free = base.Columns["disk_free"];
                this.columnswap_free = base.Columns["swap_free"];
                this.columnmem_cached = base.Columns["mem_cached"];
                this.columnmem_free = base.Columns["mem_free"];
                this.columnmem_buffers = base.Columns["mem_buffers"];
                this.columnmem_shared = base.Columns["mem_shared"];
                this.columnpkts_in = base.Columns["pkts_in"];
                this.columnpkts_out = base.Columns["pkts_out"];
                this.columnbytes_in = base.Columns["bytes_in"];
                this.columnbytes_out = base.Columns["bytes_out"];
                this.columncpu_aidle = base.Columns["cpu_aidle"];
                this.columncpu_user = base.Columns["cpu_user"];
                this.columncpu_nice = base.Columns["cpu_nice"];
                this.columncpu_idle = base.Columns["cpu_idle"];
                this.columncpu_system = base.Columns["cpu_system"];
                this.columncpu_wio = base.Columns["cpu_wio"];
                this.columnpart_max_used = base.Columns["part_max_used"];
                this.columndisk_read = base.Columns["disk_read"];
                this.columndisk_write = base.Columns["disk_write"];
                this.columncpu_entitlement = base.Columns["cpu_entitlement"];
                this.columncpu_pool_idle = base.Columns["cpu_pool_idle"];
                this.columncpu_used = base.Columns["cpu_used"];
                this.columnmem_total = base.Columns["mem_total"];
                this.columnos_release = base.Columns["os_release"];
                this.columnos_name = base.Columns["os_name"];
                this.columnmachine_type = base.Columns["machine_type"];
                this.columncpu_num = base.Columns["cpu_num"];
                this.columncpu_speed = base.Columns["cpu_speed"];
                this.columnswap_total = base.Columns["swap_total"];
                this.columnboottime = base.Columns["boottime"];
                this.columndisk_total = base.Columns["disk_total"];
                this.columncapped = base.Columns["capped"];
                this.columncpu_in_machine = base.Columns["cpu_in_machine"];
                this.columnkernel64bit = base.Columns["kernel64bit"];
                this.columnlpar = base.Columns["lpar"];
                this.columnlpar_name = base.Columns["lpar_name"];
                this.columnlpar_num = base.Columns["lpar_num"];
                this.columnoslevel = base.Columns["oslevel"];
                this.columnserial_num = base.Columns["serial_num"];
                this.columnsmt = base.Columns["smt"];
                this.columnsplpar = base.Columns["splpar"];
                this.columnweight = base.Columns["weight"];
                this.columncpu_in_lpar = base.Columns["cpu_in_lpar"];
                this.columncpu_in_pool = base.Columns["cpu_in_pool"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitClass() {
                this.columnID = new global::System.Data.DataColumn("ID", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                this.columnIP_Addr = new global::System.Data.DataColumn("IP_Addr", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIP_Addr);
                this.columntime_stamp = new global::System.Data.DataColumn("time_stamp", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columntime_stamp);
                this.columnload_one = new global::System.Data.DataColumn("load_one", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnload_one);
                this.columnload_five = new global::System.Data.DataColumn("load_five", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnload_five);
                this.columnload_fifteen = new global::System.Data.DataColumn("load_fifteen", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnload_fifteen);
                this.columnproc_run = new global::System.Data.DataColumn("proc_run", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnproc_run);
                this.columnproc_total = new global::System.Data.DataColumn("proc_total", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnproc_total);
                this.columndisk_free = new global::System.Data.DataColumn("disk_free", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndisk_free);
                this.columnswap_free = new global::System.Data.DataColumn("swap_free", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnswap_free);
                this.columnmem_cached = new global::System.Data.DataColumn("mem_cached", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmem_cached);
                this.columnmem_free = new global::System.Data.DataColumn("mem_free", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmem_free);
                this.columnmem_buffers = new global::System.Data.DataColumn("mem_buffers", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmem_buffers);
                this.columnmem_shared = new global::System.Data.DataColumn("mem_shared", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmem_shared);
                this.columnpkts_in = new global::System.Data.DataColumn("pkts_in", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnpkts_in);
                this.columnpkts_out = new global::System.Data.DataColumn("pkts_out", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnpkts_out);
                this.columnbytes_in = new global::System.Data.DataColumn("bytes_in", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbytes_in);
                this.columnbytes_out = new global::System.Data.DataColumn("bytes_out", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnbytes_out);
                this.columncpu_aidle = new global::System.Data.DataColumn("cpu_aidle", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_aidle);
                this.columncpu_user = new global::System.Data.DataColumn("cpu_user", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_user);
                this.columncpu_nice = new global::System.Data.DataColumn("cpu_nice", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_nice);
                this.columncpu_idle = new global::System.Data.DataColumn("cpu_idle", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_idle);
                this.columncpu_system = new global::System.Data.DataColumn("cpu_system", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_system);
                this.columncpu_wio = new global::System.Data.DataColumn("cpu_wio", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_wio);
                this.columnpart_max_used = new global::System.Data.DataColumn("part_max_used", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnpart_max_used);
                this.columndisk_read = new global::System.Data.DataColumn("disk_read", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndisk_read);
                this.columndisk_write = new global::System.Data.DataColumn("disk_write", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndisk_write);
                this.columncpu_entitlement = new global::System.Data.DataColumn("cpu_entitlement", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_entitlement);
                this.columncpu_pool_idle = new global::System.Data.DataColumn("cpu_pool_idle", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_pool_idle);
                this.columncpu_used = new global::System.Data.DataColumn("cpu_used", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_used);
                this.columnmem_total = new global::System.Data.DataColumn("mem_total", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmem_total);
                this.columnos_release = new global::System.Data.DataColumn("os_release", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnos_release);
                this.columnos_name = new global::System.Data.DataColumn("os_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnos_name);
                this.columnmachine_type = new global::System.Data.DataColumn("machine_type", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnmachine_type);
                this.columncpu_num = new global::System.Data.DataColumn("cpu_num", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_num);
                this.columncpu_speed = new global::System.Data.DataColumn("cpu_speed", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_speed);
                this.columnswap_total = new global::System.Data.DataColumn("swap_total", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnswap_total);
                this.columnboottime = new global::System.Data.DataColumn("boottime", typeof(long), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnboottime);
                this.columndisk_total = new global::System.Data.DataColumn("disk_total", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columndisk_total);
                this.columncapped = new global::System.Data.DataColumn("capped", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncapped);
                this.columncpu_in_machine = new global::System.Data.DataColumn("cpu_in_machine", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_in_machine);
                this.columnkernel64bit = new global::System.Data.DataColumn("kernel64bit", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnkernel64bit);
                this.columnlpar = new global::System.Data.DataColumn("lpar", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlpar);
                this.columnlpar_name = new global::System.Data.DataColumn("lpar_name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlpar_name);
                this.columnlpar_num = new global::System.Data.DataColumn("lpar_num", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnlpar_num);
                this.columnoslevel = new global::System.Data.DataColumn("oslevel", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnoslevel);
                this.columnserial_num = new global::System.Data.DataColumn("serial_num", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnserial_num);
                this.columnsmt = new global::System.Data.DataColumn("smt", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsmt);
                this.columnsplpar = new global::System.Data.DataColumn("splpar", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnsplpar);
                this.columnweight = new global::System.Data.DataColumn("weight", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnweight);
                this.columncpu_in_lpar = new global::System.Data.DataColumn("cpu_in_lpar", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_in_lpar);
                this.columncpu_in_pool = new global::System.Data.DataColumn("cpu_in_pool", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columncpu_in_pool);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnID,
                                this.columnIP_Addr,
                                this.columntime_stamp}, true));
                this.columnID.AllowDBNull = false;
                this.columnIP_Addr.AllowDBNull = false;
                this.columnIP_Addr.MaxLength = 15;
                this.columntime_stamp.AllowDBNull = false;
                this.columnos_release.MaxLength = 64;
                this.columnos_name.MaxLength = 64;
                this.columnmachine_type.MaxLength = 64;
                this.columncapped.MaxLength = 100;
                this.columnkernel64bit.MaxLength = 100;
                this.columnlpar.MaxLength = 100;
                this.columnlpar_name.MaxLength = 100;
                this.columnoslevel.MaxLength = 100;
                this.columnserial_num.MaxLength = 100;
                this.columnsmt.MaxLength = 100;
                this.columnsplpar.MaxLength = 100;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public GangliaPerfDataRow NewGangliaPerfDataRow() {
                return ((GangliaPerfDataRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GangliaPerfDataRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(GangliaPerfDataRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.GangliaPerfDataRowChanged != null)) {
                    this.GangliaPerfDataRowChanged(this, new GangliaPerfDataRowChangeEvent(((GangliaPerfDataRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.GangliaPerfDataRowChanging != null)) {
                    this.GangliaPerfDataRowChanging(this, new GangliaPerfDataRowChangeEvent(((GangliaPerfDataRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.GangliaPerfDataRowDeleted != null)) {
                    this.GangliaPerfDataRowDeleted(this, new GangliaPerfDataRowChangeEvent(((GangliaPerfDataRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.GangliaPerfDataRowDeleting != null)) {
                    this.GangliaPerfDataRowDeleting(this, new GangliaPerfDataRowChangeEvent(((GangliaPerfDataRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void RemoveGangliaPerfDataRow(GangliaPerfDataRow row) {
                this.Rows.Remove(row);
            }
        }
    }
}

#pragma warning restore 1591
