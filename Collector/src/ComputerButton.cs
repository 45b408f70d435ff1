/*
 * Polls one Windows computer over WMI and writes what it finds into PecansDataSet rows through
 * SqlCeWrapper, while posting busy, idle or error states to the button through its Dispatcher.
 * EventInitialize clears the counter baselines and decides whether the target is the local
 * machine. The first reachable EventGetStatistics call records the computer, operating system,
 * processor, memory and disk inventory and takes baseline samples of the raw performance classes.
 * Later polls re-read those counters, turn the change since the stored baseline into percentages
 * or per-second rates, insert one WindowsPerfData row plus one row per process, and keep the new
 * readings as the next baseline. Typed GetResult and ConvertTo helpers turn WMI properties and
 * doubles into numbers, logging failures and returning zero or empty instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Windows.Threading;
using Common;

namespace Collector
{
    /// <summary>
    /// Holds one target computer's name plus the flags and raw-counter baselines that link one poll
    /// to the next. EventInitialize must run before the first EventGetStatistics, because it zeroes
    /// the baselines, sets the local-machine test and clears the initialization flags that decide
    /// whether a poll initializes or samples. Every query method attaches the remote scope only
    /// when m_bLocalComputer is false, so that field steers where all WMI work goes.
    /// </summary>
    public class ComputerButton : BaseButton
    {
        /// <summary>
        /// Filled by GetWin32ComputerSystem and copied into the Name and Domain columns of every
        /// row this class inserts. EventGetStatistics builds those rows only after
        /// m_bComputerInitialized is true, which needs that read to have succeeded, so both strings
        /// are set by the time any row uses them.
        /// </summary>
        private volatile string             m_sWin32ComputerSystemName;
        private volatile string             m_sWin32ComputerSystemDomain;
        /// <summary>
        /// The target as supplied through sComputerName. The code treats it as the \\NAME form:
        /// EventInitialize compares it with the \\NAME string from GetLocalComputerName,
        /// EventGetStatistics appends \root\cimv2 to it for the WMI path, and the ping gets it with
        /// the backslashes removed.
        /// </summary>
        private volatile string             m_sComputerName;
        /// <summary>
        /// True when the target is this machine; every query then keeps its searcher's default
        /// local scope and ignores the ManagementScope built for the poll. When false, the scope
        /// pointing at the remote namespace is attached to each searcher before Get runs.
        /// </summary>
        private volatile bool               m_bLocalComputer;
        /// <summary>
        /// Set only by InitializeComputer once both the computer-system and operating-system reads
        /// succeed and the computer row has been inserted. While false, each reachable poll goes
        /// through the initialization branch and retries the inventory instead of sampling
        /// performance counters.
        /// </summary>
        private volatile bool               m_bComputerInitialized;
        /// <summary>
        /// Success flags of the two inventory reads. InitializeComputer tries again only while both
        /// are false, and its failure path resets both, so a half success is never kept and the
        /// next attempt repeats both reads on a new row.
        /// </summary>
        private volatile bool               m_bWin32ComputerSystem;
        private volatile bool               m_bWin32OperatingSystem;
        /// <summary>
        /// Results of the processor, memory and disk inventory queries run by GetHardwareInfo. Each
        /// is the return value of its reader, so true means the query ran, not that any instance
        /// was found.
        /// </summary>
        private volatile bool               m_bWin32Processor;
        private volatile bool               m_bWin32PhysicalMemory;
        private volatile bool               m_bWin32LogicalDisk;
        /// <summary>
        /// Per-class readiness flags for the raw performance classes, set during InitializeWMI.
        /// Each Get reader returns false without querying while its flag is false, so a class that
        /// could not be read at initialization, for example one missing on the target, is skipped
        /// on every later poll until InitializeWMI runs again.
        /// </summary>
        private volatile bool               m_bWin32PerfRawDataPerfOSProcessor;
        private volatile bool               m_bWin32PerfRawDataPerfOSMemory;
        private volatile bool               m_bWin32PerfRawDataPerfDiskLogicalDisk;
        private volatile bool               m_bWin32PerfRawDataTcpipNetworkInterface;
        private volatile bool               m_bWin32PerfRawDataPerfProcProcess;
        private volatile bool               m_bWin32_PerfRawData_vmGuestLib_VCPU;
        private volatile bool               m_bWin32_PerfRawData_vmGuestLib_VMEM;
        /// <summary>
        /// Last raw reading of each counter, kept as the baseline for the next poll; every rate and
        /// busy percentage comes from the new reading minus one of these. C# does not allow
        /// volatile on ulong fields, so unlike the flags above these are plain fields.
        /// </summary>
        private ulong               m_ulPercentProcessorTime;
        private ulong               m_ulPageReadsPerSec;
        private ulong               m_ulPageWritesPerSec;
        private ulong               m_ulPagesInputPerSec;
        private ulong               m_ulPagesOutputPerSec;
        /// <summary>
        /// PercentDiskTime and PercentDiskTime_Base are kept as a pair read from one instance,
        /// because disk busy percent is the change in the first divided by the change in the
        /// second; baselines from different samples would give a meaningless ratio.
        /// </summary>
        private ulong               m_ulPercentDiskTime;
        private ulong               m_ulPercentDiskTimeBase;
        private ulong               m_ulDiskTransfersPerSec;
        private ulong               m_ulDiskReadsPerSec;
        private ulong               m_ulDiskWritesPerSec;
        private ulong               m_ulDiskBytesPerSec;
        private ulong               m_ulDiskReadBytesPerSec;
        private ulong               m_ulDiskWriteBytesPerSec;
        private ulong               m_ulAvgDiskQueueLength;
        /// <summary>
        /// Network baselines are sums over every network interface instance, matching how
        /// GetWin32PerfRawDataTcpipNetworkInterface sums each new sample. Both sides of every delta
        /// must be summed the same way, or the subtraction compares a total with a single
        /// interface.
        /// </summary>
        private ulong               m_ulNetBytesTotalPerSec;
        private ulong               m_ulNetBytesSentPerSec;
        private ulong               m_ulNetBytesReceivedPerSec;
        private ulong               m_ulNetPacketsTotalPerSec;
        private ulong               m_ulNetPacketsSentPerSec;
        private ulong               m_ulNetPacketsReceivedPerSec;
        /// <summary>
        /// Timestamp_Sys100NS of the sample each baseline group came from, kept per group because
        /// each class is read by its own query at a slightly different moment. Elapsed seconds for
        /// a rate are the new timestamp minus this one, divided by Frequency_Sys100NS.
        /// </summary>
        private ulong               m_ulTimeStampProcessor;
        private ulong               m_ulTimeStampMemory;
        private ulong               m_ulTimeStampDisk;
        private ulong               m_ulTimeStampNet;

        /// <summary>
        /// Reads and writes the target name without any checks. Set it before EventInitialize,
        /// which is where the local-machine test reads it. EventGetStatistics strips backslashes
        /// for the ping and appends \root\cimv2 for WMI, so \\SERVER1 pings SERVER1 and connects to
        /// \\SERVER1\root\cimv2.
        /// </summary>
        public string sComputerName
        {
            get { return m_sComputerName; }
            set { m_sComputerName = value; }
        }
      
        /// <summary>
        /// Does nothing; fields keep their default values (false, 0 and null) until EventInitialize
        /// sets up the polling state.
        /// </summary>
        public ComputerButton()
        {
            
        }

        /// <summary>
        /// Resets the button for a new collection: clears the inventory and performance flags and
        /// every counter baseline, decides whether the target is local, clears m_bWMIInitialized so
        /// the next reachable poll runs both initialization steps, marks the CPU reading as
        /// unknown, and queues the idle display. Because m_bComputerInitialized is cleared too, the
        /// inventory rows are inserted again after each call.
        /// </summary>
        public override void EventInitialize()
        {
            // Each method starts with a Trace line carrying the managed thread id, which shows in
            // the trace output which thread ran each step of a poll.
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::EventInitialize()");

            // Clearing the inventory flags makes InitializeComputer's guard pass again, so the
            // next reachable poll reads the computer and operating system afresh.
            m_bLocalComputer                            = false;
            m_bComputerInitialized                      = false;
            m_bWin32ComputerSystem                      = false;
            m_bWin32OperatingSystem                     = false;
            m_bWin32Processor                           = false;
            m_bWin32PhysicalMemory                      = false;
            m_bWin32LogicalDisk                         = false;
            m_bWin32PerfRawDataPerfOSProcessor          = false;
            m_bWin32PerfRawDataPerfOSMemory             = false;
            m_bWin32PerfRawDataPerfDiskLogicalDisk      = false;
            m_bWin32PerfRawDataTcpipNetworkInterface    = false;
            m_bWin32PerfRawDataPerfProcProcess          = false;

            // Baselines start at zero; the Init readers overwrite those they can read before any
            // Get reader compares against them, because sampling waits for m_bWMIInitialized.
            m_ulPercentProcessorTime                    = 0;
            m_ulPageReadsPerSec                         = 0;
            m_ulPageWritesPerSec                        = 0;
            m_ulPagesInputPerSec                        = 0;
            m_ulPagesOutputPerSec                       = 0;
            m_ulPercentDiskTime                         = 0;
            m_ulPercentDiskTimeBase                     = 0;
            m_ulDiskTransfersPerSec                     = 0;
            m_ulDiskReadsPerSec                         = 0;
            m_ulDiskWritesPerSec                        = 0;
            m_ulDiskBytesPerSec                         = 0;
            m_ulDiskReadBytesPerSec                     = 0;
            m_ulDiskWriteBytesPerSec                    = 0;
            m_ulAvgDiskQueueLength                      = 0;
            m_ulNetBytesTotalPerSec                     = 0;
            m_ulNetBytesSentPerSec                      = 0;
            m_ulNetBytesReceivedPerSec                  = 0;
            m_ulNetPacketsTotalPerSec                   = 0;
            m_ulNetPacketsSentPerSec                    = 0;
            m_ulNetPacketsReceivedPerSec                = 0;
            m_ulTimeStampProcessor                      = 0;
            m_ulTimeStampMemory                         = 0;
            m_ulTimeStampDisk                           = 0;
            m_ulTimeStampNet                            = 0;

            // Exact, case-sensitive string comparison against the \\NAME form built by
            // GetLocalComputerName, for example \\PC01, or the literal \\localhost. A name in
            // another case or without the leading backslashes is treated as remote and queried
            // through the explicit scope. GetLocalComputerName runs a local WMI query on every
            // call here.
            if (m_sComputerName == GetLocalComputerName() || m_sComputerName == "\\\\localhost")
            {
                m_bLocalComputer   = true;
            }

            // Clearing both flags routes the next reachable poll into the initialization branch of
            // EventGetStatistics rather than the sampling branch.
            m_bComputerInitialized      = false;
            m_bWMIInitialized           = false;
            // -1 marks that there is no current CPU reading; GetWin32PerfRawDataPerfOSProcessor
            // replaces it with a value from 0 to 100 after each sample, and an unreachable host
            // sets it back to -1.
            m_nCpuBusy                  = -1;
            // BeginInvoke queues IdleButtonContent on the dispatcher's thread and returns at once,
            // so the thread running this method never waits for the user interface.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(IdleButtonContent));

            // Reset event state to non-signaled so we can wait again for this
            //   thread to exit.
            m_hEventInitialize.Reset();
        }

        /// <summary>
        /// Runs one poll: waits m_nThreadDelay, marks the button busy, stamps the poll time, pings
        /// the host, then either samples performance and process data when both initialization
        /// flags are set, or runs whichever initialization is still missing. The first reachable
        /// poll therefore writes no performance row; it only takes baselines, and sampling starts
        /// on the poll after it.
        /// </summary>
        public override void EventGetStatistics()
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::EventGetStatistics()");

            // Check to see if the thread delay is greater than zero; 
            // if so, we want to delay this thread to take the load off of
            //   the other threads
            System.Threading.Thread.Sleep(m_nThreadDelay);


            // Set button to busy state
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(RunButtonContent));
            // Taken once per poll and copied into the performance row and every process row, so
            // all rows from one poll share a single time even though their queries run one after
            // another.
            m_timeStamp = DateTime.Now;
            // The && skips the ping for a null or empty name. The ping gets the name with every
            // backslash removed, so \\SERVER1 becomes SERVER1. Only a host that answers gets WMI
            // work; otherwise the else branch resets the sampling state.
            if (!string.IsNullOrEmpty(m_sComputerName) && PingHost(m_sComputerName.Replace(@"\", "")))
            {
                try
                {
                    // Builds the remote namespace path by appending \root\cimv2 to the name, for
                    // example \\SERVER1\root\cimv2. The path and scope are built on every poll,
                    // but each query attaches the scope only for a remote target.
                    ManagementPath pathMgmt = new ManagementPath(m_sComputerName + @"\root\cimv2");
                    // Default ConnectionOptions set no user name or password, so the remote
                    // connection is made with the account this process runs under.
                    ConnectionOptions optsMgmt = new ConnectionOptions();
                    ManagementScope scopeMgmt = new ManagementScope(pathMgmt, optsMgmt);

                    // Both flags set means every baseline exists, so this poll samples: the
                    // performance row first, then one row per process, both using the scope and
                    // m_timeStamp from above.
                    if (m_bComputerInitialized && m_bWMIInitialized)
                    {
                        GetWindowsPerformanceData(scopeMgmt);
                        GetWindowsProcessData(scopeMgmt);
                    }
                    else
                    {        
                        // Initialize the Windows Management Interface
                        if (!m_bComputerInitialized)
                        {
                            // InitializeComputer must come before GetHardwareInfo: it sets
                            // m_bComputerInitialized, which GetHardwareInfo checks, and stores the
                            // computer name and domain that every hardware row copies. When it
                            // fails, GetHardwareInfo does nothing and both are retried on the next
                            // reachable poll.
                            InitializeComputer(scopeMgmt);
                            GetHardwareInfo(scopeMgmt);
                        }
                        if (!m_bWMIInitialized)
                        {
                            // Runs even when InitializeComputer just failed, so baselines are
                            // ready; sampling still waits for m_bComputerInitialized, and the next
                            // poll retries only the inventory.
                            InitializeWMI(scopeMgmt);
                        }
                    }
                    
                    // Set text buttons to green
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(IdleButtonContent));
                }
                catch (Exception e)
                {
                    // Each reader catches and logs its own query failures, so this catch sees only
                    // exceptions thrown outside those try blocks, such as a failing row insert in
                    // InitializeComputer or GetWindowsPerformanceData. No flag is reset here, so
                    // the next poll resumes from the stage the flags record.
                    m_sLastError = "EventGetStatistics() - " + e.Message;
                    LogLastError();

                    // Set text buttons to red
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(ErrorButtonContent));
                }
            }
            else
            {
                // Unreachable host: clearing m_bWMIInitialized makes the next reachable poll rerun
                // InitializeWMI, so rates are measured from fresh baselines instead of across the
                // outage. The inventory flags are left alone, so the computer row is not inserted
                // again.
                m_bWMIInitialized   = false;
                m_nCpuBusy          = -1;
                LogLastError();

                // Set text buttons to red
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new NoArgDelegate(ErrorButtonContent));
            }

            // Reset event state to non-signaled so we can wait again for this
            //   thread to exit.
            m_hEventGetStatistics.Reset();
        }

        /// <summary>
        /// Builds one ComputerRow from the computer-system and operating-system reads and inserts
        /// it only when both succeed, which is also when m_bComputerInitialized becomes true. On
        /// any failure both read flags are reset and the row is passed to Delete instead of being
        /// inserted, so the next poll starts over with a new row.
        /// </summary>
        private void InitializeComputer(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::InitializeComputer()");

            // Proceeds only while both flags are false; the failure branch below resets both, so
            // every failed attempt is repeated in full on the next call.
            if (!m_bWin32ComputerSystem && !m_bWin32OperatingSystem)
            {
                PecansDataSet.ComputerRow drComputer = SqlCeWrapper.NewComputerRow();

                // The computer-system read comes first because it also stores
                // m_sWin32ComputerSystemName and Domain, which the row and all later hardware and
                // performance rows copy.
                m_bWin32ComputerSystem  = GetWin32ComputerSystem(scopeMgmt, drComputer);
                m_bWin32OperatingSystem = GetWin32OperatingSystem(scopeMgmt, drComputer);

                // Example: the computer-system read succeeds but the operating-system query
                // returns no instance, so the second flag is false; the row is not inserted and
                // both flags are reset, while the name and domain stay stored in their fields.
                if (m_bWin32ComputerSystem && m_bWin32OperatingSystem)
                {
                    m_bComputerInitialized = true;
                    SqlCeWrapper.InsertNewRow(drComputer);
                }
                else
                {
                    m_bWin32ComputerSystem      = false;
                    m_bWin32OperatingSystem     = false;
                    m_bComputerInitialized      = false;
                    drComputer.Delete();
                }
            }
        }

        /// <summary>
        /// Runs the processor, memory and disk inventory once computer initialization has
        /// succeeded. Each reader inserts its own rows and catches its own failures, so one failing
        /// query does not stop the next. EventGetStatistics calls this only in the initialization
        /// branch, so these rows are written once per successful computer initialization.
        /// </summary>
        private void GetHardwareInfo(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetHardwareInfo()");

            if (m_bComputerInitialized)
            {
                m_bWin32Processor       = GetWin32Processor(scopeMgmt);
                m_bWin32PhysicalMemory  = GetWin32PhysicalMemory(scopeMgmt);
                m_bWin32LogicalDisk     = GetWin32LogicalDisk(scopeMgmt);
            }
        }

        /// <summary>
        /// Takes the first raw sample of each performance class as the baseline and records per
        /// class whether it could be read. Each Init reader queries its own class, so a failure in
        /// one does not stop the rest.
        /// </summary>
        private void InitializeWMI(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::InitializeWMI()");

            m_bWin32PerfRawDataPerfOSProcessor          = InitWin32PerfRawDataPerfOSProcessor(scopeMgmt);
            m_bWin32PerfRawDataPerfOSMemory             = InitWin32PerfRawDataPerfOSMemory(scopeMgmt);
            m_bWin32PerfRawDataPerfDiskLogicalDisk      = InitWin32PerfRawDataPerfDiskLogicalDisk(scopeMgmt);
            m_bWin32PerfRawDataTcpipNetworkInterface    = InitWin32PerfRawDataTcpipNetworkInterface(scopeMgmt);
            // Sets m_bWin32PerfRawDataPerfProcProcess itself, only when a process instance exists.
            InitWin32PerfRawDataPerfProcProcess(scopeMgmt);
            // Set regardless of the individual results: a class that failed stays disabled until
            // m_bWMIInitialized is cleared again by EventInitialize or by an unreachable poll, and
            // the Init readers run again.
            m_bWMIInitialized                           = true;
        }

        /// <summary>
        /// Builds one WindowsPerfDataRow for this poll and lets the processor, memory, disk and
        /// network readers fill their columns in turn before inserting it. A reader whose class
        /// flag is false or whose query throws leaves its columns as NewWindowsPerfDataRow created
        /// them, and the row is inserted anyway.
        /// </summary>
        private void GetWindowsPerformanceData(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWindowsPerformanceData()");


            // ID, Name, Domain and TimeStamp identify the row; the four readers below fill only
            // measurement columns.
            PecansDataSet.WindowsPerfDataRow drWindowsPerfData    = SqlCeWrapper.NewWindowsPerfDataRow();
            drWindowsPerfData.ID                                  = m_lCollectionID;
            drWindowsPerfData.Name                                = m_sWin32ComputerSystemName;
            drWindowsPerfData.Domain                              = m_sWin32ComputerSystemDomain;
            drWindowsPerfData.TimeStamp                           = m_timeStamp;

            GetWin32PerfRawDataPerfOSProcessor(scopeMgmt, drWindowsPerfData);
            GetWin32PerfRawDataPerfOSMemory   (scopeMgmt, drWindowsPerfData);
            GetWin32PerfRawDataPerfDiskLogicalDisk(scopeMgmt, drWindowsPerfData);
            GetWin32PerfRawDataTcpipNetworkInterface(scopeMgmt, drWindowsPerfData);
            // Inserted even if every reader was skipped, so each sampling poll yields one
            // performance row unless this insert throws, in which case EventGetStatistics logs the
            // error and shows the error state.
            SqlCeWrapper.InsertNewRow(drWindowsPerfData);        
        }

        /// <summary>
        /// Forwards to GetWin32PerfRawDataPerfProcProcess and ignores its result.
        /// </summary>
        private void GetWindowsProcessData(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWindowsProcessData()");

            GetWin32PerfRawDataPerfProcProcess(scopeMgmt);
        }

        /// <summary>
        /// Reads the first Win32_ComputerSystem instance, stores its Name and Domain in the fields,
        /// and, when a row is given, fills the computer's identity, domain role, processor counts
        /// and memory size. Returns true after that first instance; an empty result returns false,
        /// and so does any exception, after it is logged with the method name.
        /// </summary>
        private bool GetWin32ComputerSystem(ManagementScope scopeMgmt, PecansDataSet.ComputerRow drComputer)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32ComputerSystem()");
            
            try
            {
                // The searcher starts on the default local scope; the WQL text is also passed to
                // every GetResult call so a failed property read can be logged with its query.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_ComputerSystem"))
                {
                    if (queryMgmt != null)
                    {
                        // Check to see if WMI query for local computer, otherwise use 
                        //   specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get computer information
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            // The surrounding using disposes the collection even when the loop
                            // below returns from inside it.
                            if (mgmtObjects != null)
                            {
                                // Only the first instance is read: the body ends with return true,
                                // so a second instance is never reached.
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // For performance data: store computer name from Win32_ComputerSystem for
                                    // use later with performance stats. This is necessary as some of the
                                    // performance counters in Windows have occasional unexpected spaces
                                    //
                                    m_sWin32ComputerSystemName    = GetResultString(queryMgmt.Query.QueryString, "Name", mgmtObject);
                                    m_sWin32ComputerSystemDomain  = GetResultString(queryMgmt.Query.QueryString, "Domain", mgmtObject);

                                    // If this is called with a null drComputer, then we are desiring to get wmi performance statistics.
                                    // If the drComputer is of non-null type, then we are needing to get hardware information
                                    if (drComputer != null)
                                    {
                                        // ID ties the row to the current collection run through
                                        // m_lCollectionID, which every row type inserted by this
                                        // class also carries.
                                        drComputer.ID                   = m_lCollectionID;
                                        drComputer.Name                 = m_sWin32ComputerSystemName;
                                        drComputer.Domain               = m_sWin32ComputerSystemDomain;
                                        // Manufacturer, Model, Description and SystemType are
                                        // trimmed strings; a missing property stores an empty
                                        // string rather than null.
                                        drComputer.Manufacturer         = GetResultString(queryMgmt.Query.QueryString, "Manufacturer", mgmtObject);
                                        drComputer.Model                = GetResultString(queryMgmt.Query.QueryString, "Model", mgmtObject);
                                        drComputer.Description          = GetResultString(queryMgmt.Query.QueryString, "Description", mgmtObject);
                                        drComputer.SystemType           = GetResultString(queryMgmt.Query.QueryString, "SystemType", mgmtObject);
                                        // report, RPE and RPEVal get fixed starting values here;
                                        // no method in this class changes them afterwards.
                                        drComputer.report               = true;
                                        drComputer.RPE                  = "";
                                        drComputer.RPEVal               = 0;

                                        // DomainRole arrives as an integer code and is stored as
                                        // text; codes outside 0 to 5 become Unknown. Example: 3
                                        // gives Member Server. A missing or unparsable property
                                        // reads as 0 through GetResultInt16 and so becomes
                                        // Standalone Workstation, not Unknown.
                                        switch (GetResultInt16(queryMgmt.Query.QueryString, "DomainRole", mgmtObject))
                                        {
                                            case 0:
                                                drComputer.DomainRole       = "Standalone Workstation";
                                                break;
                                            case 1:
                                                drComputer.DomainRole       = "Member Workstation";
                                                break;
                                            case 2:
                                                drComputer.DomainRole       = "Standalone Server";
                                                break;
                                            case 3:
                                                drComputer.DomainRole       = "Member Server";
                                                break;
                                            case 4:
                                                drComputer.DomainRole       = "Backup Domain Controller";
                                                break;
                                            case 5:
                                                drComputer.DomainRole       = "Primary Domain Controller";
                                                break;
                                            default:
                                                drComputer.DomainRole       = "Unknown";
                                                break;
                                        }

                                        // Processor counts are parsed as Int32 and total memory as
                                        // Int64. A missing property gives 0 without a log entry;
                                        // text that cannot be parsed or is out of range is logged
                                        // and also gives 0.
                                        drComputer.LogicalProcessors        = GetResultInt32(queryMgmt.Query.QueryString, "NumberOfLogicalProcessors", mgmtObject);
                                        drComputer.PhysicalProcessors       = GetResultInt32(queryMgmt.Query.QueryString, "NumberOfProcessors", mgmtObject);
                                        drComputer.PhysicalMemory           = GetResultInt64(queryMgmt.Query.QueryString, "TotalPhysicalMemory", mgmtObject);
                                    }
                                    mgmtObject.Dispose();

                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = "GetWin32ComputerSystem() - " + e.Message;
                LogLastError();
            }
            #endregion

            // Reached both on an empty result and after a logged exception, so false alone does
            // not tell which happened.
            return false;
        }

        /// <summary>
        /// Reads the first Win32_OperatingSystem instance and, when a row is given, adds the OS
        /// type label, caption, version and service pack numbers to it. Like the computer-system
        /// read it returns true after the first instance and false on an empty result or a logged
        /// exception; with a null row it only confirms that an instance exists.
        /// </summary>
        private bool GetWin32OperatingSystem(ManagementScope scopeMgmt, PecansDataSet.ComputerRow drComputer)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32OperatingSystem()");

            try
            {
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_OperatingSystem"))
                {
                    if (queryMgmt != null)
                    {
                        // Check to see if WMI query for local computer, otherwise use 
                        //   specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get operating system information
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                // Only the first instance is read; the return at the end of the
                                // body leaves the loop.
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // If this is called with a null drComputer, then we are desiring to get wmi performance statistics.
                                    // If the drComputer is of non-null type, then we are needing to get hardware information
                                    if (drComputer != null)
                                    {
                                        // OSType is stored as a text label chosen by its integer
                                        // code; codes above 57 fall to Unknown. Example: 18 gives
                                        // WINNT. A missing property reads as 0 and also yields
                                        // Unknown, through case 0.
                                        switch (GetResultInt16(queryMgmt.Query.QueryString, "OSType", mgmtObject))
                                        {
                                            case 0: 
                                                drComputer.OSType = "Unknown";
                                                break;
                                            case 1:
                                                drComputer.OSType = "Other";
                                                break;
                                            case 2:
                                                drComputer.OSType = "MACROS";
                                                break;
                                            case 3:
                                                drComputer.OSType = "ATTUNIX";
                                                break;
                                            case 4:
                                                drComputer.OSType = "DGUX";
                                                break;
                                            case 5:
                                                drComputer.OSType = "DECNT ";
                                                break;
                                            case 6:
                                                drComputer.OSType = "Digital UNIX";
                                                break;
                                            case 7:
                                                drComputer.OSType = "OpenVMS";
                                                break;
                                            case 8:
                                                drComputer.OSType = "HPUX";
                                                break;
                                            case 9:
                                                drComputer.OSType = "AIX";
                                                break;
                                            case 10:
                                                drComputer.OSType = "MVS";
                                                break;
                                            case 11:
                                                drComputer.OSType = "OS400";
                                                break;
                                            case 12:
                                                drComputer.OSType = "OS/2";
                                                break;
                                            case 13:
                                                drComputer.OSType = "JavaVM";
                                                break;
                                            case 14:
                                                drComputer.OSType = "MSDOS";
                                                break;
                                            case 15:
                                                drComputer.OSType = "WIN3x";
                                                break;
                                            case 16:
                                                drComputer.OSType = "WIN95";
                                                break;
                                            case 17:
                                                drComputer.OSType = "WIN98";
                                                break;
                                            case 18:
                                                drComputer.OSType = "WINNT";
                                                break;
                                            case 19:
                                                drComputer.OSType = "WINCE";
                                                break;
                                            case 20:
                                                drComputer.OSType = "NCR3000";
                                                break;
                                            case 21:
                                                drComputer.OSType = "NetWare";
                                                break;
                                            case 22:
                                                drComputer.OSType = "OSF";
                                                break;
                                            case 23:
                                                drComputer.OSType = "DC/OS";
                                                break;
                                            case 24:
                                                drComputer.OSType = "Reliant UNIX";
                                                break;
                                            case 25:
                                                drComputer.OSType = "SCO UnixWare";
                                                break;
                                            case 26:
                                                drComputer.OSType = "SCO OpenServer";
                                                break;
                                            case 27:
                                                drComputer.OSType = "Sequent";
                                                break;
                                            case 28:
                                                drComputer.OSType = "IRIX";
                                                break;
                                            case 29:
                                                drComputer.OSType = "Solaris";
                                                break;
                                            case 30:
                                                drComputer.OSType = "SunOS";
                                                break;
                                            case 31:
                                                drComputer.OSType = "U6000";
                                                break;
                                            case 32:
                                                drComputer.OSType = "ASERIES";
                                                break;
                                            case 33:
                                                drComputer.OSType = "TandemNSK";
                                                break;
                                            case 34:
                                                drComputer.OSType = "TandemNT";
                                                break;
                                            case 35:
                                                drComputer.OSType = "BS2000";
                                                break;
                                            case 36:
                                                drComputer.OSType = "LINUX";
                                                break;
                                            case 37:
                                                drComputer.OSType = "Lynx";
                                                break;
                                            case 38:
                                                drComputer.OSType = "XENIX";
                                                break;
                                            case 39:
                                                drComputer.OSType = "VM/ESA";
                                                break;
                                            case 40:
                                                drComputer.OSType = "Interactive UNIX";
                                                break;
                                            case 41:
                                                drComputer.OSType = "BSDUNIX";
                                                break;
                                            case 42:
                                                drComputer.OSType = "FreeBSD";
                                                break;
                                            case 43:
                                                drComputer.OSType = "NetBSD";
                                                break;
                                            case 44:
                                                drComputer.OSType = "GNU Hurd";
                                                break;
                                            case 45:
                                                drComputer.OSType = "OS9";
                                                break;
                                            case 46:
                                                drComputer.OSType = "MACH Kernel";
                                                break;
                                            case 47:
                                                drComputer.OSType = "Inferno";
                                                break;
                                            case 48:
                                                drComputer.OSType = "QNX";
                                                break;
                                            case 49:
                                                drComputer.OSType = "EPOC";
                                                break;
                                            case 50:
                                                drComputer.OSType = "IxWorks";
                                                break;
                                            case 51:
                                                drComputer.OSType = "VxWorks";
                                                break;
                                            case 52:
                                                drComputer.OSType = "MiNT";
                                                break;
                                            case 53:
                                                drComputer.OSType = "BeOS";
                                                break;
                                            case 54:
                                                drComputer.OSType = "HP MPE";
                                                break;
                                            case 55:
                                                drComputer.OSType = "NextStep";
                                                break;
                                            case 56:
                                                drComputer.OSType = "PalmPilot";
                                                break;
                                            case 57:
                                                drComputer.OSType = "Rhapsody";
                                                break;
                                            default:
                                                drComputer.OSType = "Unknown";
                                                break;
                                        }
                                        // Caption is stored in OSName and Version in OSVersion,
                                        // both trimmed; missing properties give empty strings.
                                        drComputer.OSName       = GetResultString(queryMgmt.Query.QueryString, "Caption", mgmtObject);
                                        drComputer.OSVersion    = GetResultString(queryMgmt.Query.QueryString, "Version", mgmtObject);
                                        // Service pack numbers are read as Int16, so a missing
                                        // value and a reported 0 look the same in the row.
                                        drComputer.SPMajor      = GetResultInt16(queryMgmt.Query.QueryString, "ServicePackMajorVersion", mgmtObject);
                                        drComputer.SPMinor      = GetResultInt16(queryMgmt.Query.QueryString, "ServicePackMinorVersion", mgmtObject);
                                    }
                                    mgmtObject.Dispose();

                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = "GetWin32OperatingSystem() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Inserts one ProcessorRow per Win32_Processor instance whose ProcessorType is 3, holding
        /// identity strings, a family label, widths, clock speed, core counts and a status label.
        /// Unlike the computer and OS reads it loops over every instance, and returns true once the
        /// query has run even when no instance matched; only an exception gives false. Public, it
        /// reads m_bLocalComputer and the stored name and domain, which EventInitialize and
        /// GetWin32ComputerSystem set beforehand.
        /// </summary>
        public bool GetWin32Processor(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32Processor()");
        
            try
            {
                // The WQL where clause filters on the target, so only instances with ProcessorType
                // equal to 3 come back to this loop.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_Processor where ProcessorType = 3"))
                {
                    if (queryMgmt != null)
                    {
                        //  Check to see if WMI query for local computer, otherwise use 
                        //    specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get processor information
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // A new row per instance; when SqlCeWrapper returns no row the
                                    // instance is skipped without an insert but is still disposed.
                                    PecansDataSet.ProcessorRow drProcessor    = SqlCeWrapper.NewProcessorRow();
                                    if (drProcessor != null)
                                    {
                                        drProcessor.ID                  = m_lCollectionID;
                                        // Name and Domain come from the stored
                                        // Win32_ComputerSystem values, which GetHardwareInfo
                                        // ensures are set by checking m_bComputerInitialized
                                        // first.
                                        drProcessor.Name                = m_sWin32ComputerSystemName;
                                        drProcessor.Domain              = m_sWin32ComputerSystemDomain;

                                        drProcessor.DeviceID            = GetResultString(queryMgmt.Query.QueryString, "DeviceID", mgmtObject);
                                        drProcessor.ProcessorID         = GetResultString(queryMgmt.Query.QueryString, "ProcessorId", mgmtObject);
                                        // The Name column already holds the computer name, so the
                                        // processor's own Name property goes into Label.
                                        drProcessor.Label               = GetResultString(queryMgmt.Query.QueryString, "Name", mgmtObject);
                                        drProcessor.Description         = GetResultString(queryMgmt.Query.QueryString, "Description", mgmtObject);
                                        drProcessor.Manufacturer        = GetResultString(queryMgmt.Query.QueryString, "Manufacturer", mgmtObject);
                                        // Architecture is kept as the string form of its number,
                                        // not mapped to a label as Family is.
                                        drProcessor.Architecture        = GetResultString(queryMgmt.Query.QueryString, "Architecture", mgmtObject);

                                        // Family codes map to labels with gaps between groups; a
                                        // code not listed, such as 20 or 40, falls to Unknown, and
                                        // a missing property reads as 0, which is also unlisted.
                                        // Example: 1 gives Other. The value is parsed as Int16, so
                                        // a code above 32767 logs an overflow and becomes 0.
                                        switch (GetResultInt16(queryMgmt.Query.QueryString, "Family", mgmtObject))
                                        {
                                            case 1:
                                                drProcessor.Family = "Other";
                                                break;
                                            case 2:
                                                drProcessor.Family = "Unknown";
                                                break;
                                            case 3:
                                                drProcessor.Family = "8086";
                                                break;
                                            case 4:
                                                drProcessor.Family = "80286";
                                                break;
                                            case 5:
                                                drProcessor.Family = "Intel386™ Processor";
                                                break;
                                            case 6:
                                                drProcessor.Family = "Intel486™ Processor";
                                                break;
                                            case 7:
                                                drProcessor.Family = "8087";
                                                break;
                                            case 8:
                                                drProcessor.Family = "80287";
                                                break;
                                            case 9:
                                                drProcessor.Family = "80387";
                                                break;
                                            case 10:
                                                drProcessor.Family = "80487";
                                                break;
                                            case 11:
                                                drProcessor.Family = "Pentium Brand";
                                                break;
                                            case 12:
                                                drProcessor.Family = "Pentium Pro";
                                                break;
                                            case 13:
                                                drProcessor.Family = "Pentium II";
                                                break;
                                            case 14:
                                                drProcessor.Family = "Pentium Processor with MMX™ Technology";
                                                break;
                                            case 15:
                                                drProcessor.Family = "Celeron™";
                                                break;
                                            case 16:
                                                drProcessor.Family = "Pentium II Xeon™";
                                                break;
                                            case 17:
                                                drProcessor.Family = "Pentium III";
                                                break;
                                            case 18:
                                                drProcessor.Family = "M1 Family";
                                                break;
                                            case 19:
                                                drProcessor.Family = "M2 Family";
                                                break;
			                                case 24:
                                                drProcessor.Family = "AMD Duron™ Processor Family";
                                                break;
                                            case 25:
                                                drProcessor.Family = "K5 Family";
                                                break;
                                            case 26:
                                                drProcessor.Family = "K6 Family";
                                                break;
                                            case 27:
                                                drProcessor.Family = "K6-2";
                                                break;
                                            case 28:
                                                drProcessor.Family = "K6-3";
                                                break;
                                            case 29:
                                                drProcessor.Family = "AMD Athlon™ Processor Family";
                                                break;
                                            case 30:
                                                drProcessor.Family = "AMD2900 Family";
                                                break;
                                            case 31:
                                                drProcessor.Family = "K6-2+";
                                                break;
                                            case 32:
                                                drProcessor.Family = "Power PC Family";
                                                break;
                                            case 33:
                                                drProcessor.Family = "Power PC 601";
                                                break;
                                            case 34:
                                                drProcessor.Family = "Power PC 603";
                                                break;
                                            case 35:
                                                drProcessor.Family = "Power PC 603+";
                                                break;
                                            case 36:
                                                drProcessor.Family = "Power PC 604";
                                                break;
                                            case 37:
                                                drProcessor.Family = "Power PC 620";
                                                break;
                                            case 38:
                                                drProcessor.Family = "Power PC X704";
                                                break;
                                            case 39:
                                                drProcessor.Family = "Power PC 750";
                                                break;
                                            case 48:
                                                drProcessor.Family = "Alpha Family";
                                                break;
                                            case 49:
                                                drProcessor.Family = "Alpha 21064";
                                                break;
                                            case 50:
                                                drProcessor.Family = "Alpha 21066";
                                                break;
                                            case 51:
                                                drProcessor.Family = "Alpha 21164";
                                                break;
                                            case 52:
                                                drProcessor.Family = "Alpha 21164PC";
                                                break;
                                            case 53:
                                                drProcessor.Family = "Alpha 21164a";
                                                break;
                                            case 54:
                                                drProcessor.Family = "Alpha 21264";
                                                break;
                                            case 55:
                                                drProcessor.Family = "Alpha 21364";
                                                break;
                                            case 64:
                                                drProcessor.Family = "MIPS Family";
                                                break;
                                            case 65:
                                                drProcessor.Family = "MIPS R4000";
                                                break;
                                            case 66:
                                                drProcessor.Family = "MIPS R4200";
                                                break;
                                            case 67:
                                                drProcessor.Family = "MIPS R4400";
                                                break;
                                            case 68:
                                                drProcessor.Family = "MIPS R4600";
                                                break;
                                            case 69:
                                                drProcessor.Family = "MIPS R10000";
                                                break;
                                            case 80:
                                                drProcessor.Family = "SPARC Family";
                                                break;
                                            case 81:
                                                drProcessor.Family = "SuperSPARC";
                                                break;
                                            case 82:
                                                drProcessor.Family = "microSPARC II";
                                                break;
                                            case 83:
                                                drProcessor.Family = "microSPARC IIep";
                                                break;
                                            case 84:
                                                drProcessor.Family = "UltraSPARC";
                                                break;
                                            case 85:
                                                drProcessor.Family = "UltraSPARC II";
                                                break;
                                            case 86:
                                                drProcessor.Family = "UltraSPARC IIi";
                                                break;
                                            case 87:
                                                drProcessor.Family = "UltraSPARC III";
                                                break;
                                            case 88:
                                                drProcessor.Family = "UltraSPARC IIIi";
                                                break;
                                            case 96:
                                                drProcessor.Family = "68040";
                                                break;
                                            case 97:
                                                drProcessor.Family = "68xxx Family";
                                                break;
                                            case 98:
                                                drProcessor.Family = "68000";
                                                break;
                                            case 99:
                                                drProcessor.Family = "68010";
                                                break;
                                            case 100:
                                                drProcessor.Family = "68020";
                                                break;
                                            case 101:
                                                drProcessor.Family = "68030";
                                                break;
                                            case 112:
                                                drProcessor.Family = "Hobbit Family";
                                                break;
                                            case 120:
                                                drProcessor.Family = "Crusoe™ TM5000 Family";
                                                break;
                                            case 121:
                                                drProcessor.Family = "Crusoe™ TM3000 Family";
                                                break;
                                            case 122:
                                                drProcessor.Family = "Efficeon™ TM8000 Family";
                                                break;
                                            case 128:
                                                drProcessor.Family = "Weitek";
                                                break;
                                            case 130:
                                                drProcessor.Family = "Itanium™ Processor";
                                                break;
                                            case 131:
                                                drProcessor.Family = "AMD Athlon™ 64 Processor Famiily";
                                                break;
                                            case 132:
                                                drProcessor.Family = "AMD Opteron™ Processor Family";
                                                break;
                                            case 144:
                                                drProcessor.Family = "PA-RISC Family";
                                                break;
                                            case 145:
                                                drProcessor.Family = "PA-RISC 8500";
                                                break;
                                            case 146:
                                                drProcessor.Family = "PA-RISC 8000";
                                                break;
                                            case 147:
                                                drProcessor.Family = "PA-RISC 7300LC";
                                                break;
                                            case 148:
                                                drProcessor.Family = "PA-RISC 7200";
                                                break;
                                            case 149:
                                                drProcessor.Family = "PA-RISC 7100LC";
                                                break;
                                            case 150:
                                                drProcessor.Family = "PA-RISC 7100";
                                                break;
                                            case 160:
                                                drProcessor.Family = "V30 Family";
                                                break;
                                            case 176:
                                                drProcessor.Family = "Pentium III Xeon™ Processor";
                                                break;
                                            case 177:
                                                drProcessor.Family = "Pentium III Processor with Intel SpeedStep™ Technology";
                                                break;
                                            case 178:
				                                drProcessor.Family = "Pentium 4";
                                                break;
                                            case 179:
				                                drProcessor.Family = "Intel Xeon™";
                                                break;
                                            case 180:
				                                drProcessor.Family = "AS400 Family";
                                                break;
                                            case 181:
				                                drProcessor.Family = "Intel Xeon™ Processor MP";
                                                break;
      			                            case 182:	drProcessor.Family = "AMD Athlon™ XP Family";
                                                break;
			                                case 183:   drProcessor.Family = "AMD Athlon™ MP Family";
                                                break;
			                                case 184:   drProcessor.Family = "Intel Itanium 2";
                                                break;
                                            case 185:   drProcessor.Family = "Intel Pentium M Processor";
                                                break;
			                                case 190:   drProcessor.Family = "K7";
                                                break;
			                                case 200:   drProcessor.Family = "IBM390 Family";
                                                break;
                                            case 201:   drProcessor.Family = "G4";
                                                break;
                                            case 202:   drProcessor.Family = "G5";
                                                break;
			                                case 203:   drProcessor.Family = "G6";
                                                break;
			                                case 204:   drProcessor.Family = "z/Architecture Base";
                                                break;
			                                case 250:   drProcessor.Family = "i860";
                                                break;
                                            case 251:   drProcessor.Family = "i960";
                                                break;
                                            case 260:   drProcessor.Family = "SH-3";
                                                break;
			                                case 261:   drProcessor.Family = "SH-4";
                                                break;
      			                            case 280:   drProcessor.Family = "ARM";
                                                break;
			                                case 281:   drProcessor.Family = "StrongARM";
                                                break;
			                                case 300:   drProcessor.Family = "6x86";
                                                break;
			                                case 301:   drProcessor.Family = "MediaGX";
                                                break;
			                                case 302:   drProcessor.Family = "MII";
                                                break;
			                                case 320:   drProcessor.Family = "WinChip";
                                                break;
			                                case 350:   drProcessor.Family = "DSP";
                                                break;
			                                case 500:   drProcessor.Family = "Video Processor";
                                                break;
                                            default:
                                                drProcessor.Family = "Unknown";
                                                break;
                                        }

                                        // Widths are read as Int16, clock speed and counts as
                                        // Int32; each missing value becomes 0.
                                        drProcessor.AddressWidth        = GetResultInt16(queryMgmt.Query.QueryString, "AddressWidth", mgmtObject);
                                        drProcessor.DataWidth           = GetResultInt16(queryMgmt.Query.QueryString, "DataWidth", mgmtObject);
                                        drProcessor.ClockSpeed          = GetResultInt32(queryMgmt.Query.QueryString, "MaxClockSpeed", mgmtObject);
                                        drProcessor.Cores               = GetResultInt32(queryMgmt.Query.QueryString, "NumberOfCores", mgmtObject);
                                        drProcessor.LogicalProcessors   = GetResultInt32(queryMgmt.Query.QueryString, "NumberOfLogicalProcessors", mgmtObject);

                                        // CpuStatus codes 0 to 7 map to labels and anything else
                                        // to Unknown. Example: 1 gives CPU Enabled and 4 gives CPU
                                        // Is Idle.
                                        switch (GetResultInt16(queryMgmt.Query.QueryString, "CpuStatus", mgmtObject))
                                        {
                                            case 0:
                                                drProcessor.Status              = "Unknown";
                                                break;
                                            case 1:
                                                drProcessor.Status              = "CPU Enabled";
                                                break;
                                            case 2:
                                                drProcessor.Status              = "CPU Disabled by User via BIOS Setup";
                                                break;
                                            case 3:
                                                drProcessor.Status              = "CPU Disabled by BIOS (POST Error)";
                                                break;
                                            case 4:
                                                drProcessor.Status              = "CPU Is Idle";
                                                break;
                                            case 5:
                                                drProcessor.Status              = "Reserved ";
                                                break;
                                            case 6:
                                                drProcessor.Status              = "Reserved";
                                                break;
                                            case 7:
                                                drProcessor.Status              = "Other";
                                                break;
                                            default:
                                                drProcessor.Status              = "Unknown";
                                                break;
                                        }

                                        // Each row is inserted as soon as it is filled, so rows
                                        // already inserted stay when a later instance throws and
                                        // the method returns false.
                                        SqlCeWrapper.InsertNewRow(drProcessor);
                                    }
                                    mgmtObject.Dispose();
                                }
                                // Reached after the loop whatever the number of instances, so zero
                                // matching processors still returns true.
                                return true;
                            }
                        }
                    }
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = "GetWin32Processor() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Inserts one MemoryRow per Win32_PhysicalMemory instance, holding slot and part identity
        /// strings, labels for form factor, memory type and type detail, plus speed, capacity and
        /// data width. It returns true once the query has run, even with no instances, and false
        /// only after a logged exception. Like GetWin32Processor it is public and copies the stored
        /// computer name and domain into each row.
        /// </summary>
        public bool GetWin32PhysicalMemory(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32PhysicalMemory()");

            try
            {
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PhysicalMemory"))
                {
                    if (queryMgmt != null)
                    {
                        //  Check to see if WMI query for local computer, otherwise use 
                        //    specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get physical memory information
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // A new row per module; a null row skips the insert for that
                                    // instance but the instance is still disposed.
                                    PecansDataSet.MemoryRow drMemory = SqlCeWrapper.NewMemoryRow();
                                    if (drMemory != null)
                                    {
                                        drMemory.ID                     = m_lCollectionID;
                                        drMemory.Name                   = m_sWin32ComputerSystemName;
                                        drMemory.Domain                 = m_sWin32ComputerSystemDomain;

                                        // Tag goes into DeviceID and DeviceLocator into Locator;
                                        // every string is trimmed, and a missing property gives an
                                        // empty string.
                                        drMemory.DeviceID               = GetResultString(queryMgmt.Query.QueryString, "Tag", mgmtObject);
                                        drMemory.Locator                = GetResultString(queryMgmt.Query.QueryString, "DeviceLocator", mgmtObject);
                                        drMemory.Bank                   = GetResultString(queryMgmt.Query.QueryString, "BankLabel", mgmtObject);
                                        drMemory.SerialNumber           = GetResultString(queryMgmt.Query.QueryString, "SerialNumber", mgmtObject);
                                        drMemory.Manufacturer           = GetResultString(queryMgmt.Query.QueryString, "Manufacturer", mgmtObject);
                                        drMemory.Model                  = GetResultString(queryMgmt.Query.QueryString, "Model", mgmtObject);

                                        // FormFactor is read as UInt16 and mapped through codes 0
                                        // to 23; other codes give Unknown. Example: 8 gives DIMM
                                        // and 12 gives SODIMM. A missing value reads as 0 and
                                        // gives Unknown.
                                        switch (GetResultUInt16(queryMgmt.Query.QueryString, "FormFactor", mgmtObject))
                                        {
                                            case 0:
                                                drMemory.FormFactor         = "Unknown";
                                                break;
                                            case 1:
                                                drMemory.FormFactor         = "Other";
                                                break;
                                            case 2:
                                                drMemory.FormFactor         = "SIP";
                                                break;
                                            case 3:
                                                drMemory.FormFactor         = "DIP";
                                                break;
                                            case 4:
                                                drMemory.FormFactor         = "ZIP";
                                                break;
                                            case 5:
                                                drMemory.FormFactor         = "SOJ";
                                                break;
                                            case 6:
                                                drMemory.FormFactor         = "Proprietary";
                                                break;
                                            case 7:
                                                drMemory.FormFactor         = "SIMM";
                                                break;
                                            case 8:
                                                drMemory.FormFactor         = "DIMM";
                                                break;
                                            case 9:
                                                drMemory.FormFactor         = "TSOP";
                                                break;
                                            case 10:
                                                drMemory.FormFactor         = "PGA";
                                                break;
                                            case 11:
                                                drMemory.FormFactor         = "RIMM";
                                                break;
                                            case 12:
                                                drMemory.FormFactor         = "SODIMM";
                                                break;
                                            case 13:
                                                drMemory.FormFactor         = "SRIMM";
                                                break;
                                            case 14:
                                                drMemory.FormFactor         = "SMD";
                                                break;
                                            case 15:
                                                drMemory.FormFactor         = "SSMP";
                                                break;
                                            case 16:
                                                drMemory.FormFactor         = "QFP";
                                                break;
                                            case 17:
                                                drMemory.FormFactor         = "TQFP";
                                                break;
                                            case 18:
                                                drMemory.FormFactor         = "SOIC";
                                                break;
                                            case 19:
                                                drMemory.FormFactor         = "LCC";
                                                break;
                                            case 20:
                                                drMemory.FormFactor         = "PLCC";
                                                break;
                                            case 21:
                                                drMemory.FormFactor         = "BGA";
                                                break;
                                            case 22:
                                                drMemory.FormFactor         = "FPBGA";
                                                break;
                                            case 23:
                                                drMemory.FormFactor         = "LGA";
                                                break;
                                            default:
                                                drMemory.FormFactor         = "Unknown";
                                                break;
                                        }

                                        // MemoryType codes 0 to 21 map to labels and others to
                                        // Unknown. Example: 20 gives DDR. A reported 0 and a
                                        // missing property both give Unknown.
                                        switch (GetResultUInt16(queryMgmt.Query.QueryString, "MemoryType", mgmtObject))
                                        {
                                            case 0:
                                                drMemory.MemoryType         = "Unknown";
                                                break;
                                            case 1:
                                                drMemory.MemoryType         = "Other";
                                                break;
                                            case 2:
                                                drMemory.MemoryType         = "DRAM";
                                                break;
                                            case 3:
                                                drMemory.MemoryType         = "Synchronous DRAM";
                                                break;
                                            case 4:
                                                drMemory.MemoryType         = "Cache DRAM";
                                                break;
                                            case 5:
                                                drMemory.MemoryType         = "EDO";
                                                break;
                                            case 6:
                                                drMemory.MemoryType         = "EDRAM";
                                                break;
                                            case 7:
                                                drMemory.MemoryType         = "VRAM";
                                                break;
                                            case 8:
                                                drMemory.MemoryType         = "SRAM";
                                                break;
                                            case 9:
                                                drMemory.MemoryType         = "RAM";
                                                break;
                                            case 10:
                                                drMemory.MemoryType         = "ROM";
                                                break;
                                            case 11:
                                                drMemory.MemoryType         = "Flash";
                                                break;
                                            case 12:
                                                drMemory.MemoryType         = "EEPROM";
                                                break;
                                            case 13:
                                                drMemory.MemoryType         = "FEPROM";
                                                break;
                                            case 14:
                                                drMemory.MemoryType         = "EPROM";
                                                break;
                                            case 15:
                                                drMemory.MemoryType         = "CDRAM";
                                                break;
                                            case 16:
                                                drMemory.MemoryType         = "3DRAM";
                                                break;
                                            case 17:
                                                drMemory.MemoryType         = "SDRAM";
                                                break;
                                            case 18:
                                                drMemory.MemoryType         = "SGRAM";
                                                break;
                                            case 19:
                                                drMemory.MemoryType         = "RDRAM";
                                                break;
                                            case 20:
                                                drMemory.MemoryType         = "DDR";
                                                break;
                                            case 21:
                                                drMemory.MemoryType         = "DDR-2";
                                                break;
                                            default:
                                                drMemory.MemoryType         = "Unknown";
                                                break;
                                        }

                                        // TypeDetail is matched against whole single power-of-two
                                        // values only, so a value with several bits set, such as
                                        // 128 + 4 = 132, matches no case and stores Unknown; 128
                                        // alone gives Synchronous.
                                        switch (GetResultUInt16(queryMgmt.Query.QueryString, "TypeDetail", mgmtObject))
                                        {
                                            case 1:
                                                drMemory.TypeDetail         = "Reserved";
                                                break;
                                            case 2:
                                                drMemory.TypeDetail         = "Other";
                                                break;
                                            case 4:
                                                drMemory.TypeDetail         = "Unknown";
                                                break;
                                            case 8:
                                                drMemory.TypeDetail         = "Fast-paged";
                                                break;
                                            case 16:
                                                drMemory.TypeDetail         = "Static column";
                                                break;
                                            case 32:
                                                drMemory.TypeDetail         = "Pseudo-static";
                                                break;
                                            case 64:
                                                drMemory.TypeDetail         = "RAMBUS";
                                                break;
                                            case 128:
                                                drMemory.TypeDetail         = "Synchronous";
                                                break;
                                            case 256:
                                                drMemory.TypeDetail         = "CMOS";
                                                break;
                                            case 512:
                                                drMemory.TypeDetail         = "EDO";
                                                break;
                                            case 1024:
                                                drMemory.TypeDetail         = "Window DRAM";
                                                break;
                                            case 2048:
                                                drMemory.TypeDetail         = "Cache DRAM";
                                                break;
                                            case 4096:
                                                drMemory.TypeDetail         = "Nonvolatile";
                                                break;
                                            default:
                                                drMemory.TypeDetail         = "Unknown";
                                                break;
                                        }
                                        drMemory.Label                  = GetResultString(queryMgmt.Query.QueryString, "Name", mgmtObject);
                                        drMemory.Description            = GetResultString(queryMgmt.Query.QueryString, "Description", mgmtObject);
                                        drMemory.Caption                = GetResultString(queryMgmt.Query.QueryString, "Caption", mgmtObject);
                                        // Speed is read as Int32 and DataWidth as Int16; each
                                        // missing value becomes 0.
                                        drMemory.Speed                  = GetResultInt32(queryMgmt.Query.QueryString, "Speed", mgmtObject);
                                        // Capacity is read as Int64 because a value above
                                        // 2,147,483,647 would overflow Int32 and be stored as 0.
                                        drMemory.Capacity               = GetResultInt64(queryMgmt.Query.QueryString, "Capacity", mgmtObject);
                                        drMemory.DataWidth              = GetResultInt16(queryMgmt.Query.QueryString, "DataWidth", mgmtObject);

                                        SqlCeWrapper.InsertNewRow(drMemory);
                                    }
                                    mgmtObject.Dispose();
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = "GetWin32PhysicalMemory() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Inserts one LogicalDiskRow per Win32_LogicalDisk instance whose DriveType is 3, holding
        /// the device id, volume serial, a media type label, file system, size and free space. It
        /// returns true once the query has run, even with no matching disks, and false only after a
        /// logged exception; rows inserted before an exception stay.
        /// </summary>
        private bool GetWin32LogicalDisk(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32LogicalDisk()");

            try
            {
                // The where clause filters on the target, so only instances with DriveType equal
                // to 3 reach the loop.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_LogicalDisk where DriveType = 3"))
                {
                    if (queryMgmt != null)
                    {
                        //  Check to see if WMI query for local computer, otherwise use 
                        //    specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get logical disk information
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // A new row per disk; a null row skips the insert while the
                                    // instance is still disposed.
                                    PecansDataSet.LogicalDiskRow drLogicalDisk    = SqlCeWrapper.NewLogicalDiskRow();
                                    if (drLogicalDisk != null)
                                    {
                                        drLogicalDisk.ID                  = m_lCollectionID;
                                        drLogicalDisk.Name                = m_sWin32ComputerSystemName;
                                        drLogicalDisk.Domain              = m_sWin32ComputerSystemDomain;

                                        // DeviceID goes into DeviceID and VolumeSerialNumber into
                                        // SerialNumber, both trimmed; missing values give empty
                                        // strings.
                                        drLogicalDisk.DeviceID            = GetResultString(queryMgmt.Query.QueryString, "DeviceID", mgmtObject);
                                        drLogicalDisk.SerialNumber        = GetResultString(queryMgmt.Query.QueryString, "VolumeSerialNumber", mgmtObject);

                                        // MediaType is read as Int32 and mapped through codes 0 to
                                        // 22 to descriptive text; any other code gives Unknown.
                                        // Example: 12 gives Fixed hard disk media, and 0 or a
                                        // missing property gives Unknown.
                                        switch (GetResultInt32(queryMgmt.Query.QueryString, "MediaType", mgmtObject)) 
                                        {
                                            case 0:
                                                drLogicalDisk.MediaType         = "Unknown";
                                                break;
                                            case 1:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 1.2 MB - 512 bytes/sector";
                                                break;
                                            case 2:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 1.44 MB -512 bytes/sector";
                                                break;
                                            case 3:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 2.88 MB - 512 bytes/sector";
                                                break;
                                            case 4:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 20.8 MB - 512 bytes/sector";
                                                break;
                                            case 5:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 720 KB - 512 bytes/sector";
                                                break;
                                            case 6:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 360 KB - 512 bytes/sector";
                                                break;
                                            case 7:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 320 KB - 512 bytes/sector";
                                                break;
                                            case 8:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 320 KB - 1024 bytes/sector";
                                                break;
                                            case 9:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 180 KB - 512 bytes/sector";
                                                break;
                                            case 10:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 160 KB - 512 bytes/sector";
                                                break;
                                            case 11:
                                                drLogicalDisk.MediaType         = "Removable media other than floppy";
                                                break;
                                            case 12:
                                                drLogicalDisk.MediaType         = "Fixed hard disk media";
                                                break;
                                            case 13:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 120 MB - 512 bytes/sector";
                                                break;
                                            case 14:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 640 KB - 512 bytes/sector";
                                                break;
                                            case 15:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 640 KB - 512 bytes/sector";
                                                break;
                                            case 16:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 720 KB - 512 bytes/sector";
                                                break;
                                            case 17:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 1.2 MB - 512 bytes/sector";
                                                break;
                                            case 18:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 1.23 MB - 1024 bytes/sector";
                                                break;
                                            case 19:
                                                drLogicalDisk.MediaType         = "5 1/4-Inch Floppy Disk - 1.23 MB - 1024 bytes/sector";
                                                break;
                                            case 20:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 128 MB - 512 bytes/sector";
                                                break;
                                            case 21:
                                                drLogicalDisk.MediaType         = "3 1/2-Inch Floppy Disk - 230 MB - 512 bytes/sector";
                                                break;
                                            case 22:
                                                drLogicalDisk.MediaType         = "8-Inch Floppy Disk - 256 KB - 128 bytes/sector";
                                                break;
                                            default:
                                                drLogicalDisk.MediaType         = "Unknown";
                                                break;
                                        }
                                        drLogicalDisk.Label               = GetResultString(queryMgmt.Query.QueryString, "Name", mgmtObject);
                                        drLogicalDisk.Description         = GetResultString(queryMgmt.Query.QueryString, "Description", mgmtObject);
                                        drLogicalDisk.FileSystem          = GetResultString(queryMgmt.Query.QueryString, "FileSystem", mgmtObject);
                                        // Size and FreeSpace are parsed as Int64; a missing value
                                        // stores 0, so a size of 0 can mean the property was
                                        // absent.
                                        drLogicalDisk.Size                = GetResultInt64(queryMgmt.Query.QueryString, "Size", mgmtObject);
                                        drLogicalDisk.FreeSpace           = GetResultInt64(queryMgmt.Query.QueryString, "FreeSpace", mgmtObject);

                                        SqlCeWrapper.InsertNewRow(drLogicalDisk);
                                    }
                                    mgmtObject.Dispose();
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = "GetWin32LogicalDisk() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Takes the processor baseline, PercentProcessorTime and its Timestamp_Sys100NS, from the
        /// _Total instance. It does not set its class flag itself; InitializeWMI stores its return
        /// value there, so an empty result or an exception disables processor sampling until the
        /// next reinitialization.
        /// </summary>
        private bool InitWin32PerfRawDataPerfOSProcessor(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::InitWin32PerfRawDataPerfOSProcessor()");

            try
            {
                // The where clause selects the single _Total instance, so one pair of counters
                // describes the whole machine.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfOS_Processor where Name = '_Total'"))
                {
                    if (queryMgmt != null)
                    {
                        // Check to see if WMI query for local computer, otherwise use 
                        //   specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get the raw operating system performance data
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // Counter and timestamp come from the same instance, so the
                                    // pair used for the next delta belongs to one sample.
                                    m_ulPercentProcessorTime    = GetResultUInt64(queryMgmt.Query.QueryString, "PercentProcessorTime", mgmtObject);
                                    m_ulTimeStampProcessor      = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                    mgmtObject.Dispose();

                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            #region ExceptionHandling
            catch (Exception e)
            {
                // Matches on the exception text: when the message says the class is invalid the
                // flag is cleared here, and the false return, which InitializeWMI assigns to the
                // same flag, clears it for every other failure as well.
                if (e.Message.Contains("Invalid class"))
                {
                    m_bWin32PerfRawDataPerfOSProcessor = false;
                }

                m_sLastError = "InitWin32PerfRawDataPerfOSProcessor() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Reads the _Total processor counters again, turns the change since the baseline into a
        /// busy percentage for the row and for m_nCpuBusy, and stores the new reading as the next
        /// baseline. Returns false without querying when the class could not be read at
        /// initialization.
        /// </summary>
        private bool GetWin32PerfRawDataPerfOSProcessor(ManagementScope scopeMgmt, PecansDataSet.WindowsPerfDataRow drWindowsPerfData)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32PerfRawDataPerfOSProcessor()");

            if (m_bWin32PerfRawDataPerfOSProcessor)
            {
                try
                {
                    using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfOS_Processor where Name = '_Total'"))
                    {
                        if (queryMgmt != null)
                        {
                            // Check to see if WMI query for local computer, otherwise use 
                            //   specified computer name
                            if (!m_bLocalComputer && scopeMgmt != null)
                            {
                                queryMgmt.Scope = scopeMgmt;
                            }

                            // Get the raw operating system performance data
                            using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                            {
                                if (mgmtObjects != null)
                                {
                                    // Zero defaults remain if no instance comes back; the
                                    // timestamp delta then works out to 0 and ProcessorBusy is
                                    // written as 0.
                                    ulong ulPercentProcessorTime        = 0;
                                    ulong ulTimestamp                   = 0;

                                    // Only the first instance is read; the break leaves the loop
                                    // after it.
                                    foreach (ManagementObject mgmtObject in mgmtObjects)
                                    {
                                        ulPercentProcessorTime  = GetResultUInt64(queryMgmt.Query.QueryString, "PercentProcessorTime", mgmtObject);
                                        ulTimestamp             = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                        mgmtObject.Dispose();
                                        break;
                                    }

                                    // With a null row nothing is computed and the baselines stay
                                    // where they were; the method still returns true.
                                    if (drWindowsPerfData != null)
                                    {
                                        ulong ulDeltaPercentProcessorTime;
                                        ulong ulDeltaTimestamp;

                                        // Unsigned subtraction would wrap to a huge number if the
                                        // new reading were lower than the baseline, so a decrease
                                        // is treated as no change.
                                        if (ulPercentProcessorTime >= m_ulPercentProcessorTime)
                                        {
                                            ulDeltaPercentProcessorTime = ulPercentProcessorTime - m_ulPercentProcessorTime;
                                        }
                                        else
                                        {
                                            ulDeltaPercentProcessorTime = 0;
                                        }

                                        if (ulTimestamp >= m_ulTimeStampProcessor)
                                        {
                                            ulDeltaTimestamp = ulTimestamp - m_ulTimeStampProcessor;
                                        }
                                        else
                                        {
                                            ulDeltaTimestamp = 0;
                                        }

                                        // The counter's growth is treated as time not busy: busy =
                                        // (1 - counter delta / timestamp delta) x 100. Example:
                                        // counter +7,500,000 over timestamp +10,000,000 gives (1 -
                                        // 0.75) x 100 = 25 percent. A zero timestamp delta stores
                                        // 0 instead of dividing by zero.
                                        if (ulDeltaTimestamp > 0)
                                        {
                                            double dProcessorBusy = (1 - (((double)ulDeltaPercentProcessorTime / ((double)ulDeltaTimestamp)))) * 100;
                                            // Clamped to 0..100; a counter delta larger than the
                                            // timestamp delta makes the formula negative, which is
                                            // stored as 0.
                                            if (dProcessorBusy < 0)
                                            {
                                                dProcessorBusy = 0;
                                            }
                                            if (dProcessorBusy > 100)
                                            {
                                                dProcessorBusy = 100;
                                            }

                                            // ConvertToInt16 rounds to the nearest whole number
                                            // with halves going to even, so 24.5 becomes 24 and
                                            // 25.5 becomes 26.
                                            drWindowsPerfData.ProcessorBusy     = ConvertToInt16(dProcessorBusy);
                                        }
                                        else
                                        {
                                            drWindowsPerfData.ProcessorBusy     = 0;
                                        }

                                        // m_nCpuBusy gets the value stored in the row; the
                                        // baselines move forward only after the row is filled, so
                                        // the next poll measures from this sample.
                                        m_nCpuBusy                              = drWindowsPerfData.ProcessorBusy;
                                        m_ulPercentProcessorTime                = ulPercentProcessorTime;
                                        m_ulTimeStampProcessor                  = ulTimestamp;
                                    }

                                    
                                    return true;
                                }
                            }
                        }
                    }
                }

                #region ExceptionHandling
                catch (Exception e)
                {
                    m_sLastError = "GetWin32PerfRawDataPerfOSProcessor() - " + e.Message;
                    LogLastError();
                }
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Takes the memory paging baseline from the first Win32_PerfRawData_PerfOS_Memory instance
        /// and sets its class flag on success. An empty result returns false, and InitializeWMI
        /// assigns that false to the same flag, so paging is then not sampled.
        /// </summary>
        private bool InitWin32PerfRawDataPerfOSMemory(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::InitWin32PerfRawDataPerfOSMemory()");

            try
            {
                // No where clause: the class is expected to return one machine-wide instance, and
                // only the first one is read.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfOS_Memory"))
                {
                    if (queryMgmt != null)
                    {
                        // Check to see if WMI query for local computer, otherwise use 
                        //   specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get the raw operating system performance data
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // Only the four paging counters and the timestamp are kept as
                                    // baselines; AvailableBytes is read fresh on each poll because
                                    // it is stored as read, not as a rate.
                                    m_ulPageReadsPerSec         = GetResultUInt64(queryMgmt.Query.QueryString, "PageReadsPerSec", mgmtObject);
                                    m_ulPageWritesPerSec        = GetResultUInt64(queryMgmt.Query.QueryString, "PageWritesPerSec", mgmtObject);
                                    m_ulPagesInputPerSec        = GetResultUInt64(queryMgmt.Query.QueryString, "PagesInputPerSec", mgmtObject);
                                    m_ulPagesOutputPerSec       = GetResultUInt64(queryMgmt.Query.QueryString, "PagesOutputPerSec", mgmtObject);
                                    m_ulTimeStampMemory         = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                    m_bWin32PerfRawDataPerfOSMemory = true;
                                    mgmtObject.Dispose();

                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            #region ExceptionHandling
            catch (Exception e)
            {
                // The invalid-class test clears the flag here; the false return, assigned by
                // InitializeWMI, clears it for other failures as well.
                if (e.Message.Contains("Invalid class"))
                {
                    m_bWin32PerfRawDataPerfOSMemory = false;
                }

                m_sLastError = "InitWin32PerfRawDataPerfOSMemory() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Reads the memory class again, stores AvailableBytes as FreeMemory, turns the four paging
        /// counter changes into per-second rates using the timestamp change and Frequency_Sys100NS,
        /// and moves the baselines forward. Returns false without querying when the class could not
        /// be read at initialization.
        /// </summary>
        private bool GetWin32PerfRawDataPerfOSMemory(ManagementScope scopeMgmt, PecansDataSet.WindowsPerfDataRow drWindowsPerfData)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32PerfRawDataPerfOSMemory()");

            if (m_bWin32PerfRawDataPerfOSMemory)
            {
                try
                {
                    using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfOS_Memory"))
                    {
                        if (queryMgmt != null)
                        {
                            // Check to see if WMI query for local computer, otherwise use 
                            //   specified computer name
                            if (!m_bLocalComputer && scopeMgmt != null)
                            {
                                queryMgmt.Scope = scopeMgmt;
                            }

                            // Get the raw operating system performance data
                            using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                            {
                                if (mgmtObjects != null)
                                {
                                    // Every reading defaults to 0, so an empty result gives
                                    // FreeMemory 0 and, since the timestamp delta then works out
                                    // to 0, zero paging rates.
                                    ulong ulFreeMemory              = 0;
                                    ulong ulPageReadsPerSec         = 0;
                                    ulong ulPageWritesPerSec        = 0;
                                    ulong ulPagesInputPerSec        = 0;
                                    ulong ulPagesOutputPerSec       = 0;
                                    ulong ulFrequency_Sys100NS      = 0;
                                    ulong ulTimestamp               = 0;

                                    foreach (ManagementObject mgmtObject in mgmtObjects)
                                    {         
                                        ulFreeMemory            = GetResultUInt64(queryMgmt.Query.QueryString, "AvailableBytes", mgmtObject);
                                        ulPageReadsPerSec       = GetResultUInt64(queryMgmt.Query.QueryString, "PageReadsPerSec", mgmtObject);
                                        ulPageWritesPerSec      = GetResultUInt64(queryMgmt.Query.QueryString, "PageWritesPerSec", mgmtObject);
                                        ulPagesInputPerSec      = GetResultUInt64(queryMgmt.Query.QueryString, "PagesInputPerSec", mgmtObject);
                                        ulPagesOutputPerSec     = GetResultUInt64(queryMgmt.Query.QueryString, "PagesOutputPerSec", mgmtObject);
                                        ulFrequency_Sys100NS    = GetResultUInt64(queryMgmt.Query.QueryString, "Frequency_Sys100NS", mgmtObject);
                                        ulTimestamp             = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                        mgmtObject.Dispose();
                                        break;
                                    }

                                    if (drWindowsPerfData != null)
                                    {
                                        // FreeMemory is the current AvailableBytes reading, not a
                                        // delta; ConvertToInt64 takes a double, so the ulong
                                        // passes through double first, which keeps exact integers
                                        // only up to 2^53.
                                        drWindowsPerfData.FreeMemory                        = ConvertToInt64(ulFreeMemory);

                                        ulong ulDeltaPageReadsPerSec;
                                        ulong ulDeltaPageWritesPerSec;
                                        ulong ulDeltaPagesInputPerSec;
                                        ulong ulDeltaPagesOutputPerSec;
                                        ulong ulDeltaTimestamp;

                                        // Each paging counter gets the same guard: the new reading
                                        // minus the baseline, or 0 when the reading fell below the
                                        // baseline, which keeps the unsigned subtraction from
                                        // wrapping.
                                        if (ulPageReadsPerSec >= m_ulPageReadsPerSec)
                                        {
                                            ulDeltaPageReadsPerSec  = ulPageReadsPerSec - m_ulPageReadsPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaPageReadsPerSec  = 0;
                                        }

                                        if (ulPageWritesPerSec >= m_ulPageWritesPerSec)
                                        {
                                            ulDeltaPageWritesPerSec = ulPageWritesPerSec - m_ulPageWritesPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaPageWritesPerSec = 0;
                                        }

                                        if (ulPagesInputPerSec >= m_ulPagesInputPerSec)
                                        {
                                            ulDeltaPagesInputPerSec = ulPagesInputPerSec - m_ulPagesInputPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaPagesInputPerSec = 0;
                                        }

                                        if (ulPagesOutputPerSec >= m_ulPagesOutputPerSec)
                                        {
                                            ulDeltaPagesOutputPerSec = ulPagesOutputPerSec - m_ulPagesOutputPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaPagesOutputPerSec = 0;
                                        }

                                        if (ulTimestamp >= m_ulTimeStampMemory)
                                        {
                                            ulDeltaTimestamp = ulTimestamp - m_ulTimeStampMemory;
                                        }
                                        else
                                        {
                                            ulDeltaTimestamp = 0;
                                        }

                                        // Elapsed seconds are timestamp delta /
                                        // Frequency_Sys100NS, and each rate is counter delta /
                                        // elapsed seconds. Example: 500 page reads over a
                                        // timestamp delta of 50,000,000 at frequency 10,000,000 is
                                        // 5 seconds, so 100 reads per second. A zero delta or
                                        // frequency writes zeros instead of dividing by zero.
                                        if (ulDeltaTimestamp > 0 && ulFrequency_Sys100NS > 0)
                                        {
                                            double dPageReadsPerSec     = ulDeltaPageReadsPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            double dPageWritesPerSec    = ulDeltaPageWritesPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            double dPagesInputPerSec    = ulDeltaPagesInputPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            double dPagesOutputPerSec   = ulDeltaPagesOutputPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);

                                            // ConvertToInt32 rounds halves to even, and logs and
                                            // returns 0 for a rate outside the Int32 range.
                                            drWindowsPerfData.PageReadsPerSec   = ConvertToInt32(dPageReadsPerSec);
                                            drWindowsPerfData.PageWritesPerSec  = ConvertToInt32(dPageWritesPerSec);
                                            drWindowsPerfData.PagesInputPerSec  = ConvertToInt32(dPagesInputPerSec);
                                            drWindowsPerfData.PagesOutputPerSec = ConvertToInt32(dPagesOutputPerSec);
                                        }
                                        else
                                        {
                                            drWindowsPerfData.PageReadsPerSec   = 0;
                                            drWindowsPerfData.PageWritesPerSec  = 0;
                                            drWindowsPerfData.PagesInputPerSec  = 0;
                                            drWindowsPerfData.PagesOutputPerSec = 0;
                                        }

                                        // Baselines move forward together with the timestamp only
                                        // when a row was given, so each counter's next delta spans
                                        // the same interval as the timestamp's.
                                        m_ulPageReadsPerSec                     = ulPageReadsPerSec;
                                        m_ulPageWritesPerSec                    = ulPageWritesPerSec;
                                        m_ulPagesInputPerSec                    = ulPagesInputPerSec;
                                        m_ulPagesOutputPerSec                   = ulPagesOutputPerSec;
                                        m_ulTimeStampMemory                     = ulTimestamp;
                                    }
                                    
                                    return true;
                                }
                            }
                        }
                    }
                }

                #region ExceptionHandling
                catch (Exception e)
                {
                    m_sLastError = "GetWin32PerfRawDataPerfOSMemory() - " + e.Message;
                    LogLastError();
                }
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Takes the baseline for the _Total logical-disk instance: busy time with its base,
        /// transfer, read and write counts, byte counts, queue length and timestamp. Sets its flag
        /// on the first instance and returns true; an empty result or an exception returns false,
        /// which InitializeWMI stores in the same flag.
        /// </summary>
        private bool InitWin32PerfRawDataPerfDiskLogicalDisk(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::InitWin32PerfRawDataPerfDiskLogicalDisk()");

            try
            {
                // The where clause keeps only the _Total instance, so the baselines cover all
                // logical disks together.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfDisk_LogicalDisk where Name = '_Total'"))
                {
                    if (queryMgmt != null)
                    {
                        // Check to see if WMI query for local computer, otherwise use 
                        //   specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get the raw operating system performance data
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // PercentDiskTime and PercentDiskTime_Base are read together
                                    // from one instance, because disk busy is later the ratio of
                                    // their changes.
                                    m_ulPercentDiskTime                         = GetResultUInt64(queryMgmt.Query.QueryString, "PercentDiskTime", mgmtObject);
                                    m_ulPercentDiskTimeBase                     = GetResultUInt64(queryMgmt.Query.QueryString, "PercentDiskTime_Base", mgmtObject);
                                    m_ulDiskTransfersPerSec                     = GetResultUInt64(queryMgmt.Query.QueryString, "DiskTransfersPerSec", mgmtObject);
                                    m_ulDiskReadsPerSec                         = GetResultUInt64(queryMgmt.Query.QueryString, "DiskReadsPerSec", mgmtObject);
                                    m_ulDiskWritesPerSec                        = GetResultUInt64(queryMgmt.Query.QueryString, "DiskWritesPerSec", mgmtObject);
                                    m_ulDiskBytesPerSec                         = GetResultUInt64(queryMgmt.Query.QueryString, "DiskBytesPerSec", mgmtObject);
                                    m_ulDiskReadBytesPerSec                     = GetResultUInt64(queryMgmt.Query.QueryString, "DiskReadBytesPerSec", mgmtObject);
                                    m_ulDiskWriteBytesPerSec                    = GetResultUInt64(queryMgmt.Query.QueryString, "DiskWriteBytesPerSec", mgmtObject);                                    
                                    m_ulAvgDiskQueueLength                      = GetResultUInt64(queryMgmt.Query.QueryString, "AvgDiskQueueLength", mgmtObject);
                                    m_ulTimeStampDisk                           = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                    m_bWin32PerfRawDataPerfDiskLogicalDisk      = true;
                                    mgmtObject.Dispose();

                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            #region ExceptionHandling
            catch (Exception e)
            {
                if (e.Message.Contains("Invalid class"))
                {
                    m_bWin32PerfRawDataPerfDiskLogicalDisk  = false;
                }
                m_sLastError = "InitWin32PerfRawDataPerfDiskLogicalDisk() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Reads the _Total disk counters again and writes free megabytes and free-space percent
        /// from this sample alone, disk busy from the change in busy time over the change in its
        /// base, and per-second transfer, read, write and byte rates plus queue length from the
        /// changes over elapsed time; then moves every baseline forward. Returns false without
        /// querying when the class could not be read at initialization.
        /// </summary>
        private bool GetWin32PerfRawDataPerfDiskLogicalDisk(ManagementScope scopeMgmt, PecansDataSet.WindowsPerfDataRow drWindowsPerfData)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32PerfRawDataPerfDiskLogicalDisk()");

            if (m_bWin32PerfRawDataPerfDiskLogicalDisk)
            {
                try
                {
                    using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfDisk_LogicalDisk where Name = '_Total'"))
                    {
                        if (queryMgmt != null)
                        {
                            // Check to see if WMI query for local computer, otherwise use 
                            //   specified computer name
                            if (!m_bLocalComputer && scopeMgmt != null)
                            {
                                queryMgmt.Scope = scopeMgmt;
                            }

                            // Get the raw operating system performance data
                            using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                            {
                                if (mgmtObjects != null)
                                {
                                    // Free megabytes, the free-space pair and the frequency are
                                    // used from this sample only and have no baseline; the
                                    // remaining readings pair with m_ul baseline fields.
                                    ulong ulFreeMegabytes        = 0;
                                    ulong ulPercentFreeSpace        = 0;
                                    ulong ulPercentFreeSpace_Base   = 0;
                                    ulong ulPercentDiskTime         = 0;
                                    ulong ulPercentDiskTimeBase     = 0;
                                    ulong ulDiskTransfersPerSec     = 0;
                                    ulong ulDiskReadsPerSec         = 0;
                                    ulong ulDiskWritesPerSec        = 0;
                                    ulong ulDiskBytesPerSec         = 0;
                                    ulong ulDiskReadBytesPerSec     = 0;
                                    ulong ulDiskWriteBytesPerSec    = 0;                               
                                    ulong ulAvgDiskQueueLength      = 0;
                                    ulong ulFrequency_Sys100NS      = 0;
                                    ulong ulTimestamp               = 0;

                                    // Only the first instance is read; the break leaves the loop
                                    // after it.
                                    foreach (ManagementObject mgmtObject in mgmtObjects)
                                    {
                                        ulFreeMegabytes             = GetResultUInt64(queryMgmt.Query.QueryString, "FreeMegabytes", mgmtObject);
                                        ulPercentFreeSpace          = GetResultUInt64(queryMgmt.Query.QueryString, "PercentFreeSpace", mgmtObject);
                                        ulPercentFreeSpace_Base     = GetResultUInt64(queryMgmt.Query.QueryString, "PercentFreeSpace_Base", mgmtObject);
                                        ulPercentDiskTime           = GetResultUInt64(queryMgmt.Query.QueryString, "PercentDiskTime", mgmtObject);
                                        ulPercentDiskTimeBase       = GetResultUInt64(queryMgmt.Query.QueryString, "PercentDiskTime_Base", mgmtObject);
                                        ulDiskTransfersPerSec       = GetResultUInt64(queryMgmt.Query.QueryString, "DiskTransfersPerSec", mgmtObject);
                                        ulDiskReadsPerSec           = GetResultUInt64(queryMgmt.Query.QueryString, "DiskReadsPerSec", mgmtObject);
                                        ulDiskWritesPerSec          = GetResultUInt64(queryMgmt.Query.QueryString, "DiskWritesPerSec", mgmtObject);
                                        ulDiskBytesPerSec           = GetResultUInt64(queryMgmt.Query.QueryString, "DiskBytesPerSec", mgmtObject);
                                        ulDiskReadBytesPerSec       = GetResultUInt64(queryMgmt.Query.QueryString, "DiskReadBytesPerSec", mgmtObject);
                                        ulDiskWriteBytesPerSec      = GetResultUInt64(queryMgmt.Query.QueryString, "DiskWriteBytesPerSec", mgmtObject);
                                        ulAvgDiskQueueLength        = GetResultUInt64(queryMgmt.Query.QueryString, "AvgDiskQueueLength", mgmtObject);
                                        ulFrequency_Sys100NS        = GetResultUInt64(queryMgmt.Query.QueryString, "Frequency_Sys100NS", mgmtObject);
                                        ulTimestamp                 = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                        mgmtObject.Dispose();
                                        break;
                                    }

                                    if (drWindowsPerfData != null)
                                    {
                                        // FreeMegabytes is stored as read, not as a change.
                                        drWindowsPerfData.DiskFreeSpaceMB       = ConvertToInt64(ulFreeMegabytes);

                                        ulong ulDeltaDiskPercentDiskTime;
                                        ulong ulDeltaDiskPercentDiskTimeBase;

                                        // Busy time and its base each get the guard against
                                        // unsigned wrap: a reading below the baseline gives a
                                        // delta of 0.
                                        if (ulPercentDiskTime >= m_ulPercentDiskTime)
                                        {
                                            ulDeltaDiskPercentDiskTime = ulPercentDiskTime - m_ulPercentDiskTime;
                                        }
                                        else
                                        {
                                            ulDeltaDiskPercentDiskTime = 0;
                                        }

                                        if (ulPercentDiskTimeBase >= m_ulPercentDiskTimeBase)
                                        {
                                            ulDeltaDiskPercentDiskTimeBase = ulPercentDiskTimeBase - m_ulPercentDiskTimeBase;
                                        }
                                        else
                                        {
                                            ulDeltaDiskPercentDiskTimeBase = 0;
                                        }


                                        ulong ulDeltaDiskTransfersPerSec;
                                        ulong ulDeltaDiskReadsPerSec;
                                        ulong ulDeltaDiskWritesPerSec;
                                        ulong ulDeltaDiskBytesPerSec;
                                        ulong ulDeltaDiskReadBytesPerSec;
                                        ulong ulDeltaDiskWriteBytesPerSec;
                                        ulong ulDeltaAvgDiskQueueLength;
                                        ulong ulDeltaTimestamp;

                                        // The same guard applies to each rate counter and to the
                                        // queue length counter below.
                                        if (ulDiskTransfersPerSec >= m_ulDiskTransfersPerSec)
                                        {
                                            ulDeltaDiskTransfersPerSec = ulDiskTransfersPerSec - m_ulDiskTransfersPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaDiskTransfersPerSec = 0;
                                        }

                                        if (ulDiskReadsPerSec >= m_ulDiskReadsPerSec)
                                        {
                                            ulDeltaDiskReadsPerSec = ulDiskReadsPerSec - m_ulDiskReadsPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaDiskReadsPerSec = 0;
                                        }

                                        if (ulDiskWritesPerSec >= m_ulDiskWritesPerSec)
                                        {
                                            ulDeltaDiskWritesPerSec = ulDiskWritesPerSec - m_ulDiskWritesPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaDiskWritesPerSec = 0;
                                        }

                                        if (ulDiskBytesPerSec >= m_ulDiskBytesPerSec)
                                        {
                                            ulDeltaDiskBytesPerSec = ulDiskBytesPerSec - m_ulDiskBytesPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaDiskBytesPerSec = 0;
                                        }

                                        if (ulDiskReadBytesPerSec >= m_ulDiskReadBytesPerSec)
                                        {
                                            ulDeltaDiskReadBytesPerSec      = ulDiskReadBytesPerSec - m_ulDiskReadBytesPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaDiskReadBytesPerSec      = 0;
                                        }

                                        if (ulDiskWriteBytesPerSec >= m_ulDiskWriteBytesPerSec)
                                        {
                                            ulDeltaDiskWriteBytesPerSec     = ulDiskWriteBytesPerSec - m_ulDiskWriteBytesPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaDiskWriteBytesPerSec     = 0;
                                        }

                                        if (ulAvgDiskQueueLength >= m_ulAvgDiskQueueLength)
                                        {
                                            ulDeltaAvgDiskQueueLength       = ulAvgDiskQueueLength - m_ulAvgDiskQueueLength;
                                        }
                                        else
                                        {
                                            ulDeltaAvgDiskQueueLength       = 0;
                                        }

                                        if (ulTimestamp >= m_ulTimeStampDisk)
                                        {
                                            ulDeltaTimestamp = ulTimestamp - m_ulTimeStampDisk;
                                        }
                                        else
                                        {
                                            ulDeltaTimestamp = 0;
                                        }

                                        // Free-space percent uses this sample's own ratio, not a
                                        // delta: PercentFreeSpace / PercentFreeSpace_Base x 100.
                                        // Example: 40,000 over 100,000 gives 40. A zero base
                                        // stores 0 instead of dividing by zero, and the result is
                                        // clamped to 0..100.
                                        if (ulPercentFreeSpace_Base > 0)
                                        {
                                            double dDiskFreeSpacePct    = ((double)ulPercentFreeSpace / (double)ulPercentFreeSpace_Base) * 100;
                                            if (dDiskFreeSpacePct < 0)
                                            {
                                                dDiskFreeSpacePct = 0;
                                            }
                                            if (dDiskFreeSpacePct > 100)
                                            {
                                                dDiskFreeSpacePct = 100;
                                            }
                                            drWindowsPerfData.DiskFreeSpacePct          = ConvertToInt16(dDiskFreeSpacePct);
                                        }
                                        else
                                        {
                                            drWindowsPerfData.DiskFreeSpacePct = 0;
                                        }

             
                                        // Disk busy is the change in busy time over the change in
                                        // its base, x 100, clamped to 0..100. Example: +3,000,000
                                        // over +10,000,000 gives 30 percent. A base change of 0,
                                        // including a clamped decrease, stores 0.
                                        if (ulDeltaDiskPercentDiskTimeBase > 0)
                                        {
                                            double dDiskBusy            = ((double)ulDeltaDiskPercentDiskTime / (double)ulDeltaDiskPercentDiskTimeBase) * 100;
                                            if (dDiskBusy < 0)
                                            {
                                                dDiskBusy = 0;
                                            }
                                            if (dDiskBusy > 100)
                                            {
                                                dDiskBusy = 100;
                                            }
                                            drWindowsPerfData.DiskBusy                  = ConvertToInt16(dDiskBusy);
                                        }
                                        else
                                        {
                                            drWindowsPerfData.DiskBusy                  = 0;
                                        }


                                        // Each rate is counter delta divided by elapsed seconds,
                                        // with elapsed seconds = timestamp delta /
                                        // Frequency_Sys100NS. Example: 1,200 transfers over a
                                        // timestamp delta of 30,000,000 at frequency 10,000,000 is
                                        // 3 seconds, giving 400 transfers per second.
                                        if (ulDeltaTimestamp > 0 && ulFrequency_Sys100NS > 0)
                                        {
                                            double dDiskTransfersPerSec     = ulDeltaDiskTransfersPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.DiskTransfersPerSec       = ConvertToInt32(dDiskTransfersPerSec);
                                            double dDiskReadsPerSec         = ulDeltaDiskReadsPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.DiskReadsPerSec           = ConvertToInt32(dDiskReadsPerSec);
                                            double dDiskWritesPerSec        = ulDeltaDiskWritesPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.DiskWritesPerSec          = ConvertToInt32(dDiskWritesPerSec);

                                            double dDiskBytesPerSec         = ulDeltaDiskBytesPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            // Byte rates go through ConvertToInt64 because they
                                            // can pass the Int32 range, while the count rates
                                            // above use ConvertToInt32.
                                            drWindowsPerfData.DiskBytesPerSec           = ConvertToInt64(dDiskBytesPerSec);
                                            double dDiskReadBytesPerSec     = ulDeltaDiskReadBytesPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.DiskReadBytesPerSec       = ConvertToInt64(dDiskReadBytesPerSec);
                                            double dDiskWriteBytesPerSec    = ulDeltaDiskWriteBytesPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.DiskWriteBytesPerSec      = ConvertToInt64(dDiskWriteBytesPerSec);

                                            // Queue length divides its counter change by the raw
                                            // timestamp change, without Frequency_Sys100NS.
                                            // Example: +20,000,000 over +10,000,000 gives 2.
                                            double dAvgDiskQueueLength      = (double)ulDeltaAvgDiskQueueLength / (double)ulDeltaTimestamp;
                                            drWindowsPerfData.DiskQueueLength           = ConvertToInt64(dAvgDiskQueueLength);
                                        }
                                        else
                                        {
                                            drWindowsPerfData.DiskTransfersPerSec       = 0;
                                            drWindowsPerfData.DiskReadsPerSec           = 0;
                                            drWindowsPerfData.DiskWritesPerSec          = 0;
                                            drWindowsPerfData.DiskBytesPerSec           = 0;
                                            drWindowsPerfData.DiskReadBytesPerSec       = 0;
                                            drWindowsPerfData.DiskWriteBytesPerSec      = 0;
                                            drWindowsPerfData.DiskQueueLength           = 0;
                                        }

                                        // All ten baselines move forward together after the row is
                                        // filled, so on the next poll every disk value is measured
                                        // over the same interval.
                                        m_ulPercentDiskTime                             = ulPercentDiskTime;  
                                        m_ulPercentDiskTimeBase                         = ulPercentDiskTimeBase;  
                                        m_ulDiskTransfersPerSec                         = ulDiskTransfersPerSec; 
                                        m_ulDiskReadsPerSec                             = ulDiskReadsPerSec; 
                                        m_ulDiskWritesPerSec                            = ulDiskWritesPerSec; 
                                        m_ulDiskBytesPerSec                             = ulDiskBytesPerSec; 
                                        m_ulDiskReadBytesPerSec                         = ulDiskReadBytesPerSec; 
                                        m_ulDiskWriteBytesPerSec                        = ulDiskWriteBytesPerSec; 
                                        m_ulAvgDiskQueueLength                          = ulAvgDiskQueueLength;
                                        m_ulTimeStampDisk                               = ulTimestamp;          
                                    }
                                    
                                    return true;
                                }
                            }
                        }
                    }
                }

                #region ExceptionHandling
                catch (Exception e)
                {
                    m_sLastError = "GetWin32PerfRawDataPerfDiskLogicalDisk() - " + e.Message;
                    LogLastError();
                }
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Takes the network baselines by adding up every Win32_PerfRawData_Tcpip_NetworkInterface
        /// instance. The sums start from zero, so a rerun after an unreachable poll starts anew.
        /// </summary>
        private bool InitWin32PerfRawDataTcpipNetworkInterface(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::InitWin32PerfRawDataTcpipNetworkInterface()");

            try
            {
                // No where clause: every network interface instance is returned and summed into
                // one baseline.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_Tcpip_NetworkInterface"))
                {
                    if (queryMgmt != null)
                    {
                        // Check to see if WMI query for local computer, otherwise use 
                        //   specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }
                               
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                m_ulNetBytesTotalPerSec = m_ulNetBytesSentPerSec = m_ulNetBytesReceivedPerSec = 0;
                                m_ulNetPacketsTotalPerSec = m_ulNetPacketsSentPerSec = m_ulNetPacketsReceivedPerSec = 0;
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // Sum all network interface data
                                    m_ulNetBytesTotalPerSec      += GetResultUInt64(queryMgmt.Query.QueryString, "BytesTotalPerSec", mgmtObject);
                                    m_ulNetBytesSentPerSec       += GetResultUInt64(queryMgmt.Query.QueryString, "BytesSentPerSec", mgmtObject);
                                    m_ulNetBytesReceivedPerSec   += GetResultUInt64(queryMgmt.Query.QueryString, "BytesReceivedPerSec", mgmtObject);
                                    m_ulNetPacketsTotalPerSec    += GetResultUInt64(queryMgmt.Query.QueryString, "PacketsPerSec", mgmtObject);
                                    m_ulNetPacketsSentPerSec     += GetResultUInt64(queryMgmt.Query.QueryString, "PacketsSentPerSec", mgmtObject);
                                    m_ulNetPacketsReceivedPerSec += GetResultUInt64(queryMgmt.Query.QueryString, "PacketsReceivedPerSec", mgmtObject);
                                    // The timestamp is overwritten by each instance, so the
                                    // baseline time comes from the last one; the Get reader does
                                    // the same, so both ends of the time delta come from the last
                                    // instance.
                                    m_ulTimeStampNet            = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                    // The flag is set inside the loop only; with no instances the
                                    // method still returns true, and InitializeWMI assigns that
                                    // true to the same flag.
                                    m_bWin32PerfRawDataTcpipNetworkInterface = true;
                                    mgmtObject.Dispose();
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                // As in the other Init readers, the invalid-class test clears the flag, and the
                // false return does the same through InitializeWMI for any failure.
                if (e.Message.Contains("Invalid class"))
                {
                    m_bWin32PerfRawDataTcpipNetworkInterface = false;
                }
                m_sLastError = "InitWin32PerfRawDataTcpipNetworkInterface() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Sums every network interface's counters into one machine-wide sample, stores the summed
        /// CurrentBandwidth as read, turns byte and packet counter changes into per-second rates,
        /// logs any byte rate above ten billion together with all its inputs, and moves the summed
        /// baselines forward. Returns false without querying when the class could not be read at
        /// initialization.
        /// </summary>
        private bool GetWin32PerfRawDataTcpipNetworkInterface(ManagementScope scopeMgmt, PecansDataSet.WindowsPerfDataRow drWindowsPerfData)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32PerfRawDataTcpipNetworkInterface()");

            if (m_bWin32PerfRawDataTcpipNetworkInterface)
            {
                try
                {
                    using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_Tcpip_NetworkInterface"))
                    {
                        if (queryMgmt != null)
                        {
                            // Check to see if WMI query for local computer, otherwise use 
                            //   specified computer name
                            if (!m_bLocalComputer && scopeMgmt != null)
                            {
                                queryMgmt.Scope = scopeMgmt;
                            }
                            
                                   
                            using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                            {
                                if (mgmtObjects != null)
                                {
                                    // Sums start at 0 on each poll to match the summed baselines;
                                    // an empty result leaves every sum and the timestamp at 0, so
                                    // every rate comes out 0.
                                    ulong ulCurrentBandwidth        = 0;
                                    ulong ulBytesTotalPerSec        = 0;
                                    ulong ulBytesSentPerSec         = 0;
                                    ulong ulBytesReceivedPerSec     = 0;
                                    ulong ulPacketsPerSec           = 0;
                                    ulong ulPacketsSentPerSec       = 0;
                                    ulong ulPacketsReceivedPerSec   = 0;
                                    ulong ulFrequency_Sys100NS      = 0;
                                    ulong ulTimestamp               = 0;

                                    foreach (ManagementObject mgmtObject in mgmtObjects)
                                    {
                                        // CurrentBandwidth is summed across interfaces and stored
                                        // as read, with no delta.
                                        ulCurrentBandwidth         += GetResultUInt64(queryMgmt.Query.QueryString, "CurrentBandwidth", mgmtObject);
                                        ulBytesTotalPerSec         += GetResultUInt64(queryMgmt.Query.QueryString, "BytesTotalPerSec", mgmtObject);
                                        ulBytesSentPerSec          += GetResultUInt64(queryMgmt.Query.QueryString, "BytesSentPerSec", mgmtObject);
                                        ulBytesReceivedPerSec      += GetResultUInt64(queryMgmt.Query.QueryString, "BytesReceivedPerSec", mgmtObject);
                                        ulPacketsPerSec            += GetResultUInt64(queryMgmt.Query.QueryString, "PacketsPerSec", mgmtObject);
                                        ulPacketsSentPerSec        += GetResultUInt64(queryMgmt.Query.QueryString, "PacketsSentPerSec", mgmtObject);
                                        ulPacketsReceivedPerSec    += GetResultUInt64(queryMgmt.Query.QueryString, "PacketsReceivedPerSec", mgmtObject);
                                        // Frequency and timestamp are overwritten per instance, so
                                        // the last interface's values are used, as in the Init
                                        // reader.
                                        ulFrequency_Sys100NS        = GetResultUInt64(queryMgmt.Query.QueryString, "Frequency_Sys100NS", mgmtObject);
                                        ulTimestamp                 = GetResultUInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                        mgmtObject.Dispose();
                                    }

                                    if (drWindowsPerfData != null)
                                    {
                                        // The bandwidth sum passes through double on its way to
                                        // Int64, like the other rate values.
                                        drWindowsPerfData.NetBandwidth                                    = ConvertToInt64(ulCurrentBandwidth);

                                        ulong ulDeltaBytesTotalPerSec;
                                        ulong ulDeltaBytesSentPerSec;
                                        ulong ulDeltaBytesReceivedPerSec;
                                        ulong ulDeltaPacketsPerSec;
                                        ulong ulDeltaPacketsSentPerSec;
                                        ulong ulDeltaPacketsReceivedPerSec;
                                        ulong ulDeltaTimestamp;

                                        // Each summed counter is compared with its summed
                                        // baseline; when the sum fell, for example because an
                                        // interface present last time is gone, the delta is 0 for
                                        // this poll.
                                        if (ulBytesTotalPerSec >= m_ulNetBytesTotalPerSec)
                                        {
                                            ulDeltaBytesTotalPerSec = ulBytesTotalPerSec - m_ulNetBytesTotalPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaBytesTotalPerSec = 0;
                                        }

                                        if (ulBytesSentPerSec >= m_ulNetBytesSentPerSec)
                                        {
                                            ulDeltaBytesSentPerSec = ulBytesSentPerSec - m_ulNetBytesSentPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaBytesSentPerSec = 0;
                                        }

                                        if (ulBytesReceivedPerSec >= m_ulNetBytesReceivedPerSec)
                                        {
                                            ulDeltaBytesReceivedPerSec = ulBytesReceivedPerSec - m_ulNetBytesReceivedPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaBytesReceivedPerSec = 0;
                                        }


                                        if (ulPacketsPerSec >= m_ulNetPacketsTotalPerSec)
                                        {
                                            ulDeltaPacketsPerSec = ulPacketsPerSec - m_ulNetPacketsTotalPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaPacketsPerSec = 0;
                                        }

                                        if (ulPacketsSentPerSec >= m_ulNetPacketsSentPerSec)
                                        {
                                            ulDeltaPacketsSentPerSec = ulPacketsSentPerSec - m_ulNetPacketsSentPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaPacketsSentPerSec = 0;
                                        }

                                        if (ulPacketsReceivedPerSec >= m_ulNetPacketsReceivedPerSec)
                                        {
                                            ulDeltaPacketsReceivedPerSec = ulPacketsReceivedPerSec - m_ulNetPacketsReceivedPerSec;
                                        }
                                        else
                                        {
                                            ulDeltaPacketsReceivedPerSec = 0;
                                        }

                                        if (ulTimestamp >= m_ulTimeStampNet)
                                        {
                                            ulDeltaTimestamp = ulTimestamp - m_ulTimeStampNet;
                                        }
                                        else
                                        {
                                            ulDeltaTimestamp = 0;
                                        }


                                        // Rates are delta / (timestamp delta / frequency).
                                        // Example: 6,000,000 bytes over a timestamp delta of
                                        // 20,000,000 at frequency 10,000,000 is 2 seconds, so
                                        // 3,000,000 bytes per second.
                                        if (ulDeltaTimestamp > 0 && ulFrequency_Sys100NS > 0)
                                        {
                                            double dNetBytesTotalPerSec = ulDeltaBytesTotalPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.NetBytesTotalPerSec       = ConvertToInt64(dNetBytesTotalPerSec);

                                            double dNetBytesSentPerSec = ulDeltaBytesSentPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.NetBytesSentPerSec        = ConvertToInt64(dNetBytesSentPerSec);
                                            // Values above 10,000,000,000 bytes per second are
                                            // logged through ForceLogLastError with every input of
                                            // the calculation and both baselines; the row keeps
                                            // the value.
                                            if (drWindowsPerfData.NetBytesSentPerSec > 10000000000) // If the number is greater than 10 GB
                                            {
                                                m_sLastError = "NetBytesSentPerSec too big: dNetBytesSentPerSec: " + dNetBytesSentPerSec + " ulDeltaNetBytesSentPerSec: " + ulDeltaBytesSentPerSec + " ulDeltaTimeStampNet: " + ulDeltaTimestamp + " ulFrequency_Sys100NS: " + ulFrequency_Sys100NS + " m_ulTimeStampNet: " + m_ulTimeStampNet + " ulTimestamp_Sys100NS: " + ulTimestamp + " ulNetBytesSentPerSec:" + ulBytesSentPerSec + " m_ulNetBytesSentPerSec: " + m_ulNetBytesSentPerSec;
                                                ForceLogLastError();
                                            }

                                            double dNetBytesReceivedPerSec = ulDeltaBytesReceivedPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.NetBytesReceivedPerSec    = ConvertToInt64(dNetBytesReceivedPerSec);
                                            if (drWindowsPerfData.NetBytesReceivedPerSec > 10000000000) // If the number is greater than 10 GB
                                            {
                                                m_sLastError = "NetBytesReceivedPerSec too big: dNetBytesReceivedPerSec: " + dNetBytesReceivedPerSec + " ulDeltaNetBytesReceivedPerSec: " + ulDeltaBytesReceivedPerSec + " ulDeltaTimeStampNet: " + ulDeltaTimestamp + " ulFrequency_Sys100NS: " + ulFrequency_Sys100NS + " m_ulTimeStampNet: " + m_ulTimeStampNet + " ulTimestamp_Sys100NS: " + ulTimestamp + " ulNetBytesReceivedPerSec:" + ulBytesReceivedPerSec + " m_ulNetBytesReceivedPerSec: " + m_ulNetBytesReceivedPerSec;
                                                ForceLogLastError();
                                            }

                                            // Packet rates use the same formula, without the size
                                            // check.
                                            double dNetPacketsTotalPerSec = ulDeltaPacketsPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.NetPacketsTotalPerSec     = ConvertToInt64(dNetPacketsTotalPerSec);
                                            double dNetPacketsSentPerSec = ulDeltaPacketsSentPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.NetPacketsSentPerSec      = ConvertToInt64(dNetPacketsSentPerSec);
                                            double dNetPacketsReceivedPerSec = ulDeltaPacketsReceivedPerSec / ((double)ulDeltaTimestamp / (double)ulFrequency_Sys100NS);
                                            drWindowsPerfData.NetPacketsReceivedPerSec  = ConvertToInt64(dNetPacketsReceivedPerSec);
                                            
                                        }
                                        else
                                        {
                                            drWindowsPerfData.NetBytesTotalPerSec       = 0;
                                            drWindowsPerfData.NetBytesSentPerSec        = 0;
                                            drWindowsPerfData.NetBytesReceivedPerSec    = 0;
                                            drWindowsPerfData.NetPacketsTotalPerSec     = 0;
                                            drWindowsPerfData.NetPacketsSentPerSec      = 0;
                                            drWindowsPerfData.NetPacketsReceivedPerSec  = 0;
                                        }

                                        // The summed baselines move forward with the last
                                        // instance's timestamp, ready for the next poll's deltas.
                                        m_ulNetBytesTotalPerSec                             = ulBytesTotalPerSec;
                                        m_ulNetBytesSentPerSec                              = ulBytesSentPerSec;
                                        m_ulNetBytesReceivedPerSec                          = ulBytesReceivedPerSec;
                                        m_ulNetPacketsTotalPerSec                           = ulPacketsPerSec;
                                        m_ulNetPacketsSentPerSec                            = ulPacketsSentPerSec;
                                        m_ulNetPacketsReceivedPerSec                        = ulPacketsReceivedPerSec;
                                        m_ulTimeStampNet                                    = ulTimestamp;
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                }

                #region ExceptionHandling
                catch (Exception e)
                {
                    m_sLastError = "GetWin32PerfRawDataTcpipNetworkInterface() - " + e.Message;
                    LogLastError();
                }
                #endregion
            }

            return false;
        }

        /// <summary>
        /// Checks that the per-process class returns instances: the flag is set inside the loop,
        /// while the method itself returns true once the query runs, whatever the count. No counter
        /// baselines are kept for processes.
        /// </summary>
        private bool InitWin32PerfRawDataPerfProcProcess(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::InitWin32PerfRawDataPerfProcProcess()");

            try
            {
                // This check queries every instance, the _Total aggregate included, while the Get
                // reader below excludes it.
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfProc_Process"))
                {
                    if (queryMgmt != null)
                    {
                        // Check to see if WMI query for local computer, otherwise use 
                        //   specified computer name
                        if (!m_bLocalComputer && scopeMgmt != null)
                        {
                            queryMgmt.Scope = scopeMgmt;
                        }

                        // Get the raw process performance data

                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    m_bWin32PerfRawDataPerfProcProcess = true;
                                    mgmtObject.Dispose();
                                }
                                return true;
                            }
                        }
                    }
                }
            }

            #region ExceptionHandling
            catch (Exception e)
            {
                if (e.Message.Contains("Invalid class"))
                {
                    m_bWin32PerfRawDataPerfProcProcess = false;
                }

                m_sLastError = "InitWin32PerfRawDataPerfProcProcess() - " + e.Message;
                LogLastError();
            }
            #endregion

            return false;
        }

        /// <summary>
        /// Inserts one WindowsProcRawDataRow per process instance, excluding the _Total aggregate,
        /// with process and parent ids, process name and the raw PercentProcessorTime,
        /// Timestamp_Sys100NS and Frequency_Sys100NS values. No delta is taken here, unlike the
        /// machine-wide readers, so the rows hold raw counters, not rates. Returns false without
        /// querying when no process instance was seen at initialization.
        /// </summary>
        private bool GetWin32PerfRawDataPerfProcProcess(ManagementScope scopeMgmt)
        {
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetWin32PerfRawDataPerfProcProcess()");

            if (m_bWin32PerfRawDataPerfProcProcess)
            {
                try
                {
                    // The != '_Total' clause drops the aggregate instance on the target, so only
                    // real processes become rows.
                    using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select * from Win32_PerfRawData_PerfProc_Process where Name != '_Total'"))
                    {
                        if (queryMgmt != null)
                        {
                            // Check to see if WMI query for local computer, otherwise use 
                            //   specified computer name
                            if (!m_bLocalComputer && scopeMgmt != null)
                            {
                                queryMgmt.Scope = scopeMgmt;
                            }

                            // Get the raw process performance data

                            using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                            {
                                if (mgmtObjects != null)
                                {
                                    foreach (ManagementObject mgmtObject in mgmtObjects)
                                    {
                                        // A new row per process; a null row skips the insert while
                                        // the instance is still disposed.
                                        PecansDataSet.WindowsProcRawDataRow drProcRawData    = SqlCeWrapper.NewWindowsProcRawDataRow();
                                        if (drProcRawData != null)
                                        {
                                            drProcRawData.ID                            = m_lCollectionID;
                                            drProcRawData.Name                          = m_sWin32ComputerSystemName;
                                            drProcRawData.Domain                        = m_sWin32ComputerSystemDomain;
                                            // Same poll timestamp as the performance row, so this
                                            // poll's process rows and that row share one
                                            // TimeStamp.
                                            drProcRawData.TimeStamp                     = m_timeStamp;

                                            // IDProcess and CreatingProcessID become ProcessID and
                                            // ParentID; missing values read as 0.
                                            drProcRawData.ProcessID                     = GetResultInt32(queryMgmt.Query.QueryString, "IDProcess", mgmtObject);
                                            drProcRawData.ParentID                      = GetResultInt32(queryMgmt.Query.QueryString, "CreatingProcessID", mgmtObject);
                                            drProcRawData.ProcessName                   = GetResultString(queryMgmt.Query.QueryString, "Name", mgmtObject);
                                            // Raw counters are read with GetResultInt64, so a
                                            // value above Int64.MaxValue logs an overflow and
                                            // stores 0.
                                            drProcRawData.TimeStamp_Sys100NS            = GetResultInt64(queryMgmt.Query.QueryString, "Timestamp_Sys100NS", mgmtObject);
                                            drProcRawData.Frequency_Sys100NS            = GetResultInt64(queryMgmt.Query.QueryString, "Frequency_Sys100NS", mgmtObject);
                                            drProcRawData.PercentProcessorTime          = GetResultInt64(queryMgmt.Query.QueryString, "PercentProcessorTime", mgmtObject);

                                            // Rows are inserted one per process as the loop runs;
                                            // an exception midway returns false with earlier rows
                                            // kept.
                                            SqlCeWrapper.InsertNewRow(drProcRawData);
                                        }
                                        mgmtObject.Dispose();
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                }

                #region ExceptionHandling
                catch (Exception e)
                {
                    m_sLastError = "GetWin32PerfRawDataPerfProcProcess() - " + e.Message;
                    LogLastError();
                }
                #endregion
            }

            return false;
        }



        // NON - WMI METHODS
        private string GetLocalComputerName()
        {
            // Returns the local machine's name with two leading backslashes, for example \\PC01,
            // for the local test in EventInitialize. The searcher gets no scope, so it always
            // queries this machine, and Name is read directly, without GetResultString's trimming.
            // An empty result or any exception, including a null Name whose ToString throws, gives
            // an empty string.
            Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | ComputerButton::GetLocalComputerName()");

            // Empty string is the fallback; the local test in EventInitialize then matches only
            // \\localhost, or an empty sComputerName.
            string sComputerName    = "";
            try
            {
                using (ManagementObjectSearcher queryMgmt = new ManagementObjectSearcher("select name from Win32_ComputerSystem"))
                {
                    if (queryMgmt != null)
                    {
                        using (ManagementObjectCollection mgmtObjects = queryMgmt.Get())
                        {
                            if (mgmtObjects != null)
                            {
                                foreach (ManagementObject mgmtObject in mgmtObjects)
                                {
                                    // Two backslashes are prefixed to match the \\NAME form of
                                    // sComputerName; the break keeps only the first instance.
                                    sComputerName   = @"\\" + mgmtObject["Name"].ToString();
                                    mgmtObject.Dispose();
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = "GetLocalComputerName() - " + e.Message;
                LogLastError();
            }
            #endregion

            return sComputerName;
        }





        // UTILITY METHODS
        private string GetResultString(string sQuery, string sProperty, ManagementObject objMgmt)
        {
            // Returns the property's string form, trimmed. A null property gives an empty string
            // without logging; any exception, such as a property the class lacks, is logged with
            // the query text and property name and also gives an empty string. The query text is
            // used only in that log message.
            string sWin32_Property          = "";

            try
            {
                if (objMgmt[sProperty] != null)
                {
                    sWin32_Property = objMgmt[sProperty].ToString();                                    
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("{0} : GetResultString({1}) <- {2}", sQuery, sProperty, e.Message);
                LogLastError();
            }
            #endregion
            // Trim strips leading and trailing spaces from every string read through this helper
            // before it reaches a row.
            return sWin32_Property.Trim();
        }

        /// <summary>
        /// Parses the property's string form with Convert.ToInt16. A null property gives 0 without
        /// logging; text that is not a number or lies outside -32768..32767 is logged with the raw
        /// text and gives 0. Example: a value of 40000 logs an overflow and returns 0.
        /// </summary>
        private Int16 GetResultInt16(string sQuery, string sProperty, ManagementObject objMgmt)
        {
            string sWin32_Property          = "";
            Int16 nWin32_Property           = 0;

            try
            {
                if (objMgmt[sProperty] != null)
                {
                    sWin32_Property         = objMgmt[sProperty].ToString();
                    nWin32_Property         = Convert.ToInt16(sWin32_Property);
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("{0} : GetResultInt16({1}) = {2} <- {3}", sQuery, sProperty, sWin32_Property, e.Message);
                LogLastError();
            }
            #endregion
            return nWin32_Property;
        }

        /// <summary>
        /// Same pattern for Int32: null gives 0 silently, while a parse or overflow failure is
        /// logged with the raw text and gives 0.
        /// </summary>
        private Int32 GetResultInt32(string sQuery, string sProperty, ManagementObject objMgmt)
        {
            string sWin32_Property          = "";
            Int32 lWin32_Property           = 0;

            try
            {
                if (objMgmt[sProperty] != null)
                {
                    sWin32_Property         = objMgmt[sProperty].ToString();
                    lWin32_Property         = Convert.ToInt32(sWin32_Property);
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("{0} : GetResultInt32({1}) = {2} <- {3}", sQuery, sProperty, sWin32_Property, e.Message);
                LogLastError();
            }
            #endregion
            return lWin32_Property;
        }

        /// <summary>
        /// Same pattern for Int64, up to 9,223,372,036,854,775,807; a larger unsigned counter logs
        /// an overflow and gives 0.
        /// </summary>
        private Int64 GetResultInt64(string sQuery, string sProperty, ManagementObject objMgmt)
        {
            string sWin32_Property          = "";
            Int64 lWin32_Property           = 0;

            try
            {
                if (objMgmt[sProperty] != null)
                {
                    sWin32_Property         = objMgmt[sProperty].ToString();
                    lWin32_Property         = Convert.ToInt64(sWin32_Property);
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("{0} : GetResultInt64({1}) = {2} <- {3}", sQuery, sProperty, sWin32_Property, e.Message);
                LogLastError();
            }
            #endregion
            return lWin32_Property;
        }

        /// <summary>
        /// Same pattern for UInt16: negative text such as -1, or anything above 65535, is logged
        /// and gives 0.
        /// </summary>
        private UInt16 GetResultUInt16(string sQuery, string sProperty, ManagementObject objMgmt)
        {
            string sWin32_Property          = "";
            UInt16 nWin32_Property          = 0;

            try
            {
                if (objMgmt[sProperty] != null)
                {
                    sWin32_Property         = objMgmt[sProperty].ToString();
                    nWin32_Property         = Convert.ToUInt16(sWin32_Property);
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("{0} : GetResultUInt16({1}) = {2} <- {3}", sQuery, sProperty, sWin32_Property, e.Message);
                LogLastError();
            }
            #endregion
            return nWin32_Property;
        }

        /// <summary>
        /// Same pattern for UInt32, covering 0..4,294,967,295.
        /// </summary>
        private UInt32 GetResultUInt32(string sQuery, string sProperty, ManagementObject objMgmt)
        {
            string sWin32_Property          = "";
            UInt32 lWin32_Property          = 0;

            try
            {
                if (objMgmt[sProperty] != null)
                {
                    sWin32_Property         = objMgmt[sProperty].ToString();
                    lWin32_Property         = Convert.ToUInt32(sWin32_Property);
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("{0} : GetResultUInt32({1}) = {2} <- {3}", sQuery, sProperty, sWin32_Property, e.Message);
                LogLastError();
            }
            #endregion
            return lWin32_Property;
        }

        /// <summary>
        /// Parses the raw performance counters over the full unsigned 64-bit range. A failure gives
        /// 0, which the callers' delta guards turn into a zero change when the baseline is larger.
        /// </summary>
        private UInt64 GetResultUInt64(string sQuery, string sProperty, ManagementObject objMgmt)
        {
            string sWin32_Property          = "";
            UInt64 lWin32_Property          = 0;

            try
            {
                if (objMgmt[sProperty] != null)
                {
                    sWin32_Property         = objMgmt[sProperty].ToString();
                    lWin32_Property         = Convert.ToUInt64(sWin32_Property);
                }
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("{0} : GetResultUInt64({1}) = {2} <- {3}", sQuery, sProperty, sWin32_Property, e.Message);
                LogLastError();
            }
            #endregion
            return lWin32_Property;
        }

        /// <summary>
        /// Converts a double with Convert.ToInt16, which rounds to the nearest whole number with
        /// halves going to even (2.5 gives 2, 3.5 gives 4). A value outside the Int16 range, or
        /// NaN, throws, is logged with the value's text and gives 0. The string form is taken first
        /// only so the log message can show the input.
        /// </summary>
        private Int16 ConvertToInt16(Double dValue)
        {
            string sNum     = "";
            Int16 nNum      = 0;

            try
            {
                sNum = Convert.ToString(dValue);
                // Convert.ToInt16 on a double rounds rather than truncates, so 99.6 percent is
                // stored as 100.
                nNum = Convert.ToInt16(dValue);
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("ConvertToInt16({0}) <- {1}", sNum, e.Message);
                LogLastError();
            }
            #endregion
            return nNum;
        }

        /// <summary>
        /// Same rounding and failure handling for Int32; a rate above 2,147,483,647 is logged and
        /// stored as 0.
        /// </summary>
        private Int32 ConvertToInt32(Double dValue)
        {
            string sNum     = "";
            Int32 lNum      = 0;

            try
            {
                sNum = Convert.ToString(dValue);
                lNum = Convert.ToInt32(dValue);
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("ConvertToInt32({0}) <- {1}", sNum, e.Message);
                LogLastError();
            }
            #endregion
            return lNum;
        }

        /// <summary>
        /// Same for Int64; used for byte counts and byte rates that can pass the Int32 range.
        /// </summary>
        private Int64 ConvertToInt64(Double dValue)
        {
            string sNum     = "";
            Int64 lNum      = 0;

            try
            {
                sNum = Convert.ToString(dValue);
                lNum = Convert.ToInt64(dValue);
            }
            #region ExceptionHandling
            catch (Exception e)
            {
                m_sLastError = string.Format("ConvertToInt64({0}) <- {1}", sNum, e.Message);
                LogLastError();
            }
            #endregion
            return lNum;
        }

    }
}
