/*
 * Runs a collection session. On load it builds one button per selected row of the CT01, CT02 and
 * CT03 tables, starts a background worker and a one-second DispatcherTimer, and on unload stops
 * both. Start Collection creates a collection record, reads its ID, copies the contact row under
 * that ID and hands the ID to every button. While collecting, the timer signals the worker about
 * every five minutes. The worker waits on three manual-reset events, updates the record's end time
 * itself, and posts the statistics request back to the UI thread, where each button is asked for
 * statistics. Errors are kept in m_sLastError and written as error-log rows only while logging is
 * on.
 */
using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Input;
using Common;

/*////////////////////////////////////////////////////////////////////////////////////////////////
////
////            CollectionPage
////
////////////////////////////////////////////////////////////////////////////////////////////////*/
namespace Collector
{
    public partial class CollectionPage : Page
    {
        private SqlCeWrapper wrapper = SqlCeWrapper.Instance;

        /// <summary>
        /// Created anew on each load by StartTimer. It ticks once a second on the UI thread and is
        /// stopped, not discarded, on unload.
        /// </summary>
        private DispatcherTimer         m_timer;
        /// <summary>
        /// Worker for the current load. StartThread replaces both references each time the page
        /// loads, and StopThread only signals the kill handle; it does not wait for the thread to
        /// end.
        /// </summary>
        private ThreadStart             m_worker;
        private Thread                  m_thread;
        /// <summary>
        /// These handles are created for each worker by StartThread and closed by that worker when
        /// it exits, so loading the page again starts on new handles.
        /// </summary>
        public EventWaitHandle          m_hEventKillThread;
        public EventWaitHandle          m_hEventUpdateCollection;
        public EventWaitHandle          m_hEventGetStatistics;
        /// <summary>
        /// Time TimerTick last signalled the worker. It is set five minutes in the past at
        /// construction and at each start so the next five-minute check passes at once.
        /// </summary>
        private DateTime                m_timeLastCall;
        /// <summary>
        /// Whether a session is running. TimerTick reads it to decide whether to signal the worker,
        /// and OnNavigating reads it to decide whether to prompt; Start Collection sets it, and
        /// StopCollection and Page_Unloaded clear it.
        /// </summary>
        private volatile bool           m_bCollect;
        /// <summary>
        /// Page copy of the logging toggle. LogLastError, which also runs on the worker thread,
        /// reads it to decide whether to write an error row.
        /// </summary>
        private volatile bool           m_bLogErrors;
        /// <summary>
        /// ID of the current collection record from GetCollectionID, or 0 before the first start.
        /// It is stamped on every button, on the copied contact row and on each error row.
        /// </summary>
        private long                    m_lCollectionID;
        /// <summary>
        /// Last error text, written from both the UI thread and the worker. LogLastError stores
        /// whatever it holds at the moment of the call.
        /// </summary>
        public volatile string          m_sLastError;

        /// <summary>
        /// Signature used to post GetStatistics to the dispatcher from the worker thread.
        /// </summary>
        public delegate void NoArgDelegate();

        /* Field for synchronizing StartCollection. */
        static readonly object m_lock = new object();

        /// <summary>
        /// Only sets field defaults and builds the XAML tree. The worker, the timer and the buttons
        /// wait for Page_Loaded, so a page that is constructed but never shown starts none of them.
        /// </summary>
        public CollectionPage()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::CollectionPage()");

            /* Initialize member variables. */
            m_timeLastCall      = DateTime.Now.AddMinutes(-5);
            // Timer signalling and the navigation prompt stay off until Start Collection sets
            // this.
            m_bCollect          = false;
            // Logging starts off; LogButton turns it on for the page and for each button.
            m_bLogErrors        = false;
            m_lCollectionID     = 0;
            // Placeholder text until a handler stores a real message.
            m_sLastError        = "No error recorded.";

            /* Default behavior. */
            InitializeComponent();
        }

