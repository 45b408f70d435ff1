/*
 * A button that, on each statistics signal, pings one VMware ESXi host, connects with the stored
 * credentials, and writes the host's performance figures to the local database through
 * SqlCeWrapper. EventInitialize arms a first pass. The next EventGetStatistics then also reads
 * fifteen host properties one by one and inserts a host row, and later passes insert only
 * performance rows. getPerf chooses the counters of interest, monitorPerformance queries their
 * samples over secsInSpan seconds, and getValues averages those samples into perfRow. Each outcome
 * is shown by posting Run, Idle or Error content to the UI thread, and failures are kept in
 * m_sLastError.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.Linq;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Management;
using System.Data.SqlServerCe;
using System.Security.Principal;

namespace Collector
{
    public class ESXIButton : BaseButton
    {
        /// <summary>
        /// Set by EventInitialize and cleared only after the host row is inserted, so a failed
        /// first pass reads the host properties again on the next pass.
        /// </summary>
        private volatile bool m_bFirstPass;
        private volatile string m_sHostName;
        private volatile string m_sUserName;
        private volatile string m_sPassWord;
        /// <summary>
        /// The entered vendor and model, used only as fallbacks when the host reports none.
        /// </summary>
        private volatile string m_sVendor;
        private volatile string m_sModel;
        /// <summary>
        /// Written by GetESXIData and stored in both the host row and the performance rows.
        /// </summary>
        private volatile string m_sIpAddr;
        private VimApi.PerfProviderSummary summary;
        /// <summary>
        /// Total MHz over all cores. It is computed on the pass that reads host properties and kept
        /// for later passes; getValues divides CPU samples by it.
        /// </summary>
        private double totalMhz;
        /// <summary>
        /// Taken from the connection on each pass; monitorPerformance uses it for the provider
        /// summary query.
        /// </summary>
        private VimApi.VimService service;
        private VimApi.ServiceContent sic;
        /// <summary>
        /// The performance manager and host references found in GetESXIData, reused by getPerf and
        /// monitorPerformance in the same pass.
        /// </summary>
        private VimApi.ManagedObjectReference perfMgr;
        private VimApi.ManagedObjectReference hostmor;
        /// <summary>
        /// Replaced by a new connection object on every pass.
        /// </summary>
        private ESXIConnect connect;
        // Each button keeps its own host and performance values.
        private hostColumns hostRow;
        /// <summary>
        /// A field keeps its value from an earlier pass when no matching series comes back, since
        /// only matched series overwrite fields.
        /// </summary>
        private perfColumns perfRow;

        public string sHostName
        {
            set { m_sHostName = value; }
            get { return m_sHostName; }
        }

        public string sUserName
        {
            set { m_sUserName = value; }
            get { return m_sUserName; }
        }

        public string sPassWord
        {
            set { m_sPassWord = value; }
            get { return m_sPassWord; }
        }

        public string sVendor
        {
            set { m_sVendor = value; }
            get { return m_sVendor; }
        }

        public string sModel
        {
            set { m_sModel = value; }
            get { return m_sModel; }
        }

        // Create a struct for each columns needed for the host table
        private struct hostColumns
        {
            public string CPUModel;
            public string VMmodel;
            public string Vendor;
            public string apiType;
            public Int64 MemSize;
            public double CpuMhz;
            public short NumCores;
            public short NumThreads;
            public string HostName;
            public int Port;
            public int NumHBAs;
            public int NumNICs;
            public short NumOSPkgs;
            public string TZName;
            public int TZOffSet;
        };

        // Create a struct for each columns needed for the performance table
        private struct perfColumns
        {
            public DateTime timestamp;
            public double cpuUsagePCT;
            public double memUsagePCT;
            public double dataRecvKBS;
            public double dataTransKBS;
            public double memOswapKBPS;
            public double memIswapKBPS;
            public double dskRateKBPS;
            public double dskReadPS;
            public double dskWritPS;
        };

        // Create span of time for the performance data
        public int secsInSpan = 300;

        //---------------------------------------------------------------------
        // CONSTRUCTOR
        //---------------------------------------------------------------------
        public ESXIButton()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | ESXIButton::ESXIButton()");
        }

        //---------------------------------------------------------------------
        // EVENT INITIALIZE
        //---------------------------------------------------------------------
        public override void EventInitialize()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | ESXIButton::EventInitializeConnection()");
            // The next statistics pass will read the host properties and insert a host row.
            m_bFirstPass = true;
            // Posted rather than invoked, because WPF properties may be changed only on the UI
            // thread; the worker carries on at once.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new BaseButton.NoArgDelegate(IdleButtonContent));
            // Cleared here so the worker's next WaitAny does not return this event again.
            m_hEventInitialize.Reset();
        }

        //---------------------------------------------------------------------
        // EVENT GET STATISTICS
        //---------------------------------------------------------------------
        public override void EventGetStatistics()
        {
            // Use this to stagger the calls to ESXi hosts
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | ESXIButton::EventGetStatistics()");
            // Blocks the worker for m_nThreadDelay ms before any network work.
            Thread.Sleep(this.m_nThreadDelay);

            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new BaseButton.NoArgDelegate(RunButtonContent));

            // Get timestamp for performance row
            DateTime dtNow = DateTime.Now;
            // Seconds and smaller units are dropped, so two passes in the same minute carry the
            // same timestamp. Example: 14:07:42.5 becomes 14:07:00. GetESXIData treats the
            // resulting ConstraintException as non-fatal.
            perfRow.timestamp = new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, dtNow.Minute, 0);

            // An unreachable host skips the connection attempt. PingHost has already set and
            // logged its own message, which the one below then replaces.
            if (PingHost(m_sHostName))
            {
                try
                {
                    // Exceptions that leave GetESXIData, for example from DNS or the performance
                    // queries, land in the catch below and show as an error.
                    if (GetESXIData())
                    {
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new BaseButton.NoArgDelegate(IdleButtonContent));
                    }
                    else
                    {
                        m_sLastError = "EventGetStatistics() - GetESXIData Failed";
                        LogLastError();
                        this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new BaseButton.NoArgDelegate(ErrorButtonContent));
                    }
                }
                catch (Exception ex)
                {
                    m_sLastError = "EventGetStatistics() - " + ex.Message;
                    LogLastError();
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new BaseButton.NoArgDelegate(ErrorButtonContent));
                }
            }
            else
            {
                m_sLastError = "EventGetStatistics() - Ping Failed";
                LogLastError();
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new BaseButton.NoArgDelegate(ErrorButtonContent));
            }

            // Reset only after the whole pass, so a GetStatistics call made while the pass ran is
            // cleared too rather than queued.
            m_hEventGetStatistics.Reset();
        }

        //---------------------------------------------------------------------
        // GET ESXI DATA
        //---------------------------------------------------------------------
        private bool GetESXIData()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | ESXIButton::GetESXIData()");

            //connect to the endpoint provided
            connect = new ESXIConnect(m_sHostName, m_sUserName, m_sPassWord);

            // A false connect skips everything, including the disconnect in the finally, and
            // reports failure.
            if (connect.cb.connect())
            {
                // The session is closed on every way out, so a failed pass leaves none open.
                try
                {
                    // GET IP AND CONNECTION INFORMATION
                    IPAddress[] ipAddress = Dns.GetHostAddresses(m_sHostName);
                    // Keeps the first address whose text contains a dot, which is IPv4 form. With
                    // none, the last address listed is kept; with an empty list, the value from
                    // the previous pass stays.
                    foreach (IPAddress ipItem in ipAddress)
                    {
                        m_sIpAddr = ipItem.ToString();
                        if (m_sIpAddr.Contains('.'))
                            break;
                    }

                    service = this.connect.cb.getConnection()._service;
                    sic = this.connect.cb.getConnection()._sic;

                    //get data from the HostSystem such as its name, which is either the IP, or hostname
                    perfMgr = sic.perfManager;
                    string hostname = null;
                    // Takes the first HostSystem reference found. A null result ends the pass as a
                    // failure.
                    hostmor = this.connect.cb.getServiceUtil().GetFirstDecendentMoRef(null, "HostSystem");
                    if (hostmor == null)
                    {
                        m_sLastError = "In GetESXIData, ESXIHost " + hostname + " not found";
                        LogLastError();
                        return false;
                    }

                    // Only get host data if on first pass
                    if (m_bFirstPass)
                    {
                        // Each property is fetched in its own call, so a failure can name the item
                        // index; the order here affects only that index.
                        string[] props = new string[15];
                        props[0] = "hardware.systemInfo.vendor";
                        props[1] = "config.product.apiType";
                        props[2] = "summary.config.name";
                        props[3] = "summary.config.port";
                        props[4] = "summary.hardware.cpuMhz";
                        props[5] = "summary.hardware.cpuModel";
                        props[6] = "summary.hardware.memorySize";
                        props[7] = "summary.hardware.model";
                        props[8] = "summary.hardware.numCpuCores";
                        props[9] = "summary.hardware.numCpuPkgs";
                        props[10] = "summary.hardware.numCpuThreads";
                        props[11] = "summary.hardware.numHBAs";
                        props[12] = "summary.hardware.numNics";
                        props[13] = "config.dateTimeInfo.timeZone.description";
                        props[14] = "config.dateTimeInfo.timeZone.gmtOffset";
                        for (int i = 0; i < props.Length; i++)
                        {
                            try
                            {
                                // Only the first object and its first property are read. An empty
                                // result throws, and the catch below handles it.
                                VimApi.ObjectContent[] hostps = this.connect.cb.getServiceUtil().GetObjectProperties(null, hostmor, new string[] { props[i] });
                                VimApi.ObjectContent p = hostps[0];
                                VimApi.DynamicProperty[] dps = p.propSet;
                                // The branch is chosen by how the returned property path ends.
                                // cpuModel is tested before the final model test, and the name
                                // test matches only summary.config.name, since no other requested
                                // path ends with "name".
                                if (dps[0].name.EndsWith("cpuModel"))
                                {
                                    hostRow.CPUModel = (string)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("vendor"))
                                {
                                    hostRow.Vendor = (string)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("memorySize"))
                                {
                                    // Unboxing needs the exact boxed type, so each cast must match
                                    // the type the service returns; a mismatch throws
                                    // InvalidCastException into the catch below.
                                    hostRow.MemSize = (Int64)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("cpuMhz"))
                                {
                                    // cpuMhz is unboxed as an int and widened to double.
                                    hostRow.CpuMhz = (int)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("numCpuCores"))
                                {
                                    hostRow.NumCores = (short)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("numCpuThreads"))
                                {
                                    hostRow.NumThreads = (short)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("name"))
                                {
                                    hostRow.HostName = (string)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("port"))
                                {
                                    hostRow.Port = (int)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("numHBAs"))
                                {
                                    hostRow.NumHBAs = (int)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("numNics"))
                                {
                                    hostRow.NumNICs = (int)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("numCpuPkgs"))
                                {
                                    hostRow.NumOSPkgs = (short)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("description"))
                                {
                                    hostRow.TZName = (string)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("gmtOffset"))
                                {
                                    hostRow.TZOffSet = (int)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("apiType"))
                                {
                                    hostRow.apiType = (string)dps[0].val;
                                }
                                else if (dps[0].name.EndsWith("model"))
                                {
                                    hostRow.VMmodel = (string)dps[0].val;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failed property ends the pass before the host row is
                                // written, leaving m_bFirstPass set.
                                m_sLastError = " ESXIHost Properties exception at item " + i + ", " + ex.Message;
                                LogLastError();
                                return false;
                            }
                        }
                        // The entered vendor and model fill in only when the host returned none;
                        // both "NotEntered" and null count as nothing entered.
                        if (hostRow.Vendor == null && m_sVendor != "NotEntered" && m_sVendor != null)
                        {
                            hostRow.Vendor = m_sVendor;
                        }

                        if (hostRow.VMmodel == null && m_sModel != "NotEntered" && m_sModel != null)
                        {
                            hostRow.VMmodel = m_sModel;
                        }
                        // Example: 8 cores at 2400 MHz give 19200 MHz, which getValues treats as
                        // 100% CPU.
                        totalMhz = (hostRow.NumCores * hostRow.CpuMhz);

                        try
                        {
                            Common.PecansDataSet.esxiHostRow dr = SqlCeWrapper.NewesxiHostRow();
                            dr.ID = m_lCollectionID;
                            dr.IP_ADDR = m_sIpAddr;
                            dr.CPUModel = hostRow.CPUModel;
                            dr.VMmodel = hostRow.VMmodel;
                            dr.Vendor = hostRow.Vendor;
                            dr.apiType = hostRow.apiType;
                            dr.MemSize = hostRow.MemSize;
                            dr.CPUMhz = hostRow.CpuMhz;
                            dr.NumCores = hostRow.NumCores;
                            dr.NumThreads = hostRow.NumThreads;
                            dr.HostName = hostRow.HostName;
                            dr.Port = hostRow.Port;
                            dr.NumHBAs = hostRow.NumHBAs;
                            dr.NumNICs = hostRow.NumNICs;
                            dr.NumOSPkgs = hostRow.NumOSPkgs;
                            dr.TZName = hostRow.TZName;
                            dr.TZOffset = hostRow.TZOffSet;
                            dr.report = true;
                            SqlCeWrapper.InsertNewRow(dr);
                        }
                        catch (SqlCeException)
                        {
                            // Only SqlCeException is handled here; other exceptions from building
                            // or inserting the row propagate to EventGetStatistics.
                            m_sLastError = "Error inserting into ESXi Host table ";
                            LogLastError();
                            return false;
                        }

                        // Cleared only after the host row is stored.
                        m_bFirstPass = false;
                    }

                    // Fills perfRow from the host's counters. Its exceptions pass through the
                    // finally to EventGetStatistics.
                    getPerf();

                    // FILL OUT PERFORMANCE ROW
                    try
                    {
                        Common.PecansDataSet.esxiPerfRow dr = SqlCeWrapper.NewesxiPerfRow();
                        dr.ID = m_lCollectionID;
                        dr.IP_ADDR = m_sIpAddr;
                        dr.timestamp = perfRow.timestamp;
                        dr.PctCPU = perfRow.cpuUsagePCT;
                        dr.PctMem = perfRow.memUsagePCT;
                        dr.RateRecvKBS = perfRow.dataRecvKBS;
                        dr.RateTranKBS = perfRow.dataTransKBS;
                        dr.RateMemSwapOut = perfRow.memOswapKBPS;
                        dr.RateMemSwapIn = perfRow.memIswapKBPS;
                        dr.RateDiskIO = perfRow.dskRateKBPS;
                        dr.RateDiskRd = perfRow.dskReadPS;
                        dr.RateDiskWrt = perfRow.dskWritPS;
                        SqlCeWrapper.InsertNewRow(dr);
                    }
                    catch (SqlCeException)
                    {
                        m_sLastError = "Error inserting into ESXI performance table ";
                        LogLastError();
                        return false;
                    }
                    catch (System.Data.ConstraintException ex)
                    {
                        // A timestamp that repeats an existing row is logged, but the pass still
                        // counts as a success.
                        m_sLastError = "Timestamp did not change" + ex.Message;
                        LogLastError();
                    }

                    return true;
                }
                finally
                {
                    //disconnect from the host
                    connect.cb.disConnect();
                }
            }
            return false;
        }

        private void getPerf()
        {
            //Get the Available Performance Metrics of the Host System and store it in qas
            VimApi.PerfCounterInfo[] perfCounters = (VimApi.PerfCounterInfo[])connect.cb.getServiceUtil().GetDynamicProperty(perfMgr, "perfCounter");
            // Asks which metrics are available over the last five minutes. This window only
            // chooses which metric IDs exist; the samples come from monitorPerformance.
            DateTime endTime = DateTime.Now;
            DateTime beginTime = endTime.AddMinutes(-(5));
            VimApi.PerfMetricId[] qas = connect.cb.getConnection()._service.QueryAvailablePerfMetric(perfMgr, hostmor, beginTime, false, endTime, false, 20, true);
            // mMetrics holds the metric IDs to query. counters maps each counter key to its info
            // so getValues can identify each returned series.
            ArrayList mMetrics = new ArrayList();
            Hashtable counters = new Hashtable();
            int metricCount = 0;
            // For each available metric, finds its counter definition. The break below stops at
            // the first definition with that key, whether or not the metric was kept.
            for (int j = 0; j < qas.Length; j++)
            {
                for (int i = 0; i < perfCounters.Length; i++)
                {
                    // The sys group is left out entirely.
                    if (perfCounters[i].key == qas[j].counterId && (!(perfCounters[i].groupInfo.key).Equals("sys")))
                    {
                        if ((perfCounters[i].groupInfo.key).Equals("cpu"))
                        {
                            if ((perfCounters[i].nameInfo.key).Equals("usagemhz"))
                            {
                                try
                                {
                                    // Hashtable.Add throws ArgumentException on a key that is
                                    // already present, and the empty catch then skips this metric.
                                    // So each counter is queried only for the first instance
                                    // listed.
                                    counters.Add(perfCounters[i].key, perfCounters[i]);
                                    mMetrics.Add(qas[j]);
                                    metricCount++;
                                }
                                catch (ArgumentException)
                                {
                                }
                            }
                        }
                        else if ((perfCounters[i].groupInfo.key).Equals("mem"))
                        {
                            if ((perfCounters[i].nameInfo.key).Equals("active") || (perfCounters[i].nameInfo.key).Equals("usage")
                                || (perfCounters[i].nameInfo.key).Equals("swapinRate") || (perfCounters[i].nameInfo.key).Equals("swapoutRate"))
                            {
                                try
                                {
                                    counters.Add(perfCounters[i].key, perfCounters[i]);
                                    mMetrics.Add(qas[j]);
                                    metricCount++;
                                }
                                catch (ArgumentException)
                                {
                                }
                            }
                        }
                        else if ((perfCounters[i].groupInfo.key).Equals("net"))
                        {
                            // ONLY RESRIVES METRICS FOR vmnic0
                            if (((perfCounters[i].nameInfo.key).Equals("received") || (perfCounters[i].nameInfo.key).Equals("transmitted")) && ((qas[j].instance).Equals("vmnic0")))
                            {
                                try
                                {
                                    counters.Add(perfCounters[i].key, perfCounters[i]);
                                    mMetrics.Add(qas[j]);
                                    metricCount++;
                                }
                                catch (ArgumentException)
                                {
                                }
                            }
                        }
                        else if ((perfCounters[i].groupInfo.key).Equals("disk"))
                        {
                            // Disk reads, writes and usage are kept; under the duplicate-key rule
                            // above, other disk instances of the same counter are dropped.
                            if ((perfCounters[i].nameInfo.key).Equals("numberRead") || (perfCounters[i].nameInfo.key).Equals("usage")
                                || (perfCounters[i].nameInfo.key).Equals("numberWrite"))
                            {
                                try
                                {
                                    counters.Add(perfCounters[i].key, perfCounters[i]);
                                    mMetrics.Add(qas[j]);
                                    metricCount++;
                                }
                                catch (ArgumentException)
                                {
                                }
                            }
                        }
                        break;
                    }
                }
            }
            monitorPerformance(perfMgr, hostmor, mMetrics, counters);
        }

        private void monitorPerformance(VimApi.ManagedObjectReference pmRef, VimApi.ManagedObjectReference hRef, ArrayList mMetrics, Hashtable counters)
        {
            // The query takes a typed array, so the metric IDs are copied out of the ArrayList.
            VimApi.PerfMetricId[] mIds = new VimApi.PerfMetricId[mMetrics.Count];
            for (int i = 0; i < mMetrics.Count; i++)
            {
                mIds[i] = ((VimApi.PerfMetricId)mMetrics[i]);
            }

            //get the performance data and load it into a hashtable
            summary = service.QueryPerfProviderSummary(pmRef, hRef);
            int refreshRate = summary.refreshRate;
            // Integer division. Example: a refresh rate of 20 s gives 300 / 20 = 15 samples. A
            // rate above secsInSpan gives 0, and a rate of 0 throws DivideByZeroException.
            int intervals = secsInSpan / refreshRate;
            VimApi.PerfQuerySpec qs = new VimApi.PerfQuerySpec();
            qs.entity = hRef;
            qs.maxSample = intervals;
            // The Specified flags make the serialized request include maxSample and intervalId;
            // without them those values are not sent.
            qs.maxSampleSpecified = true;
            qs.metricId = mIds;
            qs.intervalId = summary.refreshRate;
            qs.intervalIdSpecified = true;
            VimApi.PerfQuerySpec[] qSpecs = new VimApi.PerfQuerySpec[] { qs };
            VimApi.PerfEntityMetricBase[] pValues = this.connect.cb.getConnection()._service.QueryPerf(pmRef, qSpecs);

            // A null result leaves perfRow as it was, so the insert repeats the earlier values.
            if (pValues != null)
            {
                this.getValues(pValues, counters);
            }
        }

        private void getValues(VimApi.PerfEntityMetricBase[] values, Hashtable counters)
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Walks each entity's series; the cast assumes every entry is a PerfEntityMetric.
                VimApi.PerfMetricSeries[] vs = ((VimApi.PerfEntityMetric)values[i]).value;
                VimApi.PerfSampleInfo[] infos = ((VimApi.PerfEntityMetric)values[i]).sampleInfo;

                for (int j = 0; j < vs.Length; ++j)
                {
                    // A series whose counter getPerf did not keep finds no entry and is skipped,
                    // and so is any series that is not an integer series.
                    VimApi.PerfCounterInfo info = (VimApi.PerfCounterInfo)counters[vs[j].id.counterId];
                    if (info != null && vs[j].GetType().Name.Equals("PerfMetricIntSeries"))
                    {
                        VimApi.PerfMetricIntSeries val = (VimApi.PerfMetricIntSeries)vs[j];
                        long[] longs = val.value;
                        int len = longs.Length;

                        // Series are matched by the start of the counter's summary text, not by
                        // its key, so a counter whose description differs updates no field.
                        if (info.nameInfo.summary.StartsWith("CPU usage, as measured in megahertz") ||
                            info.nameInfo.summary.StartsWith("CPU usage in megahertz during the interval"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                // Each sample becomes a percentage of totalMhz. Example: samples
                                // of 4800 and 9600 against 19200 MHz give 25 and 50, which average
                                // to 37.5.
                                sum += (longs[k] / totalMhz) * 100;
                            }
                            // len is the number of samples returned, so a series with no samples
                            // gives 0/0, which is NaN.
                            perfRow.cpuUsagePCT = (sum / len);
                        }
                        else if (info.nameInfo.summary.StartsWith("Memory usage as percentage"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                // Each sample is divided by 100; for example, 4550 becomes 45.5.
                                sum += (longs[k] / 100d);
                            }
                            perfRow.memUsagePCT = (sum / len);
                        }
                        else if (info.nameInfo.summary.StartsWith("Average rate at which data was received"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                sum += longs[k];
                            }
                            // A plain mean of the samples, in the units the counter reports.
                            perfRow.dataRecvKBS = (sum / len);
                        }
                        else if (info.nameInfo.summary.StartsWith("Rate at which memory is being swapped from active memory"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                sum += longs[k];
                            }
                            perfRow.memOswapKBPS = (sum / len);
                        }
                        else if (info.nameInfo.summary.StartsWith("Aggregated disk I/O rate"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                sum += longs[k];
                            }
                            perfRow.dskRateKBPS = (sum / len);
                        }
                        else if (info.nameInfo.summary.StartsWith("Average rate at which data was transmitted"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                sum += longs[k];
                            }
                            perfRow.dataTransKBS = (sum / len);
                        }
                        else if (info.nameInfo.summary.StartsWith("Number of disk reads"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                sum += longs[k];
                            }
                            // Divided by the span in seconds rather than by the sample count,
                            // which turns the summed reads into a per-second rate. Example:
                            // samples summing to 600 give 600 / 300 = 2.
                            perfRow.dskReadPS = (sum / secsInSpan);
                        }
                        else if (info.nameInfo.summary.StartsWith("Number of disk writes"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                sum += longs[k];
                            }
                            // The same per-second conversion as for reads.
                            perfRow.dskWritPS = (sum / secsInSpan);
                        }
                        else if (info.nameInfo.summary.StartsWith("Rate at which memory is swapped from disk"))
                        {
                            double sum = 0;
                            for (int k = 0; k < len; k++)
                            {
                                sum += longs[k];
                            }
                            // Each match overwrites its field, so if several series match one
                            // prefix, the last one processed wins.
                            perfRow.memIswapKBPS = (sum / len);
                        }
                    }
                }
            }
        }
    }
}
