using System;
using System.Data.SqlServerCe;
using Xunit;

namespace Collector.Tests
{
    /// <summary>Pecans.sdf as the start and HomePage's Reset Database use it.</summary>
    public class PecansDatabaseTests
    {
        // As SqlCeWrapper.CreateCollectionRecord does.
        static void CreateCollectionRecord(SqlCeConnection connection)
        {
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
                    Assert.Equal(2L, TestDatabase.Execute(connection, "SELECT MAX(ID) FROM Collection"));

                    // As HomePage's Reset Database sends them.
                    SqlCeCommand cmdTemp = new SqlCeCommand();
                    cmdTemp.Connection = connection;
                    foreach (string sql in new[] { "delete from Collection", "delete from CollectorInfo",
                        "alter table Collection alter column ID identity (1,1)", "insert into CollectorInfo (Version) values (1530)" })
                    {
                        cmdTemp.CommandText = sql;
                        cmdTemp.ExecuteNonQuery();
                    }
                }
                using (SqlCeEngine engine = new SqlCeEngine(database.ConnectionString))
                {
                    engine.Shrink();
                }

                using (SqlCeConnection connection = database.Open())
                {
                    CreateCollectionRecord(connection);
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

                DatabaseCreator.CreateIfMissing(database.Directory, "Pecans.sdf", "Pecans.sql");

                using (SqlCeConnection connection = database.Open())
                    Assert.Equal(1L, TestDatabase.Execute(connection, "SELECT COUNT(*) FROM Collection"));
            }
        }
    }
}
