/*
 * Holds one SQL Server Compact connection and one typed PecansDataSet as static state shared by
 * every collector. Reading Instance runs the private constructor once, which opens the connection
 * and builds the dataset. The static methods use these fields directly, so Instance has to be
 * touched before they are called. Most members take _objLock, so dataset row creation, XML merges
 * and commands on the shared connection run one at a time. The Collection-table helpers create a
 * collection, find its ID, read and adjust its times and notes, or delete it.
 */
using System;
using System.Windows;
using System.Data;
using System.Data.SqlServerCe;
using System.Xml;
using Common;

namespace Collector
{
    public sealed class SqlCeWrapper
    {
        /// <summary>
        /// Built once during static initialization, with the database file Pecans.sdf in the
        /// directory held in the application resource sDataDirectory. This needs
        /// Application.Current to exist when the type is first used.
        /// </summary>
        private static SqlCeConnection _cnPecans = new SqlCeConnection(
                                                String.Format(@"Data Source={0}\Pecans.sdf;" + 
                                                "Password=YOUR_DB_PASSWORD;" +
                                                "Persist Security Info=False;Max Database Size=4091",
                                                Application.Current.Resources["sDataDirectory"]));

        /// <summary>
        /// Replaced entirely by ReDataSet; rows created from an earlier instance belong to the old
        /// dataset.
        /// </summary>
        private static PecansDataSet _dsPecans;
        /// <summary>
        /// A single lock that serializes dataset access and command execution across all collector
        /// threads.
        /// </summary>
        private static object _objLock = new object();

        // Lazy initialization
        private static readonly Lazy<SqlCeWrapper> lazy =
            new Lazy<SqlCeWrapper>(() => new SqlCeWrapper());

        public static SqlCeWrapper Instance { get { return lazy.Value; } }

