/*
 * A WPF button that runs one background worker thread for each time it is loaded, and shows that
 * worker's state through its own colours and label. Loading starts the worker and unloading
 * signals it to stop. Initialize and GetStatistics set events that the worker waits on, and the
 * worker answers by calling the overridable EventInitialize or EventGetStatistics on its own
 * thread. Derived classes collect data in those handlers, record failures in m_sLastError, can
 * write them to the error log table through SqlCeWrapper, and post the Run, Idle or Error content
 * methods back to the UI thread. Clicking the button shows the last recorded error.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;

namespace Collector
{
    public class BaseButton : Button
    {
        /// <summary>
        /// The delegate and thread of the worker started by the latest StartThread; a later load
        /// replaces both.
        /// </summary>
        private ThreadStart m_worker;
        private Thread m_thread;
        /// <summary>
        /// One Ping object shared by every PingHost call on this button, so pings from this button
        /// run one after another on the worker thread.
        /// </summary>
        public Ping m_netPing;
        /// <summary>
        /// Set by StopThread. It sits at index 0 in the worker's wait, so it is taken before the
        /// other events when several are set at once.
        /// </summary>
        public EventWaitHandle m_hEventKillThread;
        public EventWaitHandle m_hEventInitialize;
        public EventWaitHandle m_hEventGetStatistics;
        public volatile bool m_bCollect;
        /// <summary>
        /// When false, the Run, Idle and Error content methods leave the button unchanged;
        /// ResetButtonContent ignores this flag.
        /// </summary>
        public volatile bool m_bUpdateUI;
        public volatile bool m_bWMIInitialized;
        /// <summary>
        /// Gates LogLastError only; ForceLogLastError writes whatever this flag holds.
        /// </summary>
        public volatile bool m_bLogErrors;
        /// <summary>
        /// Text shown by the click handler and written as the Message of each error log row. A
        /// failure while logging also overwrites it.
        /// </summary>
        public volatile string m_sLastError;
        /// <summary>
        /// -1, as set in the constructor, means no reading, which makes IdleButtonContent leave out
        /// the CPU line.
        /// </summary>
        public volatile short m_nCpuBusy;
        public DateTime m_timeStamp;
        public Brush m_brushLightGray;
        public Brush m_brushBlack;
        public Brush m_brushWhite;
        public Brush m_brushGreen;
        public Brush m_brushRed;
        /// <summary>
        /// Written as the ID of every error log row this button inserts.
        /// </summary>
        public long m_lCollectionID;
        /// <summary>
        /// Milliseconds, 100 unless changed; ESXIButton sleeps this long before each statistics
        /// pass.
        /// </summary>
        public int m_nThreadDelay;
        /// <summary>
        /// Base label text without any status lines; the content methods append their suffixes to
        /// it.
        /// </summary>
        private volatile string m_sContent;

        /// <summary>
        /// Matches the parameterless content methods, so they can be passed to
        /// Dispatcher.BeginInvoke.
        /// </summary>
        public delegate void NoArgDelegate();

        public string sContent
        {
            set { m_sContent = value; }
            get { return m_sContent; }
        }

        //---------------------------------------------------------------------
        // CONSTRUCTOR
        //---------------------------------------------------------------------
        public BaseButton()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::BaseButton()");
            var wrapper = SqlCeWrapper.Instance;

            m_bCollect = false;
            m_bUpdateUI = true;
            m_bWMIInitialized = false;
            m_bLogErrors = false;
            m_timeStamp = DateTime.Now;
            m_lCollectionID = 0L;
            m_sLastError = "No error recorded.";
            m_nCpuBusy = -1;
            m_nThreadDelay = 100;
            m_netPing = new Ping();

            m_brushLightGray = new SolidColorBrush(Colors.LightGray);
            m_brushBlack = new SolidColorBrush(Colors.Black);
            m_brushWhite = new SolidColorBrush(Colors.White);
            m_brushGreen = new SolidColorBrush(Colors.Green);
            m_brushRed = new SolidColorBrush(Colors.Red);

            this.Loaded += new RoutedEventHandler(BaseButton_Loaded);
            this.Unloaded += new RoutedEventHandler(BaseButton_Unloaded);
            this.Click += new RoutedEventHandler(BaseButton_Click);
        }

        private void BaseButton_Loaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::BaseButton_Loaded()");
            // The label is captured only once, so on a second load the Content, which by then
            // carries status lines, is not taken as the base text. A value set earlier through
            // sContent is kept.
            if (m_sContent == null)
                m_sContent = this.Content.ToString();
            // Each load starts a fresh worker on new events.
            StartThread();
        }

        private void BaseButton_Unloaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::BaseButton_Unloaded()");
            // Only signals the worker and does not wait for it, so the thread ends after the
            // handler it is running returns.
            StopThread();
        }

        private void BaseButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::BaseButton_Click()");
            MessageBox.Show(m_sLastError, "Last Error", MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
        }

        //---------------------------------------------------------------------
        // THREAD CONTROL
        //---------------------------------------------------------------------
        private void StartThread()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::StartThread()");
            // Each worker gets its own events, as its Execute closes them on exit, so a button
            // loaded again starts a worker on new ones. All three events are manual-reset and
            // start unsignalled. The handlers in derived classes are expected to Reset their own
            // event.
            m_hEventKillThread = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_hEventInitialize = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_hEventGetStatistics = new EventWaitHandle(false, EventResetMode.ManualReset);
            m_worker = new ThreadStart(Execute);
            m_thread = new Thread(m_worker);
            if (m_thread != null)
            {
                // Background, so a worker that is still running does not keep the process alive at
                // exit.
                m_thread.IsBackground = true;
                m_thread.Start();
            }
        }

        private void StopThread()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::StopThread()");
            if (m_thread != null)
            {
                m_hEventKillThread.Set();
            }
        }

        public void Initialize()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::Initialize()");
            if (m_thread != null)
            {
                // The event stays set until the handler resets it. A call made before any load
                // finds m_thread null and does nothing.
                m_hEventInitialize.Set();
            }
        }

        public void GetStatistics()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::GetStatistics()");
            if (m_thread != null)
            {
                m_hEventGetStatistics.Set();
            }
        }

        public void Execute()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | ComputerButton::Execute()");
            // The order sets priority: WaitAny returns the lowest signalled index, so a kill is
            // taken before any pending initialize or statistics work.
            WaitHandle[] handles = new WaitHandle[3];
            handles[0] = m_hEventKillThread;
            handles[1] = m_hEventInitialize;
            handles[2] = m_hEventGetStatistics;

            while (true)
            {
                // The 200 ms timeout only wakes the loop so it can wait again; nothing runs on a
                // timeout.
                int index = WaitHandle.WaitAny(handles, 200);
                if (index == WaitHandle.WaitTimeout)
                    continue;

                if (index == 0)
                    break;

                if (index == 1)
                {
                    // Handlers run one at a time on this worker thread, so a long statistics pass
                    // delays the next wait and any kill.
                    EventInitialize();
                }
                else if (index == 2)
                {
                    EventGetStatistics();
                }
            }

            // The handles are closed on the worker thread only after the loop ends, so no handler
            // can still be waiting on them. They are this worker's own, not the fields, which a
            // later StartThread may already have replaced.
            handles[0].Close();
            handles[1].Close();
            handles[2].Close();
        }

        /// <summary>
        /// Empty hooks that derived classes override; they run on the worker thread, not the UI
        /// thread.
        /// </summary>
        public virtual void EventInitialize()
        {
        }

        public virtual void EventGetStatistics()
        {
        }

        //---------------------------------------------------------------------
        // PING HOST
        //---------------------------------------------------------------------
        public bool PingHost(string sHostName)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::PingHost()");
            if (m_netPing != null)
            {
                try
                {
                    // Blocks the worker for up to 3000 ms. Any status other than Success counts as
                    // a failure.
                    PingReply reply = m_netPing.Send(sHostName, 3000);
                    if (reply.Status == IPStatus.Success)
                    {
                        return true;
                    }
                    m_sLastError = "Ping on " + sHostName + " failed.";
                    LogLastError();
                }
                catch (Exception ex)
                {
                    // Exceptions from Send, such as a host name that cannot be resolved, become a
                    // false result instead of propagating.
                    m_sLastError = "Ping() " + ex.Message;
                    LogLastError();
                }
            }
            return false;
        }

        //---------------------------------------------------------------------
        // ERROR LOGGING
        //---------------------------------------------------------------------
        public void ForceLogLastError()
        {
            // Writes the same row as LogLastError but ignores m_bLogErrors.
            try
            {
                Common.PecansDataSet.ErrorLogRow dr = SqlCeWrapper.NewErrorLogRow();
                // A null row from the wrapper skips the insert without recording anything.
                if (dr != null)
                {
                    dr.ID = m_lCollectionID;
                    dr.TimeStamp = DateTime.Now;
                    dr.Source = m_sContent;
                    dr.Message = m_sLastError;
                    SqlCeWrapper.InsertNewRow(dr);
                }
            }
            catch (Exception ex)
            {
                // A logging failure replaces the error being logged, so the click then shows why
                // logging failed.
                m_sLastError = "LogLastError() - " + ex.Message;
            }
        }

        public void LogLastError()
        {
            // With logging off, an error exists only in m_sLastError until the next one overwrites
            // it.
            if (m_bLogErrors)
            {
                try
                {
                    Common.PecansDataSet.ErrorLogRow dr = SqlCeWrapper.NewErrorLogRow();
                    if (dr != null)
                    {
                        dr.ID = m_lCollectionID;
                        dr.TimeStamp = DateTime.Now;
                        dr.Source = m_sContent;
                        dr.Message = m_sLastError;
                        SqlCeWrapper.InsertNewRow(dr);
                    }
                }
                catch (Exception ex)
                {
                    m_sLastError = "LogLastError() - " + ex.Message;
                }
            }
        }

        //---------------------------------------------------------------------
        // BUTTON CONTENT
        //---------------------------------------------------------------------
        public void ResetButtonContent()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::ResetButtonContent()");
            // Restores the plain look and base label whatever m_bUpdateUI holds.
            this.Foreground = m_brushBlack;
            this.Background = m_brushLightGray;
            this.Content = sContent;
        }

        public void RunButtonContent()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::RunButtonContent()");
            if (m_bUpdateUI)
            {
                this.Foreground = m_brushWhite;
                this.Background = m_brushGreen;
                // These content methods set WPF properties, so worker code posts them through the
                // Dispatcher instead of calling them directly.
                this.Content = sContent + "\nSTATUS: RUNNING";
            }
        }

        public void IdleButtonContent()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::IdleButtonContent()");
            if (m_bUpdateUI)
            {
                this.Foreground = m_brushBlack;
                this.Background = m_brushLightGray;
                // Example: m_nCpuBusy 37 adds a line with "37% CPU Busy" followed by m_timeStamp
                // in the general short format. Below zero, the line about initialized counters is
                // shown when m_bWMIInitialized is set; otherwise only the status line is shown.
                if (m_nCpuBusy >= 0)
                {
                    this.Content = sContent + string.Format("\n{0:N0}% CPU Busy {1:g}", m_nCpuBusy, m_timeStamp) + "\nSTATUS: IDLE";
                }
                else if (m_bWMIInitialized)
                {
                    this.Content = sContent + "\nPerformance Counters Intialized\nSTATUS: IDLE";
                }
                else
                {
                    this.Content = sContent + "\nSTATUS: IDLE";
                }
            }
        }

        public void ErrorButtonContent()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | BaseButton::ErrorButtonContent()");
            if (m_bUpdateUI)
            {
                this.Foreground = m_brushWhite;
                this.Background = m_brushRed;
                this.Content = sContent + "\nSTATUS: ERROR";
            }
        }
    }
}
