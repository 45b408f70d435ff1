/*
 * Stores Ganglia XML the way the collector does. Rows read into PecansDataSet go to the database
 * through table adapters bound to a test database's connection, and are then checked with SQL. A
 * repeated row is refused and leaves the stored rows as they were.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using System.Xml;
using Common;
using Xunit;

namespace Collector.Tests
{
    /// <summary>The Ganglia store path as SqlCeWrapper runs it: ReadXml, then UpdateAll on its connection.</summary>
    public class GangliaStoreTests
    {
        const string Head = "<PecansDataSet xmlns='http://tempuri.org/PecansDataSet.xsd'>";
        const string Row1 = "<GangliaPerfData><IP_Addr>10.0.0.5</IP_Addr><time_stamp>2014-05-06T14:37:00</time_stamp><cpu_user>12.5</cpu_user><ID>7</ID></GangliaPerfData>";
        const string Perf = Head + Row1 +
            "<GangliaPerfData><IP_Addr>10.0.0.5</IP_Addr><time_stamp>2014-05-06T14:42:00</time_stamp><cpu_user>20</cpu_user><ID>7</ID></GangliaPerfData>" +
            "<Host><IP_Addr>10.0.0.5</IP_Addr><ID>7</ID><NAME>node1</NAME><RPE2_name></RPE2_name><RPE2_val>0</RPE2_val><report>true</report><Vendor>V</Vendor><Model>M</Model></Host>" +
            "</PecansDataSet>";

        /// <summary>
        /// Reads the XML into the data set, then UpdateAll writes the pending rows through the
        /// adapters, which the test constructs on its connection beforehand.
        /// </summary>
        static void ReadXml(PecansDataSet dataSet, string xml)
        {
            dataSet.ReadXml(new XmlTextReader(new StringReader(xml)));
            dataSet.UpdateAll();
        }

        [Fact]
        public void ReadXmlRowsAreStoredAndARepeatedKeyIsRefused()
        {
            using (TestDatabase database = new TestDatabase("Pecans.sdf", "Pecans.sql"))
            using (SqlCeConnection connection = database.Open())
            {
                PecansDataSet dataSet = new PecansDataSet();
                dataSet.ConstructGangliaPerfDataTableAdapter(connection);
                dataSet.ConstructHostTableAdapter(connection);

                ReadXml(dataSet, Perf);

                // The two performance rows hold cpu_user 12.5 and 20, so the sum is 32.5.
                Assert.Equal(32.5, Convert.ToDouble(TestDatabase.Execute(connection, "SELECT SUM(cpu_user) FROM GangliaPerfData")));
                Assert.Equal(2L, TestDatabase.Execute(connection, "SELECT COUNT(*) FROM GangliaPerfData"));
                Assert.Equal("node1", TestDatabase.Execute(connection, "SELECT NAME FROM Host"));
                SqlCeCommand command = new SqlCeCommand();
                command.Connection = connection;
                command.CommandText = "SELECT MAX(time_stamp) FROM GangliaPerfData";
                // Read through a data reader so GetDateTime can check that the latest time_stamp
                // came back as a date.
                SqlCeDataReader reader = command.ExecuteReader();
                Assert.True(reader.Read());
                Assert.Equal(new DateTime(2014, 5, 6, 14, 42, 0), reader.GetDateTime(0));
                reader.Close();

                // Row1 again fails with ConstraintException, and the count staying at 2 shows
                // nothing from that pass reached the table.
                Assert.Throws<ConstraintException>(() => ReadXml(dataSet, Head + Row1 + "</PecansDataSet>"));
                Assert.Equal(2L, TestDatabase.Execute(connection, "SELECT COUNT(*) FROM GangliaPerfData"));
            }
        }
    }
}
