/*
 * Checks Pecans.sdf as the collector's start and its Reset Database command use it, with each test
 * on a fresh database from TestDatabase. The reset test adds collection records, runs the reset
 * statements, shrinks the file, and checks that IDs restart and the version row remains. Another
 * test shows that creating the database again leaves an existing file alone. The last writes one
 * nmon sample twice and expects the database to refuse the second.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using Common;
using Xunit;

namespace Collector.Tests
{
    /// <summary>Pecans.sdf as the start and HomePage's Reset Database use it.</summary>
    public class PecansDatabaseTests
    {
        // As SqlCeWrapper.CreateCollectionRecord does.
        static void CreateCollectionRecord(SqlCeConnection connection)
        {
            // Both times are the current time and Notes is empty; ID is not supplied, so the
            // database assigns it.
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = connection;
            cmd.CommandText = "INSERT INTO Collection ( StartTime, EndTime, Notes ) VALUES ( @StartTime, @EndTime, @Notes )";
            cmd.Parameters.AddWithValue("@StartTime", DateTime.Now);
            cmd.Parameters.AddWithValue("@EndTime", DateTime.Now);
            cmd.Parameters.AddWithValue("@Notes", String.Empty);
            cmd.ExecuteNonQuery();
        }

        [Fact]
        public void ResetRestartsCollectionIdsAndKeepsTheVersionRow()
        {
            using (TestDatabase database = new TestDatabase("Pecans.sdf", "Pecans.sql"))
            {
                using (SqlCeConnection connection = database.Open())
                {
                    CreateCollectionRecord(connection);
                    CreateCollectionRecord(connection);
                    // Two inserts into a new table give IDs 1 and 2.
                    Assert.Equal(2L, TestDatabase.Execute(connection, "SELECT MAX(ID) FROM Collection"));

                    // As HomePage's Reset Database sends them.
                    SqlCeCommand cmdTemp = new SqlCeCommand();
                    cmdTemp.Connection = connection;
                    // The deletes empty both tables, the ALTER restarts Collection's ID identity
                    // at 1 with step 1, and a single version row is written back.
                    foreach (string sql in new[] { "delete from Collection", "delete from CollectorInfo",
                        "alter table Collection alter column ID identity (1,1)", "insert into CollectorInfo (Version) values (1530)" })
                    {
                        cmdTemp.CommandText = sql;
                        cmdTemp.ExecuteNonQuery();
                    }
                }
                // Shrink runs after the first connection has been closed by its using block.
                using (SqlCeEngine engine = new SqlCeEngine(database.ConnectionString))
                {
                    engine.Shrink();
                }

                using (SqlCeConnection connection = database.Open())
                {
                    CreateCollectionRecord(connection);
                    // With the identity reseeded, the first record after the reset gets ID 1 even
                    // though IDs 1 and 2 were used before.
                    Assert.Equal(1L, TestDatabase.Execute(connection, "SELECT MAX(ID) FROM Collection"));
                    Assert.Equal(1530L, TestDatabase.Execute(connection, "SELECT Version FROM CollectorInfo"));
                }
            }
        }

        [Fact]
        public void StartKeepsAnExistingDatabase()
        {
            using (TestDatabase database = new TestDatabase("Pecans.sdf", "Pecans.sql"))
            {
                using (SqlCeConnection connection = database.Open())
                    CreateCollectionRecord(connection);

                // The file already exists, so the record written above must survive.
                DatabaseCreator.CreateIfMissing(database.Directory, "Pecans.sdf", "Pecans.sql");

                using (SqlCeConnection connection = database.Open())
                    Assert.Equal(1L, TestDatabase.Execute(connection, "SELECT COUNT(*) FROM Collection"));
            }
        }

        // As SqlCeWrapper.InsertNewRow writes a row: its non-null columns, as parameters.
        static void InsertNewRow(SqlCeConnection connection, DataRow row)
        {
            SqlCeCommand cmd = new SqlCeCommand();
            cmd.Connection = connection;
            // Columns holding DBNull are left out of the statement entirely. A row with only ID,
            // IP_ADDR, timestamp and cpu_user set, and every other column DBNull, gives an INSERT
            // INTO nmonPerf naming just those four columns, in the table's column order, with
            // matching @ parameters.
            string sColumns = "";
            string sValues = "";
            foreach (DataColumn column in row.Table.Columns)
            {
                if (row[column.ColumnName] != DBNull.Value)
                {
                    sColumns += (sColumns.Length == 0 ? "" : ", ") + column.ColumnName;
                    sValues += (sValues.Length == 0 ? "" : ", ") + "@" + column.ColumnName;
                    cmd.Parameters.AddWithValue("@" + column.ColumnName, row[column.ColumnName]);
                }
            }
            cmd.CommandText = "INSERT INTO " + row.Table.TableName + " ( " + sColumns + " ) VALUES ( " + sValues + " )";
            cmd.ExecuteNonQuery();
        }

        [Fact]
        public void ReprocessedNmonSampleIsRefused()
        {
            using (TestDatabase database = new TestDatabase("Pecans.sdf", "Pecans.sql"))
            using (SqlCeConnection connection = database.Open())
            {
                PecansDataSet.nmonPerfRow sample = new PecansDataSet().nmonPerf.NewnmonPerfRow();
                sample.ID = 1;
                sample.IP_ADDR = "10.0.0.5";
                sample.timestamp = new DateTime(2026, 12, 13, 18, 15, 0);
                sample.cpu_user = 12.5f;
                InsertNewRow(connection, sample);

                // The same row with the same values is inserted again, and the database raises
                // SqlCeException.
                Assert.Throws<SqlCeException>(() => InsertNewRow(connection, sample));
            }
        }
    }
}