        private void OnNavigating
        (
            object sender,
            NavigatingCancelEventArgs e
        )
        {
            // The prompt appears only while collecting. Answering Yes lets navigation go ahead,
            // and Page_Unloaded then stops the collection. The handler is attached to the
            // Application while the page is loaded, so it sees every navigation in the app in that
            // time, not only those from this page.
            if (m_bCollect)
            {
                // No is the default result, so pressing Enter keeps the collection running and
                // cancels the navigation.
                if (MessageBox.Show
                    (
                        "Navigation off page will stop the collection process.\n\n " +
                        "Do you want to stop the collection process?",
                        "Collection Page.",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Warning,
                        MessageBoxResult.No,
                        MessageBoxOptions.DefaultDesktopOnly
                    ) == MessageBoxResult.Yes
                )
                {
                    e.Cancel    =   false;
                }
                else
                {
                    // Cancelling keeps this page and its running session in place.
                    e.Cancel    =   true;
                }
            }
        }

        /// <summary>
        /// Runs on every load, including a return to the page, so each load builds new buttons, a
        /// new worker with new handles and a new timer.
        /// </summary>
        private void Page_Loaded
        (
            object sender, 
            RoutedEventArgs e
        )
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::Page_Loaded()");

            /* Register with the Navigating event of the Application object. */
            Application.Current.Navigating += new NavigatingCancelEventHandler(OnNavigating);

            // Rebuilds the buttons from the database. A failure is shown in a message box, and the
            // page still loads with whatever buttons were already added.
            InitializeWrapPanel();
            MessageTextBlock.Text = "";

            /* Initialize a thread to control all the communications and to control the time between repeated requests. */
            StartThread();