        /// <summary>
        /// Opens the shared connection and builds the dataset. Any error is shown in a message box
        /// and swallowed, so the instance still exists, possibly with a closed connection and no
        /// dataset.
        /// </summary>
        SqlCeWrapper()
        {
            try
            {
                _cnPecans.Open();
                ReDataSet();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closes and disposes the static connection when the singleton instance is finalized.
        /// </summary>
        ~SqlCeWrapper()
        {
            try
            {
                _cnPecans.Close();
                _cnPecans.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Creates a fresh dataset and binds only the GangliaPerfData and Host table adapters to
        /// the shared connection. It does not take _objLock.
        /// </summary>
        public static void ReDataSet()
        {
            _dsPecans = new PecansDataSet();
            _dsPecans.ConstructGangliaPerfDataTableAdapter(_cnPecans);
            _dsPecans.ConstructHostTableAdapter(_cnPecans);
        }

        public static int InsertNewRow(DataRow row)
        {
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = _cnPecans;

            cmd.CommandText = "INSERT INTO " + row.Table.TableName;
            
            string sColumns = "( ";
            string sValues = "( ";

            foreach (DataColumn column in row.Table.Columns)
            {
                // Compares runtime types so that DBNull values are skipped and the database
                // applies its defaults for those columns.
                if (row[column.ColumnName].GetType() != DBNull.Value.GetType()) 
                {
                    sColumns += column.ColumnName + ", ";      
                    sValues += @"@" + column.ColumnName + ", ";
                    cmd.Parameters.AddWithValue("@" + column.ColumnName, row[column.ColumnName]);
                }
            }
            
            // Removes the trailing ", ". With no columns, "( " becomes "" plus " )", which is
            // length 2. That case fails the check below and returns -1 without executing.
            sColumns = sColumns.Remove(sColumns.Length - 2, 2) + " )";
            sValues = sValues.Remove(sValues.Length - 2, 2) + " )";
            
            cmd.CommandText += " " + sColumns + @" VALUES " + sValues;
            
            if (sColumns.Length > 2)
            {
                // Only execution is locked; building the command reads the caller's row without
                // the lock.
                lock (_objLock)
                {
                    return cmd.ExecuteNonQuery();

                }
            }
            else
            {
                return -1;
            }
        }
        
        /// <summary>
        /// DataTable.NewRow returns a detached row with the table's schema; the caller fills it in.
        /// The same pattern repeats for each table below.
        /// </summary>
        public static PecansDataSet.ErrorLogRow NewErrorLogRow()
        {
            lock (_objLock)
            {
                return _dsPecans.ErrorLog.NewErrorLogRow();

            }
        }

        internal static PecansDataSet.ComputerRow NewComputerRow()
        {
            lock (_objLock)
            {
                return _dsPecans.Computer.NewComputerRow();

            }
        }

        /// <summary>
        /// Read without the lock; HostButton copies the column names on its first pass.
        /// </summary>
        public static DataColumnCollection GangliaPerfDataColumns
        {
            get { return _dsPecans.GangliaPerfData.Columns; }
        }
        
        /// <summary>
        /// Merges XML whose elements use the dataset namespace into the matching tables, then calls
        /// UpdateAll. Both steps run under one lock so that merges from different hosts do not
        /// interleave.
        /// </summary>
        internal static void ReadXml(XmlTextReader Reader)
        {
            lock (_objLock)
            {
                _dsPecans.ReadXml(Reader);
                _dsPecans.UpdateAll();

            }
        }
        
        internal static PecansDataSet.ProcessorRow NewProcessorRow()
        {
            lock (_objLock)
            {
                return _dsPecans.Processor.NewProcessorRow();

            }
        }

        internal static PecansDataSet.WindowsPerfDataRow NewWindowsPerfDataRow()
        {
            lock (_objLock)
            {
                return _dsPecans.WindowsPerfData.NewWindowsPerfDataRow();

            }
        }

        internal static PecansDataSet.MemoryRow NewMemoryRow()
        {
            lock (_objLock)
            {
                return _dsPecans.Memory.NewMemoryRow();

            }
        }

        internal static PecansDataSet.LogicalDiskRow NewLogicalDiskRow()
        {
            lock (_objLock)
            {
                return _dsPecans.LogicalDisk.NewLogicalDiskRow();

            }
        }

        internal static PecansDataSet.WindowsProcRawDataRow NewWindowsProcRawDataRow()
        {
            lock (_objLock)
            {
                return _dsPecans.WindowsProcRawData.NewWindowsProcRawDataRow();

            }
        }

        internal static PecansDataSet.esxiHostRow NewesxiHostRow()
        {
            lock (_objLock)
            {
                return _dsPecans.esxiHost.NewesxiHostRow();

            }
        }

        internal static PecansDataSet.esxiPerfRow NewesxiPerfRow()
        {
            lock (_objLock)
            {
                return _dsPecans.esxiPerf.NewesxiPerfRow();

            }
        }

        internal static PecansDataSet.ContactRow NewContactRow()
        {
            lock (_objLock)
            {
                return _dsPecans.Contact.NewContactRow();

            }
        }

        /// <summary>
        /// Starts a collection with start and end both set to now and empty notes. The ID is
        /// assigned by the database and can be read back with GetCollectionID.
        /// </summary>
        internal static void CreateCollectionRecord()
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;

                cmd.CommandText = "INSERT INTO Collection ( StartTime, EndTime, Notes ) " +
                    "VALUES ( @StartTime, @EndTime, @Notes )";
                cmd.Parameters.AddWithValue("@StartTime", System.DateTime.Now);
                cmd.Parameters.AddWithValue("@EndTime", System.DateTime.Now);
                cmd.Parameters.AddWithValue("@Notes", String.Empty);

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the highest Collection ID. On an empty table MAX yields DBNull, which is
        /// returned as 0.
        /// </summary>
        internal static long GetCollectionID()
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;
                cmd.CommandText = "SELECT MAX(ID) FROM Collection";

                Object obj = cmd.ExecuteScalar();
                if (obj.GetType() == DBNull.Value.GetType())
                {
                    return 0;
                }
                else
                {
                    return Convert.ToInt64(obj);
                }
            }
        }

        /// <summary>
        /// Expects a Collection row with this ID, since column 0 is read after Read without
        /// checking its result. The same applies to GetStartTime and GetNotes.
        /// </summary>
        internal static DateTime GetEndTime(long lCollectionID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;
                cmd.CommandText = "SELECT EndTime FROM Collection WHERE ID = " + lCollectionID;

                SqlCeDataReader reader = cmd.ExecuteReader();

                reader.Read();
                DateTime ret = reader.GetDateTime(0);
                reader.Close();

                return ret;
            }

        }

        internal static DateTime GetStartTime(long lCollectionID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;
                cmd.CommandText = "SELECT StartTime FROM Collection WHERE ID = " + lCollectionID;

                SqlCeDataReader reader = cmd.ExecuteReader();

                reader.Read();
                DateTime ret = reader.GetDateTime(0);
                reader.Close();

                return ret;
            }

        }

