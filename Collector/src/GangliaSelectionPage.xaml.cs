/*
 * Keeps an editable host list for the page, held in a data table that a table adapter fetches on
 * load and sets as the list view's DataContext. Every operation works through a fresh DataView
 * over that same table: add, remove, select flags, CSV import and export, and refresh. Changes
 * reach the database only when Previous or Next calls the adapter's Update, and unloading closes
 * and disposes the adapter without saving. Adding and refreshing call TestGangliaConnection, which
 * pings the host and then tries a Ganglia connect. On failure it leaves a message in m_sLastError,
 * and the caller stores that message as the row's Status.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;
using Microsoft.Win32;
using System.Diagnostics;
using System.Data;
using System.Threading;

namespace Collector
{
    /// <summary>
    /// Interaction logic for GangliaSelectionPage.xaml
    /// </summary>
    public partial class GangliaSelectionPage : Page 
    {
        /// <summary>
        /// Created on the first load and shared by loading, saving and unloading; while it is null,
        /// Previous and Next skip saving and just navigate.
        /// </summary>
        private CollectorDataSetTableAdapters.CT02_HostTableAdapter m_hostTableAdapter;
        /// <summary>
        /// Header of the last sort; a repeat click on it flips the direction, while a click on any
        /// other header starts again at ascending.
        /// </summary>
        public GridViewColumnHeader m_lastHostListHeaderClicked;
        public ListSortDirection m_lastHostListSortDirection;
        /// <summary>
        /// Set on each failure path of TestGangliaConnection and never cleared on success, so it
        /// only holds meaning when read right after that method returns false.
        /// </summary>
        public string m_sLastError;

        public GangliaSelectionPage()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::SelectionPage()");

            InitializeComponent();
        }
        
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::Page_Loaded()");

            // Each load binds a newly fetched table, so edits that were never saved through Update
            // are not carried over.
            InitializeHostList();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::Page_Unloaded()");

            if (m_hostTableAdapter != null)
            {
                m_hostTableAdapter.Connection.Close();
                m_hostTableAdapter.Dispose();
            }
        }

        /// <summary>
        /// The adapter is created only once, but the query runs on every call and replaces the
        /// DataContext with its result.
        /// </summary>
        private void InitializeHostList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::InitializeHostList()");

            if (m_hostTableAdapter == null)
            {
                m_hostTableAdapter = new CollectorDataSetTableAdapters.CT02_HostTableAdapter();
            }

            if (m_hostTableAdapter != null)
            {
                CollectorDataSet.CT02_HostDataTable hostLocalTable = m_hostTableAdapter.GetData();
                this.HostListView.DataContext = hostLocalTable;
            }
        }
        
        /// <summary>
        /// Adds a row only when no row has the same HostName, found by Find on a view sorted by
        /// that column, which returns -1 when there is no match. A duplicate shows an information
        /// box and is not added. For example, a file listing web01 twice yields one row and one
        /// message. Exceptions are shown rather than thrown, so the import loop goes on to the next
        /// line.
        /// </summary>
        private void AddHostToList(string sHostName, string sGangliaPort, string sVendor, string sModel, string sStatus, string sSelected)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::AddHostToList()");

            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    dv.Sort = "HostName";

                    int iIndex = dv.Find(sHostName);

                    if (iIndex == -1)
                    {
                        // The new row joins the table only when EndEdit commits it below.
                        DataRowView drv = dv.AddNew();
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;
                        {
                            host.HostName = sHostName;
                            host.GangliaPort = sGangliaPort;
                            host.Vendor = sVendor;
                            host.Model = sModel;
                            host.Status = sStatus;
                            host.Selected = sSelected;
                            drv.EndEdit();
                        }
                    }
                    else
                    {
                        MessageBox.Show(String.Format("Host {0} already exists in list", sHostName), "Add Host To List", MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Add Host To List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        
        /// <summary>
        /// Marks for deletion every row whose HostName matches exactly; the database row goes only
        /// when Update runs on Previous or Next.
        /// </summary>
        private void RemoveHostFromList(string sHostName)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::RemoveHostFromList()");

            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    foreach (DataRowView drv in dv)
                    {
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;
                        
                        if (host.HostName == sHostName)
                        {
                            host.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Remove Host From List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        
        /// <summary>
        /// Only the exact string "True" counts as selected, so any other Selected value keeps the
        /// row.
        /// </summary>
        private void RemoveSelectedHostsFromList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::RemoveSelectedHostsFromList()");

            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    foreach (DataRowView drv in dv)
                    {
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;
                        
                        if (host.Selected == "True")
                        {
                            host.Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Remove Selected Hosts From List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        /// <summary>
        /// Marks every row as deleted. The view hides deleted rows, and the database delete waits
        /// for the next Update.
        /// </summary>
        private void ClearHostList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::ClearHostList()");

            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    foreach (DataRowView drv in dv)
                    {
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;
                        
                        host.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Clear Host List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        
        /// <summary>
        /// Retests every row one after another on the calling thread, and each unreachable host can
        /// cost up to the 3000 ms ping timeout. Ten offline hosts can therefore block the page for
        /// about 30 seconds. Success marks the row Ready and selected, failure stores the error and
        /// deselects it, so a refresh overwrites any selection made by hand.
        /// </summary>
        private void RefreshHostList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::RefreshHostList()");

            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    foreach (DataRowView drv in dv)
                    {
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;

                        // BeginEdit and EndEdit group the Status and Selected changes into one
                        // edit of the row.
                        drv.BeginEdit();
                        if (TestGangliaConnection(host.HostName, host.GangliaPort))
                        {
                            host.Status = "Ready";
                            host.Selected = "True";
                        }
                        else
                        {
                            // Read right after the false result, before any other test can
                            // overwrite it.
                            host.Status = m_sLastError;
                            host.Selected = "False";
                        }
                        drv.EndEdit();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Refresh Host List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        
        /// <summary>
        /// Returns true only when the ping reply is Success and GangliaConnect.Connect then returns
        /// true. The other outcomes set m_sLastError to "Offline" for a failed ping, to "Ganglia
        /// connect failed." for a refused connect, or to the exception message when something
        /// throws. An unresolvable host name or a bad port is one such case. A host that drops ping
        /// is reported Offline even if its Ganglia port would answer.
        /// </summary>
        private bool TestGangliaConnection(string sHostName, string sGangliaPort)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::TestConnection()");
            
            try
            {
                using (Ping pingSender = new Ping())
                {
                    PingReply pingResult = pingSender.Send(sHostName, 3000);

                    if (pingResult.Status.Equals(IPStatus.Success) == true)
                    {
                        // Convert.ToInt32 throws on a non-numeric port or one beyond int range.
                        // The port box is only checked for emptiness, so such text ends up here,
                        // and the catch turns it into the row's status.
                        GangliaConnect ganglia = new GangliaConnect(sHostName, Convert.ToInt32(sGangliaPort));

                        if (ganglia.Connect() == true)
                        {
                            return true;
                        }
                        else
                        {
                            m_sLastError = "Ganglia connect failed.";
                        }
                    }
                    else
                    {
                        m_sLastError = "Offline";
                    }
                }
            }
            catch (Exception ex)
            {
                m_sLastError = ex.Message;
            }

            return false;
        }

        /// <summary>
        /// Reads the CSV one line at a time in the order host, port, vendor, model, with an
        /// optional fifth field that is ignored. Every imported row gets status "Unknown - refresh
        /// list" and is not selected. Exceptions go to ImportButton_Click, and rows added before a
        /// failure stay in the list.
        /// </summary>
        private void ImportHostList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::ImportHostList()");
            
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Import Host List";
            openFileDialog.FileName = "hostlist.csv";
            openFileDialog.DefaultExt = ".csv";
            openFileDialog.Filter = "Text File (.csv)|*.csv";

            if (openFileDialog.ShowDialog() == true)
            {
                using (TextReader textReader = new StreamReader(openFileDialog.FileName))
                {
                    // The list is replaced only once the chosen file is open.
                    ClearHostList();
                    // Blank lines are skipped, and so is any line whose first field starts with
                    // two backslashes.
                    string line = "";
                    while ((line = textReader.ReadLine()) != null)
                    {
                        if (line != "")
                        {
                            // Plain split with no quote handling, so a comma inside a field shifts
                            // the fields that follow it.
                            string[] fields = line.Split(',');
                            if (fields[0].StartsWith(@"\\") == false)
                            {
                                // A line with six or more fields matches no case and is dropped
                                // without a message.
                                switch (fields.Length)
                                {
                                    case 1:
                                        // A lone host name gets the default port 8649.
                                        AddHostToList(fields[0], "8649", "Unknown", "Unknown", "Unknown - refresh list", "False");
                                        break;
                                    case 2:
                                        // Only all-digit ports are kept. A bad port makes the
                                        // whole line fall back to defaults, so "web01,abc,Dell"
                                        // imports with port 8649 and vendor Unknown.
                                        if (System.Text.RegularExpressions.Regex.IsMatch(fields[1], @"^\d+$") == false)
                                        {
                                            AddHostToList(fields[0], "8649", "Unknown", "Unknown", "Unknown - refresh list", "False");
                                        }
                                        else
                                        {
                                            AddHostToList(fields[0], fields[1], "Unknown", "Unknown", "Unknown - refresh list", "False");
                                        }
                                        break;
                                    case 3:
                                        if (System.Text.RegularExpressions.Regex.IsMatch(fields[1], @"^\d+$") == false)
                                        {
                                            AddHostToList(fields[0], "8649", "Unknown", "Unknown", "Unknown - refresh list", "False");
                                        }
                                        else
                                        {
                                            AddHostToList(fields[0], fields[1], fields[2], "Unknown", "Unknown - refresh list", "False");
                                        }
                                        break;
                                    // Five fields match the export format, so
                                    // "web01,8650,Dell,R610,Ready" imports with port 8650, vendor
                                    // Dell and model R610, and the exported status is dropped.
                                    case 4:
                                    case 5:
                                        if (System.Text.RegularExpressions.Regex.IsMatch(fields[1], @"^\d+$") == false)
                                        {
                                            AddHostToList(fields[0], "8649", "Unknown", "Unknown", "Unknown - refresh list", "False");
                                        }
                                        else
                                        {
                                            AddHostToList(fields[0], fields[1], fields[2], fields[3], "Unknown - refresh list", "False");
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    textReader.Close();
                }
            }
        }

        /// <summary>
        /// Writes one line per row in the form host,port,vendor,model,status, with no header and no
        /// quoting. Selected is not written. The DataView shows current rows only, so rows already
        /// marked deleted are left out. The five-field output matches the import's last case, which
        /// reads the file back but discards the status.
        /// </summary>
        private void ExportHostList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::ExportHostList()");
            
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Export Host List";
            saveFileDialog.FileName = "hostlist.csv";
            saveFileDialog.DefaultExt = ".csv";
            saveFileDialog.Filter = "Text File (.csv)|*.csv"; 

            if (saveFileDialog.ShowDialog() == true)
            {
                using (TextWriter textWriter = new StreamWriter(saveFileDialog.FileName))
                {
                    using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                    {
                        foreach (DataRowView drv in dv)
                        {
                            CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;

                            textWriter.WriteLine(host.HostName + "," + host.GangliaPort + "," + host.Vendor + "," + host.Model + "," + host.Status);
                        }
                    }

                    textWriter.Close();
                }
            }
        }

        /// <summary>
        /// Trims the host name and rejects it if empty. An empty port becomes 8649, but the port
        /// text is not otherwise checked or trimmed. The host is added even when the test fails,
        /// with the error as status and the row unselected.
        /// </summary>
        private void AddHostButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::AddHostButton_Click()");

            // The wait cursor covers the connection test that follows, which can block for the
            // ping timeout.
            Cursor = Cursors.Wait;

            this.HostNameTextBox.Text = this.HostNameTextBox.Text.Trim();

            if (this.HostNameTextBox.Text.Length == 0)
            {
                MessageBox.Show("Please enter a host name.", "Ganglia Selection Page.", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                this.HostNameTextBox.Focus();
            }
            else
            {
                if (this.GangliaPortTextBox.Text.Length == 0)
                {
                    this.GangliaPortTextBox.Text = "8649";
                }

                if (TestGangliaConnection(this.HostNameTextBox.Text, this.GangliaPortTextBox.Text) == true)
                {
                    AddHostToList(this.HostNameTextBox.Text, this.GangliaPortTextBox.Text, this.VendorTextBox.Text, this.ModelTextBox.Text, "Ready", "True");
                }
                else
                {
                    AddHostToList(this.HostNameTextBox.Text, this.GangliaPortTextBox.Text, this.VendorTextBox.Text, this.ModelTextBox.Text, m_sLastError, "False");
                }

                // The form is reset even when AddHostToList rejected a duplicate, and the port box
                // goes back to 8649.
                this.HostNameTextBox.Text = "";
                this.GangliaPortTextBox.Text = "8649";
                this.VendorTextBox.Text = "";
                this.ModelTextBox.Text = "";
            }

            Cursor = null;
        }

        /// <summary>
        /// Removes the rows whose Selected field is "True", not the rows highlighted in the list
        /// view, after a Yes on the prompt.
        /// </summary>
        private void RemoveHostButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::RemoveHostButton_Click()");

            Cursor = Cursors.Wait;

            MessageBoxResult result = MessageBox.Show("Do you want to remove selected hosts?", "Ganglia Selection Page.", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.Yes, MessageBoxOptions.DefaultDesktopOnly);

            if (result == MessageBoxResult.Yes)
            {
                RemoveSelectedHostsFromList();
            }

            Cursor = null;
        }

        private void RefreshHostButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::RefreshHostButton_Click()");
            
            Cursor = Cursors.Wait;

            RefreshHostList();
            
            Cursor = null;
        }

        /// <summary>
        /// Each row's Selected value changes on its own, without the BeginEdit grouping used by
        /// refresh.
        /// </summary>
        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::SelectAllButton_Click()");

            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    foreach (DataRowView drv in dv)
                    {
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;

                        host.Selected = "True";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Select All Hosts", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        /// <summary>
        /// Inverts each row: "True" becomes "False" and any other value, "False" included, becomes
        /// "True".
        /// </summary>
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::ToggleButton_Click()");
            
            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    foreach (DataRowView drv in dv)
                    {
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;

                        if (host.Selected == "True")
                        {
                            host.Selected = "False";
                        }
                        else
                        {
                            host.Selected = "True";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Toggle Selected Hosts", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        private void SelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::SelectNoneButton_Click()");

            try
            {
                using (DataView dv = new DataView((CollectorDataSet.CT02_HostDataTable)this.HostListView.DataContext))
                {
                    foreach (DataRowView drv in dv)
                    {
                        CollectorDataSet.CT02_HostRow host = (CollectorDataSet.CT02_HostRow) drv.Row;

                        host.Selected = "False";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Selected No Hosts", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        private void ImportButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::ImportButton_Click()");
            
            Cursor = Cursors.Wait;

            // ImportHostList clears the list once the chosen file is open, so cancelling the
            // dialog leaves it as it was.
            try
            {
                // Errors from opening or reading the file are shown here.
                ImportHostList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Import Host List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }

            Cursor = null;
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::ExportButton_Click()");

            Cursor = Cursors.Wait;

            try
            {
                // Errors from writing the file are shown here; the file may already be partly
                // written.
                ExportHostList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Export Host List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }

            Cursor = null;
        }

        /// <summary>
        /// Saves before leaving and stays on the page if saving fails.
        /// </summary>
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::PreviousButton_Click()");

            if (m_hostTableAdapter != null)
            {
                try
                {
                    // Update writes the table's added, changed and deleted rows to the database,
                    // including the deletions from the remove and clear methods.
                    m_hostTableAdapter.Update((CollectorDataSet.CT02_HostDataTable) this.HostListView.DataContext);
                }
                catch (Exception ex)
                {
                    // The page stays open with the list, so the user can try again.
                    MessageBox.Show(ex.Message.ToString(), "Save Host List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }
            }

            NavigationService navigationService = NavigationService.GetNavigationService(this);
            // Previous and Next both go to SelectionPage.xaml.
            navigationService.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Same save-then-navigate steps as PreviousButton_Click.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::NextButton_Click()");

            if (m_hostTableAdapter != null)
            {
                try
                {
                    m_hostTableAdapter.Update((CollectorDataSet.CT02_HostDataTable) this.HostListView.DataContext);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString(), "Save Host List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }
            }

            NavigationService navigationService = NavigationService.GetNavigationService(this);
            navigationService.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Sorts the list by the clicked column. The Padding header, the empty area to the right of
        /// the last column, is ignored. For example, a first click on "Host Name" sorts ascending,
        /// a second click on it sorts descending, and a third sorts ascending again.
        /// </summary>
        private void HostListViewColumnHeaderClicked(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | GangliaSelectionPage::HostListViewColumnHeaderClicked()");
            
            GridViewColumnHeader currentHeader = e.OriginalSource as GridViewColumnHeader;
            
            if ((currentHeader != null) && (currentHeader.Role != GridViewColumnHeaderRole.Padding))
            {
                ListSortDirection direction;

                if (currentHeader != m_lastHostListHeaderClicked)
                {   
                    direction = ListSortDirection.Ascending;
                }
                else
                {
                    if (m_lastHostListSortDirection == ListSortDirection.Ascending)
                    {
                        direction = ListSortDirection.Descending;
                    }
                    else
                    {
                        direction = ListSortDirection.Ascending;
                    }
                }

                // The sort property is the header text with spaces removed, so "Ganglia Port"
                // sorts by GangliaPort. A header's text must therefore match its column name once
                // the spaces are taken out.
                string sort = currentHeader.Column.Header as string;

                sort = sort.Replace(" ", "");

                // Sorts the default collection view of the list's ItemsSource, and only one sort
                // description is kept at a time.
                ICollectionView dataView = CollectionViewSource.GetDefaultView(this.HostListView.ItemsSource);

                // Clear current sort descriptions
                dataView.SortDescriptions.Clear();

                // Add new sort description
                SortDescription newSort = new SortDescription(sort, direction);
                dataView.SortDescriptions.Add(newSort);

                // Apply sort
                dataView.Refresh();

                // The arrow templates come from the page's resources and show the current
                // direction.
                if (direction == ListSortDirection.Ascending)
                {
                    // Apply new sort description visual feedback
                    currentHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                }
                else
                {
                    // Apply new sort description visual feedback
                    currentHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                }

                // Removes the arrow from the previous header so that only the sorted column shows
                // one.
                if ((m_lastHostListHeaderClicked != null) && (m_lastHostListHeaderClicked != currentHeader))
                {
                    // Clear last header sort description
                    m_lastHostListHeaderClicked.Column.HeaderTemplate = null;
                }
                
                // Save current sort description as last description
                m_lastHostListHeaderClicked = currentHeader;
                m_lastHostListSortDirection = direction;
            }
        }
    }
}