            /* Start a timer loop. */
            StartTimer();
        }

        /// <summary>
        /// Clearing m_bCollect first means a tick that still arrives signals nothing. The timer is
        /// then stopped, the worker told to exit, and the navigation prompt detached.
        /// </summary>
        private void Page_Unloaded
        (
            object sender,
            RoutedEventArgs e
        )
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::Page_Unloaded()");

            m_bCollect = false;

            StopTimer();

            StopThread();

            // Removing a new delegate instance works because delegates compare equal by target and
            // method, so this removes the handler added in Page_Loaded.
            Application.Current.Navigating -= new NavigatingCancelEventHandler(OnNavigating);
        }

        /// <summary>
        /// Builds one button per selected row, table by table, and gives each a delay value so the
        /// buttons of one table are spread evenly over a span of 300000.
        /// </summary>
        private void InitializeWrapPanel()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::InitializeWrapPanel()");

            // A page loaded again drops the buttons of its last load before adding them anew.
            CollectionWrapPanel.Children.Clear();

            try
            {
                using (CollectorDataSetTableAdapters.CT01_ComputerTableAdapter  adapterComputerTableAdapter = new CollectorDataSetTableAdapters.CT01_ComputerTableAdapter())
                {
                    if (adapterComputerTableAdapter != null)
                    {
                        // GetData reads the whole table. Rows are taken in the table's order,
                        // which also fixes the order of the buttons and of their delays.
                        CollectorDataSet.CT01_ComputerDataTable                     thisComputerTable = adapterComputerTableAdapter.GetData();
                        // Count of selected rows: the total less the rows whose Selected text is
                        // exactly "False".
                        int                                                         iNumSelected = thisComputerTable.Rows.Count;
                        
                        foreach (CollectorDataSet.CT01_ComputerRow row in thisComputerTable.Rows)
                        {
                            if (row.Selected == "False")
                            {
                                iNumSelected = iNumSelected - 1;
                            }
                        }

                        // With no selected rows the division below is skipped, so an empty or
                        // fully unselected table adds no buttons and never divides by zero.
                        if (iNumSelected > 0)
                        {
                            // Delays start at 1 and grow by a fixed step, and integer division
                            // drops any remainder. With 4 selected rows the step is 75000 and the
                            // delays are 1, 75001, 150001 and 225001; with 7 rows the step is
                            // 42857.
                            int iDelaySum           = 1;
                            int iMaxTimeDeltaForNew = 300000 / iNumSelected;

                            foreach (CollectorDataSet.CT01_ComputerRow row in thisComputerTable.Rows)
                            {
                                if (row.Selected == "True")
                                {
                                    ComputerButton                                      thisControl = new ComputerButton();
                                    thisControl.Height                                  =   75;
                                    thisControl.Width                                   =   220;
                                    thisControl.Margin                                  =   new Thickness(5, 5, 5, 5);
                                    thisControl.Foreground                              =   new SolidColorBrush(Colors.Black);
                                    thisControl.Background                              =   new SolidColorBrush(Colors.LightGray);
                                    thisControl.Content                                 =   row.ComputerName;
                                    thisControl.sComputerName                           =   row.ComputerName;
                                    // Each button takes the current iDelaySum, which is advanced
                                    // only after a button has been added.
                                    thisControl.m_nThreadDelay                          =   iDelaySum;

                                    CollectionWrapPanel.Children.Add(thisControl);

                                    iDelaySum   =   iDelaySum + iMaxTimeDeltaForNew;
                                }
                            }
                        }
                    }
                }

                // Hosts get the same counting and spacing as computers. The delay restarts at 1,
                // so host delays overlap the computer delays rather than following them.
                using (CollectorDataSetTableAdapters.CT02_HostTableAdapter          adapterHostTableAdapter = new CollectorDataSetTableAdapters.CT02_HostTableAdapter())
                {
                    if (adapterHostTableAdapter != null)
                    {
                        CollectorDataSet.CT02_HostDataTable                             thisHostTable = adapterHostTableAdapter.GetData();
                        int                                                             iNumSelected = thisHostTable.Rows.Count;

                        foreach (CollectorDataSet.CT02_HostRow row in thisHostTable.Rows)
                        {
                            if (row.Selected == "False")
                            {
                                iNumSelected = iNumSelected - 1;
                            }
                        }

                        if (iNumSelected > 0)
                        {
                            int iDelaySum           = 1;
                            int iMaxTimeDeltaForNew = 300000 / iNumSelected;

                            foreach (CollectorDataSet.CT02_HostRow row in thisHostTable.Rows)
                            {
                                if (row.Selected == "True")
                                {
                                    HostButton                                          thisControl = new HostButton();
                                    thisControl.Height                                  =   75;
                                    thisControl.Width                                   =   220;
                                    thisControl.Margin                                  =   new Thickness(5, 5, 5, 5);
                                    thisControl.Foreground                              =   new SolidColorBrush(Colors.Black);
                                    thisControl.Background                              =   new SolidColorBrush(Colors.LightGray);
                                    thisControl.Content                                 =   row.HostName;
                                    thisControl.sHostName                               =   row.HostName;
                                    // Besides the name, host buttons carry the port, vendor and
                                    // model from the row.
                                    thisControl.sGangliaPort                            =   row.GangliaPort;
                                    thisControl.sVendor                                 =   row.Vendor;
                                    thisControl.sModel                                  =   row.Model;
                                    thisControl.m_nThreadDelay                          =   iDelaySum;

                                    CollectionWrapPanel.Children.Add(thisControl);

                                    iDelaySum   =   iDelaySum + iMaxTimeDeltaForNew;
                                }
                            }
                        }
                    }
                }

                // The CT03 rows use lower-case column names (selected, username and so on) but
                // follow the same counting and spacing, again restarting at 1.
                using (CollectorDataSetTableAdapters.CT03_ESXITableAdapter          adapterESXITableAdapter = new CollectorDataSetTableAdapters.CT03_ESXITableAdapter())
                {
                    if (adapterESXITableAdapter != null)
                    {
                        CollectorDataSet.CT03_ESXIDataTable                             thisESXITable = adapterESXITableAdapter.GetData();
                        int                                                             iNumSelected = thisESXITable.Rows.Count;

                        foreach (CollectorDataSet.CT03_ESXIRow row in thisESXITable.Rows)
                        {
                            if (row.selected == "False")
                            {
                                iNumSelected = iNumSelected - 1;
                            }
                        }

                        if (iNumSelected > 0)
                        {
                            int iDelaySum           = 1;
                            int iMaxTimeDeltaForNew = 300000 / iNumSelected;

                            foreach (CollectorDataSet.CT03_ESXIRow row in thisESXITable.Rows)
                            {
                                if (row.selected == "True")
                                {
                                    ESXIButton                                          thisControl = new ESXIButton();
                                    thisControl.Height                                  =   75;
                                    thisControl.Width                                   =   220;
                                    thisControl.Margin                                  =   new Thickness(5, 5, 5, 5);
                                    thisControl.Foreground                              =   new SolidColorBrush(Colors.Black);
                                    thisControl.Background                              =   new SolidColorBrush(Colors.LightGray);
                                    thisControl.Content                                 =   row.ESXIHostName;
                                    thisControl.sHostName                               =   row.ESXIHostName;
                                    // These buttons also receive the stored user name and password
                                    // along with vendor and model.
                                    thisControl.sUserName                               =   row.username;
                                    thisControl.sPassWord                               =   row.password;
                                    thisControl.sVendor                                 =   row.vendor;
                                    thisControl.sModel                                  =   row.model;
                                    thisControl.m_nThreadDelay                          =   iDelaySum;

                                    CollectionWrapPanel.Children.Add(thisControl);

                                    iDelaySum   =   iDelaySum + iMaxTimeDeltaForNew;
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception exception)
            {
                // An error in any table ends the whole build. Buttons already added stay in the
                // panel, and the remaining tables are not read.
                MessageBox.Show
                (
                    exception.Message.ToString(),
                    "Initialize Wrap Panel",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK,
                    MessageBoxOptions.DefaultDesktopOnly
                );
            }
        }

        /******************************************************************
        /// General Thread Mechanism: Keep side-effects off the UI by
        /// using of EventWaitHandle objects
        ///
        ///                                 Calling Thread  Work Thread(s)
        ///
        ///   *m_hEventUpdateCollection     Trigger         Wait
        ///   *m_hEventGetStatistics        Trigger         Wait
        ///
        ///   m_hEventKillThread            Trigger         Wait & Break
        /******************************************************************/
        private void StartThread()
        {
            // Each call makes three new, unsignalled, manual-reset handles and a new worker. A
            // previous worker that is still running keeps its own handles through its local array.
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::StartThread()");

            /* Initialize this worker's EventWaitHandles. */
            m_hEventKillThread          = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_hEventUpdateCollection    = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_hEventGetStatistics       = new EventWaitHandle(false, EventResetMode.ManualReset);

            m_worker                    =   new ThreadStart(Execute);
            m_thread                    =   new Thread(m_worker);
            if (m_thread != null)
            {
                // A background thread, so a worker that is still open does not keep the process
                // alive when the application exits.
                m_thread.IsBackground  =  true;
                m_thread.Start();
            }
        }

        /// <summary>
        /// Only signals the kill handle. The worker notices within one 200 ms wait and closes the
        /// handles itself, so the current fields must not be waited on or set after this call.
        /// </summary>
        private void StopThread()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::StopThread()");

            if (m_thread != null)
            {
                m_hEventKillThread.Set();
            }
        }

        private void StartTimer()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::StartTimer()");

            m_timer = new DispatcherTimer();
            if (m_timer != null)
            {
                // The one-second tick is the resolution of the five-minute check in TimerTick. The
                // actual gap between signals is five minutes plus up to a second.
                m_timer.Interval   =   TimeSpan.FromMilliseconds(1000);
                m_timer.Tick       +=  TimerTick;
                m_timer.Start();
            }
        }

        private void StopTimer()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::StopTimer()");

            if (m_timer != null)
            {
                m_timer.Stop();
            }
        }

        /// <summary>
        /// Runs on the UI thread. It signals both events together, at most once per five minutes,
        /// and only while collecting.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            if (m_bCollect)
            {
                DateTime    timeCurrent;

                timeCurrent = DateTime.Now;
                // Because StartCollection moves m_timeLastCall five minutes back, the first tick
                // after a start passes this check, and the first update and statistics request
                // follow within about a second.
                if (m_timeLastCall.AddMinutes(5) <= timeCurrent)
                {
                    /* Set the event that is being watched by the worker thread. */
                    m_hEventUpdateCollection.Set();
                    m_hEventGetStatistics.Set();

                    // The next signal is timed from this tick, not from when the worker finishes
                    // its work.
                    m_timeLastCall  =   timeCurrent;
                }
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        //
        //          Thread related routines.
        //
        //////////////////////////////////////////////////////////////////////////////////////
        public void Execute()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | ComputerButton::Execute()");

            // The handles are copied once into a local array, so this worker keeps waiting on, and
            // later closes, its own handles even after a new load replaces the fields.
            WaitHandle[]    thisWaitHandles = new WaitHandle[3];
            
            thisWaitHandles[0] = m_hEventKillThread;
            thisWaitHandles[1] = m_hEventUpdateCollection;
            thisWaitHandles[2] = m_hEventGetStatistics;

            /* Watch for the SetEvent() method to be called by calling thread. */
            while (true)
            {
                // WaitAny returns the lowest index among the signalled handles, so kill wins over
                // the other two. When the timer sets both 1 and 2, the end-time update runs before
                // the statistics request, each on its own pass. A 200 ms timeout just loops again.
                int iEvent  =   WaitHandle.WaitAny(thisWaitHandles, 200);
                if (WaitHandle.WaitTimeout != iEvent)
                {
                    // 0 is the index of m_hEventKillThread, so this is the exit path. Moving
                    // the kill handle to another slot in the array would break shutdown.
                    if (iEvent == 0)
                    {
                        break;
                    }

                    else if (iEvent == 1)
                    {
                        // Both handles are manual-reset. Each handler resets its own event when
                        // done; otherwise WaitAny would return the same index at once on every
                        // pass.
                        EventUpdateCollectionRecord();   
                    }

                    else if (iEvent == 2)
                    {
                        EventGetStatistics();
                    }
                }
            }

            // The handles are closed only after the loop has stopped waiting on them. They are
            // this worker's own; a later load has given the fields new ones.
            thisWaitHandles[0].Close();
            thisWaitHandles[1].Close();
            thisWaitHandles[2].Close();
        }

        /// <summary>
        ///     This method does the actual work
        /// </summary>
        private void EventUpdateCollectionRecord()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::ThreadUpdateCollectionRecord()");

            try
            {
                // Runs on the worker thread. A failure is stored and logged, the loop keeps
                // running, and the event is still reset below.
                SqlCeWrapper.UpdateEndTime(m_lCollectionID);
            }

            catch (Exception exception)
            {
                m_sLastError = "EventUpdateCollectionRecord() - " + exception.Message;
                LogLastError();
            }

            /* Reset the .NET event */
            m_hEventUpdateCollection.Reset();
        }

        /// <summary>
        /// Gathers no statistics itself. The buttons are UI elements owned by the dispatcher
        /// thread, so the work is posted there and this returns at once, resetting the event
        /// possibly before GetStatistics has run.
        /// </summary>
        private void EventGetStatistics()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::EventGetStatistics()");

            try
            {
                Dispatcher.BeginInvoke
                (
                    DispatcherPriority.Normal, new NoArgDelegate(GetStatistics)
                );
            }

            catch (Exception exception)
            {
                // Only the posting can fail here. Errors inside GetStatistics itself are caught
                // there, on the UI thread.
                m_sLastError = "EventGetStatistics() - " + exception.Message;
                LogLastError();
            }

            /* Reset the .NET event */
            m_hEventGetStatistics.Reset();
        }

        /// <summary>
        /// Runs on the UI thread via BeginInvoke. Each child of the panel is asked for statistics
        /// in panel order, and an exception from one button ends the pass, so the buttons after it
        /// are skipped until the next signal.
        /// </summary>
        private void GetStatistics()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::GetStatistics()");

            try
            {
                foreach (UIElement childControl in CollectionWrapPanel.Children)
                {
                    BaseButton thisButton    = childControl as BaseButton;

                    thisButton.GetStatistics();
                }
            }

            catch (Exception exception)
            {
                m_sLastError = "GetStatistics() - " + exception.Message;
                LogLastError();
            }
        }

        /// <summary>
        /// First step of StartCollection; a failure here aborts the start before any ID is read.
        /// </summary>
        private void CreateCollectionRecord()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::CreateCollectionRecord()");

            try
            {
                SqlCeWrapper.CreateCollectionRecord();
            }

            catch (Exception exception)
            {
                m_sLastError = "CreateCollectionRecord() - " + exception.Message;
                LogLastError();

                // Rethrows so StartCollection's catch stops the run, as GetCollectionID does.
                throw exception;
            }
        }

        /// <summary>
        /// StartCollection calls this right after CreateCollectionRecord. The ID it stores is then
        /// used for the contact row, the buttons and the error rows.
        /// </summary>
        private void GetCollectionID()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::GetCollectionID()");

            try
            {
                m_lCollectionID     =   SqlCeWrapper.GetCollectionID();
            }

            catch (Exception exception)
            {
                m_sLastError        =   "GetCollectionID() - " + exception.Message;
                LogLastError();

                throw exception;
            }
        }


        /// <summary>
        /// Copies the single contact row with RowID 1 from the CT00 table into a new contact row
        /// keyed by m_lCollectionID, so it needs GetCollectionID to have run first. If no row has
        /// RowID 1, row is null and the first field copy throws into the catch below.
        /// </summary>
        private void TransferContactInfo()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::TransferContactInfo()");

            /* Transfer the ContactInfo from the temporary location to the
             * new final location.
             */
            using (CollectorDataSetTableAdapters.CT00_ContactTableAdapter  adapterContactTableAdapter = new CollectorDataSetTableAdapters.CT00_ContactTableAdapter())
            {
                if (adapterContactTableAdapter != null)
                {
                    /* Only one row, and specifically just one row; specifically
                     * with an ID of 1. 
                     */
                    CollectorDataSet.CT00_ContactDataTable                  thisContactTable    =   adapterContactTableAdapter.GetData();
                    CollectorDataSet.CT00_ContactRow                        row                 =   thisContactTable.FindByRowID(1);

                    try
                    {
                        /* 
                         * Create a new ContactRow (in the CompleteCollection.sdf database)
                         */
                        Common.PecansDataSet.ContactRow newRow  =   SqlCeWrapper.NewContactRow();
                        if (newRow != null)
                        {
                            // The collection ID becomes the new row's ID, linking the copied
                            // contact to this collection.
                            newRow.ID                           =   m_lCollectionID;
                            newRow.CustomerContactName          =   row.CustomerContactName;
                            newRow.CustomerContactEmail         =   row.CustomerContactEmail;
                            newRow.CompanyName                  =   row.CompanyName;
                            newRow.CompanyAddr1                 =   row.CompanyAddr1;
                            newRow.CompanyAddr2                 =   row.CompanyAddr2;
                            newRow.CompanyCityStateZip          =   row.CompanyCityStateZip;
                            newRow.CompanyTelephone             =   row.CompanyTelephone;
                            newRow.IBMContactName               =   row.IBMContactName;
                            newRow.IBMContactEmail              =   row.IBMContactEmail;
                            newRow.BizPartnerName               =   row.BizPartnerName;
                            newRow.BizPartnerAddr1              =   row.BizPartnerAddr1;
                            newRow.BizPartnerAddr2              =   row.BizPartnerAddr2;
                            newRow.BizPartnerCityStateZip       =   row.BizPartnerCityStateZip;
                            newRow.BizPartnerTelephone          =   row.BizPartnerTelephone;

                            // The insert happens only when NewContactRow returned a row. Otherwise
                            // nothing is copied and no error is raised.
                            SqlCeWrapper.InsertNewRow(newRow);
                        }
                    }

                    catch (Exception exception)
                    {
                        // Shows its own message before rethrowing, so a failure here is reported
                        // twice: once here and once in StartCollection's catch.
                        MessageBox.Show("TransferContactInfo() - " + exception.Message);

                        throw exception;
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the session under a static lock shared by every CollectionPage instance. In the
        /// lockTaken form, the finally block releases the lock only if it was acquired.
        /// </summary>
        private void StartStopButton_Click
        (
            object sender, 
            RoutedEventArgs e
        )
        {
            bool lockTaken = false;

            try
            {
                System.Threading.Monitor.Enter(m_lock, ref lockTaken);
                Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::StartStopButton_Click()");

                // The wait cursor covers the database work in StartCollection. Setting Cursor to
                // null afterwards returns the page to its inherited cursor.
                this.Cursor = Cursors.Wait;

                if (!m_bCollect)
                {
                    StartCollection();
                }
                else
                {
                    StopCollection();
                }

                this.Cursor = null;
            }

            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(m_lock);
                }
            }
        }

        /// <summary>
        /// The steps run in a fixed order because each needs the one before: create the record,
        /// read its ID, copy the contact under that ID, then hand the ID to the buttons. Any
        /// exception skips the rest and returns the page to stopped.
        /// </summary>
        private void StartCollection()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::StartCollection()");

            try
            {
                // With no buttons there is nothing to collect, so no record is created and only a
                // message is shown.
                if (CollectionWrapPanel.Children.Count > 0)
                {
                    /* Create a new collection record. */
                    CreateCollectionRecord();

                    /* Retreive the CollectionID that was just created. */
                    GetCollectionID();

                    /* Move the contact info from the temporary location to the new final location. */
                    TransferContactInfo();
                    
                    // Moved five minutes back so the first timer tick after the start signals the
                    // worker straight away.
                    m_timeLastCall      =   DateTime.Now.AddMinutes(-5);
                    
                    foreach (UIElement childControl in CollectionWrapPanel.Children)
                    {
                        BaseButton thisButton       =   childControl as BaseButton;

                        // Each button is given the collection ID and the UI flag before
                        // Initialize, and its m_bCollect only after Initialize.
                        thisButton.m_lCollectionID  =   m_lCollectionID;
                        thisButton.m_bUpdateUI      =   true;
                        thisButton.Initialize();
                        thisButton.m_bCollect       =   true;
                    }
                
                    // The page flag is set last, after every button is ready, so TimerTick and
                    // OnNavigating treat the session as running only once setup has finished.
                    m_bCollect                  =   true;
                    MessageTextBlock.Text       =   "Navigation away from page will stop the data collection process.";
                    // The label switches so the next click takes the StopCollection branch.
                    StartStopButton.Content     =   "Stop Collection";
                }

                else
                {
                    MessageBox.Show 
                    (
                        "No computers or hosts selected for collection.",
                        "Start Collection",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        MessageBoxResult.OK,
                        MessageBoxOptions.DefaultDesktopOnly
                    );
                }
            }

            catch (Exception exception)
            {
                // Resets every button to stopped, including any the loop above had already
                // started, before logging and showing the error.
                StopCollection();

                m_sLastError        =   "StartCollection() - " + exception.Message;
                LogLastError();

                MessageBox.Show
                (
                    exception.Message, 
                    "Start Collection", 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Error,
                    MessageBoxResult.OK,
                    MessageBoxOptions.DefaultDesktopOnly
                );
            }
        }

        /// <summary>
        /// Can run when nothing is collecting, as StartCollection's catch does; it only clears
        /// flags and restores labels. The worker and the timer keep running, but no signal is sent
        /// while m_bCollect is false.
        /// </summary>
        private void StopCollection()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::StopCollection()");

            try
            {
                // Cleared first so the next timer tick no longer signals the worker, even if a
                // button below throws.
                m_bCollect                  =   false;    

                foreach (UIElement childControl in CollectionWrapPanel.Children)
                {
                    BaseButton thisButton       =   childControl as BaseButton;
                    
                    thisButton.m_bCollect       =   false; 
                    thisButton.m_bUpdateUI      =   false;
                    thisButton.ResetButtonContent();
                }

                // Removes the navigation warning that StartCollection showed.
                MessageTextBlock.Text           =   "";
                StartStopButton.Content         =   "Start Collection";
            }
            
            catch (Exception exception)
            {
                m_sLastError = "StopCollection() - " + exception.Message;
                LogLastError();

                MessageBox.Show
                (
                    exception.Message, 
                    "Stop Collection", 
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK,
                    MessageBoxOptions.DefaultDesktopOnly
                );
            }
        }

        /// <summary>
        /// Switches between EnableLogging and DisableLogging according to m_bLogErrors.
        /// </summary>
        private void LogButton_Click
        (
            object sender, 
            RoutedEventArgs e
        )
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::StartStopButton_Click()");

            this.Cursor    =   Cursors.Wait;

            if (!m_bLogErrors)
            {
                EnableLogging();
            }

            else
            {
                DisableLogging();
            }

            this.Cursor    =   null;
        }

        /// <summary>
        /// Turns logging on for every button and then for the page. A failure here only stores the
        /// message in m_sLastError; it is not written as an error row.
        /// </summary>
        private void EnableLogging()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::EnableLogging()");

            try
            {
                foreach (UIElement childControl in CollectionWrapPanel.Children)
                {
                    BaseButton thisButton       =   childControl as BaseButton;
                    
                    thisButton.m_bLogErrors     =   true; 
                }

                // Set only after every button has succeeded, so on an exception the page flag and
                // the button label keep their old values.
                m_bLogErrors                    =   true;
                LogButton.Content               =   "Disable Logging";
            }
            
            catch (Exception exception)
            {
                m_sLastError                    =   "EnableLogging() - " + exception.Message;

                MessageBox.Show
                (
                    exception.Message, 
                    "Enable Logging",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK,
                    MessageBoxOptions.DefaultDesktopOnly
                );
            }
        }

        /// <summary>
        /// Mirror of EnableLogging: clears the button flags before the page flag, with the same
        /// handling of failures.
        /// </summary>
        private void DisableLogging()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::DisableLogging()");

            try
            {
                foreach (UIElement childControl in CollectionWrapPanel.Children)
                {
                    BaseButton thisButton       =   childControl as BaseButton;
                    
                    thisButton.m_bLogErrors     =   false; 
                }

                m_bLogErrors                    =   false;
                LogButton.Content               =   "Enable Logging";
            }
            
            catch (Exception exception)
            {
                m_sLastError                    =   "DisableLogging() - " + exception.Message;

                MessageBox.Show
                (
                    exception.Message, 
                    "Disable Logging", 
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK,
                    MessageBoxOptions.DefaultDesktopOnly
                );
            }
        }

        /// <summary>
        /// Writes m_sLastError as an error row tagged with the current collection ID (0 before the
        /// first start) and source "CollectionPage", only while logging is on. It runs on both the
        /// UI thread and the worker. A failure while writing is not thrown; it replaces
        /// m_sLastError, so callers inside catch blocks do not fail a second time.
        /// </summary>
        public void LogLastError()
        {
            if (m_bLogErrors)
            {
                try
                {
                    PecansDataSet.ErrorLogRow newRow    =   SqlCeWrapper.NewErrorLogRow();
                    if (newRow != null)
                    {
                        newRow.ID           =   m_lCollectionID;
                        newRow.TimeStamp    =   DateTime.Now;
                        newRow.Source       =   "CollectionPage";
                        newRow.Message      =   m_sLastError;
                
                        SqlCeWrapper.InsertNewRow(newRow);
                    }
                }
            
                catch (Exception exception)
                {
                    m_sLastError = "LogLastError() - " + exception.Message;
                }
            }
        }

        /// <summary>
        /// This navigation raises the Application's Navigating event, so while collecting,
        /// OnNavigating asks first and may cancel it.
        /// </summary>
        private void PreviousButton_Click
        (
            object sender, 
            RoutedEventArgs e
        )
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::PreviousButton_Click()");
            
            NavigationService navigationService  =   NavigationService.GetNavigationService(this);
            navigationService.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Same as PreviousButton_Click, but toward ImportPage.xaml.
        /// </summary>
        private void NextButton_Click
        (
            object sender, 
            RoutedEventArgs e
        )
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | CollectionPage::NextButton_Click()");
            
            NavigationService navigationService  =   NavigationService.GetNavigationService(this);
            navigationService.Navigate(new Uri("ImportPage.xaml", UriKind.RelativeOrAbsolute));
        }
    }
}