        internal static string GetNotes(long lCollectionID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;
                cmd.CommandText = "SELECT Notes FROM Collection WHERE ID = " + lCollectionID;

                SqlCeDataReader reader = cmd.ExecuteReader();

                reader.Read();
                string ret = reader.GetString(0);
                reader.Close();

                return ret;
            }

        }

        /// <summary>
        /// Moves the collection's end time to now.
        /// </summary>
        internal static void UpdateEndTime(long lCollectionID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;

                cmd.CommandText = "UPDATE Collection SET EndTime = @EndTime WHERE ID = " + lCollectionID;
                cmd.Parameters.AddWithValue("@EndTime", System.DateTime.Now);

                cmd.ExecuteNonQuery();
            }
        }

        internal static PecansDataSet.nmonPerfRow NewnmonPerfRow()
        {
            lock (_objLock)
            {
                return _dsPecans.nmonPerf.NewnmonPerfRow();

            }
        }

        internal static PecansDataSet.nmonHostRow NewnmonHostRow()
        {
            lock (_objLock)
            {
                return _dsPecans.nmonHost.NewnmonHostRow();

            }
        }

        internal static void DeleteCollectionID(long lCollectionID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;

                cmd.CommandText = "DELETE FROM Collection WHERE ID = " + lCollectionID;

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sets both bounds of the collection, for example from nmonPerfMinTimeStamp and
        /// nmonPerfMaxTimeStamp.
        /// </summary>
        internal static void UpdateCollection(long lCollectionID, DateTime minDT, DateTime maxDT)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;

                cmd.CommandText = "UPDATE Collection SET EndTime = @EndTime, StartTime = @StartTime WHERE ID = " + lCollectionID;
                cmd.Parameters.AddWithValue("@EndTime", maxDT);
                cmd.Parameters.AddWithValue("@StartTime", minDT);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns a detached nmonHost row filled from the first matching database record, or null
        /// when none matches. Only non-null columns are copied, by name, so the other columns keep
        /// their defaults. A null IP is searched as an empty string.
        /// </summary>
        internal static PecansDataSet.nmonHostRow FindByIP_ADDRID(String IP_ADDR, long ID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;
                cmd.CommandText = "SELECT * FROM nmonHost WHERE IP_ADDR = @IP_ADDR AND ID = " + ID;
                cmd.Parameters.AddWithValue("@IP_ADDR", IP_ADDR ?? String.Empty);

                var reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    var row = _dsPecans.nmonHost.NewnmonHostRow();


                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (!reader.IsDBNull(i))
                        {
                            row[reader.GetName(i)] = reader[i];
                        }
                    }

                    reader.Close();
                    return row;
                }
                else
                {
                    reader.Close();
                    return null;
                }
            }
        }

        /// <summary>
        /// Needs at least one nmonPerf row for the collection, because MIN over no rows is NULL and
        /// GetDateTime cannot read it. nmonPerfMaxTimeStamp has the same requirement.
        /// </summary>
        internal static DateTime nmonPerfMinTimeStamp(Int64 lCollectionID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;
                cmd.CommandText = "SELECT MIN(timestamp) FROM nmonPerf WHERE ID = " + lCollectionID;

                SqlCeDataReader reader = cmd.ExecuteReader();

                reader.Read();
                DateTime ret = reader.GetDateTime(0);
                reader.Close();

                return ret;
            }
        }

        internal static DateTime nmonPerfMaxTimeStamp(Int64 lCollectionID)
        {
            lock (_objLock)
            {
                SqlCeCommand cmd = new SqlCeCommand();
                cmd.Connection = _cnPecans;
                cmd.CommandText = "SELECT MAX(timestamp) FROM nmonPerf WHERE ID = " + lCollectionID;

                SqlCeDataReader reader = cmd.ExecuteReader();

                reader.Read();
                DateTime ret = reader.GetDateTime(0);
                reader.Close();

                return ret;
            }
        }
    }
}
