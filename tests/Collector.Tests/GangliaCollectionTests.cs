/*
 * Runs one Ganglia collection pass end to end. A loopback TCP server plays gmond and sends a fixed
 * XML document, and GangliaConnect reads it. The test keeps only one host's HOST element,
 * PerfData.xsl and Hosts.xsl turn it into PecansDataSet XML, an ID is added, and ReadXml loads
 * both results into the data set. A second test checks that Connect returns false with a message
 * when nothing listens or the daemon sends nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Xsl;
using Common;
using Xunit;

namespace Collector.Tests
{
    /// <summary>A Ganglia collection pass: gmond's XML through GangliaConnect, PerfData.xsl and Hosts.xsl into PecansDataSet.</summary>
    public class GangliaCollectionTests
    {
        /// <summary>
        /// Two hosts: node1 carries three metrics the performance table keeps and a heartbeat it
        /// does not; node2 exists only to be filtered out.
        /// </summary>
        const string Gmond =
            "<GANGLIA_XML VERSION=\"3.1.7\" SOURCE=\"gmond\"><CLUSTER NAME=\"lab\">" +
            "<HOST NAME=\"node1\" IP=\"10.0.0.5\">" +
            "<METRIC NAME=\"load_one\" VAL=\"0.5\" TYPE=\"float\"/><METRIC NAME=\"cpu_user\" VAL=\"12.5\" TYPE=\"float\"/>" +
            "<METRIC NAME=\"os_name\" VAL=\"Linux\" TYPE=\"string\"/><METRIC NAME=\"heartbeat\" VAL=\"20\" TYPE=\"uint32\"/>" +
            "</HOST>" +
            "<HOST NAME=\"node2\" IP=\"10.0.0.6\"><METRIC NAME=\"load_one\" VAL=\"3\" TYPE=\"float\"/></HOST>" +
            "</CLUSTER></GANGLIA_XML>";

        /// <summary>
        /// Applies a stylesheet copied beside the test assembly and parses its output; the stream
        /// is rewound to the start before Load, which would otherwise read from the end.
        /// </summary>
        static XmlDocument Transform(XmlDocument gmond, string stylesheet)
        {
            XslCompiledTransform xsl = new XslCompiledTransform();
            xsl.Load(Path.Combine(AppContext.BaseDirectory, stylesheet));
            MemoryStream stream = new MemoryStream();
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            xsl.Transform(gmond, null, writer);
            stream.Position = 0;
            XmlDocument result = new XmlDocument();
            result.Load(stream);
            return result;
        }

        static void Append(XmlDocument document, string parent, string name, string value)
        {
            foreach (XmlElement element in document.GetElementsByTagName(parent))
            {
                // The child is created in the data set's namespace, the same one the XML in
                // GangliaStoreTests uses, so ReadXml places it in that table's ID column.
                XmlElement child = document.CreateElement(name, "http://tempuri.org/PecansDataSet.xsd");
                child.InnerText = value;
                element.AppendChild(child);
            }
        }

        [Fact]
        public void GmondDocumentBecomesOnePerfRowAndOneHostRow()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task server = Task.Run(() =>
            {
                // Closing the client after the write ends the stream on the reading side.
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(Gmond);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                }
            });
            GangliaConnect connect = new GangliaConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            Assert.True(connect.Connect());
            server.Wait();
            listener.Stop();
            Assert.Equal(Gmond, connect.data);

            // As HostButton does: keep the HOST of this host's address, transform, then add what gmond lacks.
            XmlDocument gmond = new XmlDocument();
            gmond.LoadXml(connect.data);
            List<XmlElement> others = new List<XmlElement>();
            foreach (XmlElement host in gmond.GetElementsByTagName("HOST"))
            {
                if (host.GetAttribute("IP") != "10.0.0.5")
                    others.Add(host);
            }
            // Removed after the loop, because the list from GetElementsByTagName is live and
            // removing nodes while enumerating it would disturb the iteration.
            others.ForEach(host => host.ParentNode.RemoveChild(host));

            XmlDocument perf = Transform(gmond, "PerfData.xsl");
            foreach (XmlElement stamp in perf.GetElementsByTagName("time_stamp"))
                stamp.InnerText = "2014-05-06T14:37:00";
            Append(perf, "GangliaPerfData", "ID", "3");
            XmlDocument hosts = Transform(gmond, "Hosts.xsl");
            Append(hosts, "Host", "ID", "3");

            PecansDataSet dataSet = new PecansDataSet();
            dataSet.ReadXml(new XmlTextReader(new StringReader(perf.OuterXml)));
            dataSet.ReadXml(new XmlTextReader(new StringReader(hosts.OuterXml)));

            // Only node1's HOST was kept, so exactly one performance row and one host row are
            // expected.
            PecansDataSet.GangliaPerfDataRow row = Assert.Single(dataSet.GangliaPerfData);
            Assert.Equal("10.0.0.5", row["IP_Addr"]);
            Assert.Equal(0.5, row["load_one"]);
            Assert.Equal(12.5, row["cpu_user"]);
            Assert.Equal("Linux", row["os_name"]);
            // heartbeat is in gmond's XML but does not become a column of the table.
            Assert.False(dataSet.GangliaPerfData.Columns.Contains("heartbeat"));
            Assert.Equal("10.0.0.5", Assert.Single(dataSet.Host)["IP_Addr"]);
        }

        [Fact]
        public void PortWithoutListenerOrDataFails()
        {
            // A free port is taken and released at once, so the connect attempt finds no listener.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            GangliaConnect connect = new GangliaConnect("127.0.0.1", port);
            Assert.False(connect.Connect());
            Assert.False(string.IsNullOrEmpty(connect.exMessage));

            // A daemon that accepts, then closes without sending.
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() => listener.AcceptTcpClient().Close());
            connect = new GangliaConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // Connect runs on a task with a ten-second wait, so a hang fails the test instead of
            // blocking it.
            Task<bool> connecting = Task.Run(() => connect.Connect());
            Assert.True(connecting.Wait(10000));
            Assert.False(connecting.Result);
            Assert.False(string.IsNullOrEmpty(connect.exMessage));
            listener.Stop();
        }
    }
}
