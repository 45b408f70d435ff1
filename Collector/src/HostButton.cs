/*
 * Polls one host for Ganglia performance statistics and stores them in the local database through
 * SqlCeWrapper. EventInitialize arms a first pass. Each EventGetStatistics call waits, pings the
 * host, then pulls and filters the raw Ganglia XML in GetGangliaData, and dispatches idle, running
 * or error content to the UI thread. On the first pass after initialization a host record is
 * written via Hosts.xsl. Every successful pass writes a performance record via PerfData.xsl. The
 * string fields are volatile, so the collection thread sees the latest values written through the
 * properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Xsl;


namespace Collector
{
    public class HostButton : BaseButton
    {
        /// <summary>
        /// Set to true by EventInitialize and cleared only after the host record has been written,
        /// so host rows are written once per initialization.
        /// </summary>
        volatile bool m_bFirstPass;
        /// <summary>
        /// Used for the ping, the Ganglia connection, the DNS lookup and the NAME column of the
        /// host record.
        /// </summary>
        volatile string m_sHostName;
        /// <summary>
        /// Parsed with Convert.ToInt32 on every pass; a non-numeric value throws, and
        /// GetGangliaStatistics catches it as a failed pass.
        /// </summary>
        volatile string m_sGangliaPort;
        volatile string m_sVendor;
        volatile string m_sModel;
        /// <summary>
        /// Set by the DNS loop in GetGangliaData and compared with each HOST element's IP
        /// attribute.
        /// </summary>
        volatile string m_sIpAddr;

        /// <summary>
        /// Filled on the first pass with the column names of the GangliaPerfData table.
        /// </summary>
        ArrayList m_DataColumns;
        
        public string sHostName
        {
            get { return m_sHostName; } 
            set { m_sHostName = value; }
        }

        public string sGangliaPort
        {
            get { return m_sGangliaPort; }
            set { m_sGangliaPort = value; }
        }
        
        public string sVendor
        {
            get { return m_sVendor; }
            set { m_sVendor = value; }
        }

        public string sModel
        {
            get { return m_sModel; }
            set { m_sModel = value; }
        }
        
        public HostButton()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | HostButton::HostButton()");
        }
        
        /// <summary>
        /// Arms the next statistics pass as a first pass, shows idle content, then resets
        /// m_hEventInitialize.
        /// </summary>
        public override void EventInitialize()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | HostButton::EventInitialize()");

            // Makes the next GetGangliaData call write the host record again.
            m_bFirstPass = true;
            
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(IdleButtonContent));

            m_hEventInitialize.Reset();
        }
        
        /// <summary>
        /// Runs one collection pass and ends by resetting m_hEventGetStatistics whatever the
        /// outcome.
        /// </summary>
        public override void EventGetStatistics()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | HostButton::EventGetStatistics()");
            
            Thread.Sleep(m_nThreadDelay);
            
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(RunButtonContent));
            
            // The timestamp is taken before the ping, so it marks the start of the attempt rather
            // than when the data arrived.
            m_timeStamp = System.DateTime.Now;
            
            if (PingHost(m_sHostName))
            {
                // A false result covers a failed connection, a thrown exception and the case where
                // no HOST element matches the host's address.
                if (GetGangliaStatistics())
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(IdleButtonContent));
                }
                else
                {
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(ErrorButtonContent));
                }
            }
            else
            {
                LogLastError();
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(ErrorButtonContent));
            }

            m_hEventGetStatistics.Reset();
        }

        /// <summary>
        /// Wraps GetGangliaData so that any exception is prefixed with the method name, stored in
        /// m_sLastError, logged, and turned into a false result.
        /// </summary>
        bool GetGangliaStatistics()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | HostButton::GetGangliaStatistics()");

            try
            {
                return GetGangliaData();
            }
            catch (Exception ex)
            {
                m_sLastError = "GetGangliaStatistics() - " + ex.Message;
                LogLastError();
            }

            return false;
        }

        /// <summary>
        /// Returns true once data for the matching host has been transformed and handed to
        /// SqlCeWrapper.ReadXml. It returns false if the connection fails or no HOST element
        /// matches.
        /// </summary>
        bool GetGangliaData()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | HostButton::GetGangliaData()");

            GangliaConnect gconn = new GangliaConnect(m_sHostName, Convert.ToInt32(m_sGangliaPort));

            if (gconn.Connect())
            {
                XslCompiledTransform xslPerfData = new XslCompiledTransform();
                // The stylesheet is loaded from the application's base directory on every call.
                xslPerfData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"PerfData.xsl"));

                XmlDocument PerfXML = new XmlDocument();

                XmlDocument GangliaRawData = new XmlDocument();
                // With no resolver, external resources referenced by the received XML are not
                // fetched while it is parsed.
                GangliaRawData.XmlResolver = null;
                GangliaRawData.LoadXml(gconn.data);

                List<XmlElement> NodesToRemove = new List<XmlElement>();

                foreach (IPAddress address in Dns.GetHostAddresses(m_sHostName))
                {
                    m_sIpAddr = address.ToString();
                    if (m_sIpAddr.Contains('.'))
                    {
                        break;
                    }
                }

                // Matches are collected first and removed afterwards, because GetElementsByTagName
                // returns a live list that would skip nodes if changed during the loop.
                foreach (XmlElement element in GangliaRawData.GetElementsByTagName("HOST"))
                {
                    if (m_sIpAddr != element.GetAttribute("IP"))
                    {
                        NodesToRemove.Add(element);
                    }
                }

                foreach (XmlElement element in NodesToRemove)
                {
                    element.ParentNode.RemoveChild(element);
                }

                XmlNodeList xmlHosts = GangliaRawData.GetElementsByTagName("HOST");
                // Nothing is written when no HOST element carries the host's IP.
                if (xmlHosts.Count == 0)
                {
                    return false;
                }

                // m_bFirstPass is cleared only at the end of this block, so an exception here
                // leaves it set and the next pass retries the host record.
                if (m_bFirstPass)
                {
                    DataColumnCollection columns = SqlCeWrapper.GangliaPerfDataColumns;
                    m_DataColumns = new ArrayList();

                    foreach (DataColumn column in columns)
                    {
                        m_DataColumns.Add(column.ColumnName);
                    }
                   
                    XmlDocument Hosts = new XmlDocument();
                    XslCompiledTransform xslHosts = new XslCompiledTransform();

                    xslHosts.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Hosts.xsl"));

                    // The transform writes into memory. The stream is rewound to position 0 before
                    // loading, otherwise Load would start at the end and read nothing.
                    MemoryStream MS1 = new MemoryStream();
                    XmlTextWriter XTW1 = new XmlTextWriter(MS1, System.Text.Encoding.UTF8);        

                    xslHosts.Transform(GangliaRawData, null, XTW1);
                    MS1.Position = 0;
                    Hosts.Load(MS1);
                    XTW1.Close();

                    foreach (System.Xml.XmlElement host in Hosts.GetElementsByTagName("Host"))
                    {
                        // Every added element uses the dataset's namespace so that ReadXml maps it
                        // to the Host table's columns. Each Host gets the collection ID, the host
                        // name, empty RPE2_name, RPE2_val 0, report true, vendor and model.
                        XmlElement node = Hosts.CreateElement("ID", @"http://tempuri.org/PecansDataSet.xsd");
                        node.InnerText = m_lCollectionID.ToString();
                        host.AppendChild(node);

                        node = Hosts.CreateElement("NAME", @"http://tempuri.org/PecansDataSet.xsd");
                        node.InnerText = m_sHostName;
                        host.AppendChild(node);

                        node = Hosts.CreateElement("RPE2_name", @"http://tempuri.org/PecansDataSet.xsd");
                        node.InnerText = "";
                        host.AppendChild(node);

                        node = Hosts.CreateElement("RPE2_val", @"http://tempuri.org/PecansDataSet.xsd");
                        node.InnerText = "0";
                        host.AppendChild(node);

                        node = Hosts.CreateElement("report", @"http://tempuri.org/PecansDataSet.xsd");
                        node.InnerText = "true";
                        host.AppendChild(node);

                        node = Hosts.CreateElement("Vendor", @"http://tempuri.org/PecansDataSet.xsd");
                        node.InnerText = m_sVendor;
                        host.AppendChild(node);

                        node = Hosts.CreateElement("Model", @"http://tempuri.org/PecansDataSet.xsd");
                        node.InnerText = m_sModel;
                        host.AppendChild(node);
                    }

                    // The document is serialized to a string and merged into the dataset, then
                    // persisted by SqlCeWrapper.ReadXml.
                    XmlTextReader hostsReader = new XmlTextReader(new StringReader(Hosts.OuterXml));
                    SqlCeWrapper.ReadXml(hostsReader);

                    m_bFirstPass = false;
                }

                MemoryStream MS = new MemoryStream();
                XmlTextWriter XTW = new XmlTextWriter(MS, System.Text.Encoding.UTF8);        

                xslPerfData.Transform(GangliaRawData, null, XTW);
                MS.Position = 0;
                PerfXML.Load(MS);
                XTW.Close();

                // Tags each performance row with the current collection ID.
                foreach (System.Xml.XmlElement host in PerfXML.GetElementsByTagName("GangliaPerfData"))
                {
                    XmlElement node = PerfXML.CreateElement("ID", @"http://tempuri.org/PecansDataSet.xsd");
                    node.InnerText = m_lCollectionID.ToString();
                    host.AppendChild(node);
                }

                // Each time_stamp is replaced by the local time truncated to the minute, in
                // sortable form with the UTC offset. For example, 14:37:52 is written as
                // ...T14:37:00 followed by an offset such as +02:00.
                foreach (System.Xml.XmlElement time_stamp in PerfXML.GetElementsByTagName("time_stamp"))
                {
                    System.DateTime now = System.DateTime.Now;
                    System.DateTime stamp = new System.DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                    time_stamp.InnerText = String.Format("{0:s}{0:zzz}", stamp);
                }

                // Must run before the rows are read into the dataset, because it renames disk
                // counters into disk_read and disk_write elements.
                ConvertSolarisNodes(PerfXML);

                XmlNodeList cpuUser = PerfXML.GetElementsByTagName("cpu_user");
                XmlNodeList cpuSystem = PerfXML.GetElementsByTagName("cpu_system");

                // The busy value is the first cpu_user plus the first cpu_system, truncated by the
                // cast. For example, 12.7 + 3.6 = 16.3 becomes 16. If either element is missing,
                // the previous value is kept.
                if (cpuUser.Count > 0 && cpuSystem.Count > 0)
                {
                    m_nCpuBusy = (short)(Convert.ToDouble(cpuUser[0].InnerText) + Convert.ToDouble(cpuSystem[0].InnerText));
                }

                XmlTextReader Reader = new XmlTextReader(new StringReader(PerfXML.OuterXml));
                // A constraint violation, such as a duplicate key, is stored in m_sLastError
                // without logging, and the pass still returns true.
                try
                {
                    SqlCeWrapper.ReadXml(Reader);
                }
                catch (ConstraintException ex)
                {
                    m_sLastError = ex.Message;
                }               

                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the first bread_sec and the first bwrite_sec with disk_read and disk_write
        /// elements holding the value times 8, so 125 becomes 1000. The new elements are appended
        /// to the first GangliaPerfData element. The originals are removed even when no
        /// GangliaPerfData element exists to receive them.
        /// </summary>
        static void ConvertSolarisNodes(XmlDocument PerfXML)
        {
	        List<XmlElement> NodesToRemove = new List<XmlElement>();
	        List<XmlElement> NodesToAdd = new List<XmlElement>();

            // The loop exits after the first match, so only one bread_sec is converted.
            foreach (XmlElement node in PerfXML.GetElementsByTagName("bread_sec"))
	        {
	 	        XmlElement read = PerfXML.CreateElement("disk_read", @"http://tempuri.org/PecansDataSet.xsd");

		        double dValue = Convert.ToDouble(node.InnerText);
		        dValue = dValue * 8;
		        read.InnerText = dValue.ToString();

		        NodesToRemove.Add(node);
		        NodesToAdd.Add(read);
		
		        break;
	        }
	        foreach (XmlElement node in PerfXML.GetElementsByTagName("bwrite_sec"))
	        {
	 	        XmlElement write = PerfXML.CreateElement("disk_write", @"http://tempuri.org/PecansDataSet.xsd");

		        double dValue = Convert.ToDouble(node.InnerText);
		        dValue = dValue * 8;
		        write.InnerText = dValue.ToString();

		        NodesToRemove.Add(node);
		        NodesToAdd.Add(write);
		
		        break;
	        }

	        // Only the first GangliaPerfData element receives the new nodes.
	        foreach (XmlElement node in PerfXML.GetElementsByTagName("GangliaPerfData"))
	        {
		        foreach (XmlElement child in NodesToAdd)
		        {
			        node.AppendChild(child);
		        }

		        break;
	        }
	        // Removal happens after all the live-list loops have finished, so none of them is
	        // changed while it is being iterated.
	        foreach (XmlElement node in NodesToRemove)
	        {
		        node.ParentNode.RemoveChild(node);
	        }
        }
        
    }
}
