/*
 * Keeps an editable list of ESXi hosts. The list is loaded from the CT03_ESXI table through a
 * table adapter, changed by the user, and written back to the database before the page navigates
 * away. Page_Loaded fills a data table and makes it the list view's DataContext, and every list
 * operation afterwards builds a DataView over that same table, so they all rely on the page having
 * loaded first. Host checks go through TestESXIConnection, which returns false on failure and
 * leaves the reason in m_sLastError for the caller to store as the row's status. The selected
 * column holds the strings "True" and "False", which the select, toggle, remove, refresh and
 * import code compare and write.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Collector;
using Microsoft.Win32;


namespace Collector
{
    /// <summary>
    /// ESXISelectionPage 대한 상호 작용 논리
    /// </summary>
    public partial class ESXISelectionPage : System.Windows.Controls.Page
    {
        // DataAdapter 
        CollectorDataSetTableAdapters.CT03_ESXITableAdapter esxiTableAdapter = null;

        // Constructor
        public ESXISelectionPage()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ESXISelectionPage()");

            // Builds the XAML controls, including ESXIListView, but binds no data; the list is
            // filled later, in Page_Loaded.
            InitializeComponent();

        }

        // Page Loaded
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires each time the page enters the visual tree, so returning to this page
            // replaces the adapter and reloads the table from the database.
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::Page_Loaded()");

            //initialize ESXI List
            InitializeESXIList();
        }

        // Page Unloaded
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::Page_Unloaded()");

            // The adapter is still null if the page is unloaded without ever having loaded, so
            // this check avoids touching a missing connection.
            if (esxiTableAdapter != null)
            {
                esxiTableAdapter.Connection.Close();
            }
        }

        // Initialize ESXI List
        private void InitializeESXIList() 
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::InitializeHostList()");

            // A new adapter is created on every load, and the field keeps it for Update on
            // navigation and for closing the connection on unload.
            esxiTableAdapter = new CollectorDataSetTableAdapters.CT03_ESXITableAdapter();
            if (esxiTableAdapter != null)
            {
                // GetData returns a freshly filled table, so edits held only in a table from an
                // earlier load are not carried over.
                CollectorDataSet.CT03_ESXIDataTable dataTable = esxiTableAdapter.GetData();
                // Every other method casts DataContext back to CT03_ESXIDataTable, so this
                // assignment is what gives them a table to work on.
                ESXIListView.DataContext = dataTable;
            }
 	     
        }

        // Add host name to the list
        private void AddHostToList(string sHostName, string sUserName, string sPassWord, string sVendor, string sModel, string sStatus, string sSelected)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::AddHostToList()");

            try
            {
                // AddNew starts a detached new row in the view; it joins the underlying table only
                // when EndEdit runs.
                DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                DataRowView dataRowView = dataView.AddNew();
                CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)dataRowView.Row;
                esxiRow.ESXIHostName = sHostName;
                esxiRow.username = sUserName;
                esxiRow.password = sPassWord;
                esxiRow.status = sStatus;
                esxiRow.vendor = sVendor;
                esxiRow.model = sModel;
                esxiRow.selected = sSelected;

                // Commits the new row to the table. Any constraint error raised here is caught
                // below and shown, and the row is not added.
                dataRowView.EndEdit();
            }
            catch (Exception e)
            {
                // Failures are reported to the user and not rethrown, so callers continue as if
                // the add had returned normally.
                MessageBox.Show(e.Message.ToString(), "Add ESXIHost To List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            }
        }

        // Remove host from the list
        private void RemoveHostFromList(string sHostName)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::RemoveHostFromList()");
            
            try
            {
                // A DataView shows only current rows by default, so rows deleted earlier are
                // skipped, and each row deleted here drops out of the view.
                DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                foreach (DataRowView d in dataView)
                {
                    CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                    if (esxiRow.ESXIHostName == sHostName)
                    {
                        // Every row whose host name matches is deleted, not only the first. A row
                        // added in this session is removed outright, while a row loaded from the
                        // database is only marked deleted until the adapter's Update runs.
                        esxiRow.Delete();
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString(), "Remove ESXIHost From List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            } 
        }
    
        // Remove selected hosts from the list
        private void RemoveSelectedHostsFromList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::RemoveSelectedHostsFromList()");
    
            try
            {
                DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                foreach (DataRowView d in dataView)
                {
                    CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                    // The comparison is exact and case-sensitive, so only the string "True" counts
                    // as selected.
                    if (esxiRow.selected == "True")
                    {
                        esxiRow.Delete();
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString(), "Remove Selected ESXIHosts From List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            } 
        }
    
        // Clear ESXIHost List
        private void ClearHostList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ClearHostList()");

            try
            {
                DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                foreach (DataRowView d in dataView)
                {
                    CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                    // Deletes every row currently in the view; the import code calls this before
                    // reading a file so that the file replaces the list.
                    esxiRow.Delete();
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString(), "Clear ESXIHost List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            } 
 	     
        }

        // Refresh Host List
        private void RefreshHostList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::RefreshHostList()");
        
            try
            {
                // Test connection
                DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                // Hosts are tested one after another on the calling thread. The ping alone can
                // wait up to 3000 ms per host, so ten unreachable hosts can hold the page for
                // about 30 seconds.
                foreach (DataRowView d in dataView)
                {
                    CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                    // BeginEdit and EndEdit group the status and selected changes into one edit of
                    // the row.
                    d.BeginEdit();
                    if (TestESXIConnection(esxiRow.ESXIHostName, esxiRow.username, esxiRow.password))
                    {
                        esxiRow.status = "Ready";
                        esxiRow.selected = "True";
                    }
                    else
                    {
                        // m_sLastError was just set by the failed TestESXIConnection call, so the
                        // row shows why its own test failed.
                        esxiRow.status = m_sLastError;
                        esxiRow.selected = "False";
                    }
                    d.EndEdit();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString(), "Refresh ESXIHost List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            } 
        }
       
        // Test ESXIHost Connection
        private bool TestESXIConnection(string sHostName, string sUsername, string sPassword)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::TestConnection()");

            try
            {
                // Ping test
                Ping oPing = new Ping();
                // Waits up to 3000 ms for an echo reply. A name that cannot be resolved makes Send
                // throw, and the catch below stores that message as the error.
                PingReply oPingReply = oPing.Send(sHostName, 3000);
                if (oPingReply.Status == IPStatus.Success) // Success
                {
                    // TCP test, connecting ESXI
                    ESXIConnect connect = new ESXIConnect(sHostName, sUsername, sPassword);

                    // connection test
                    if (connect.cb.connect())
                    {
                        // The connection only proves the credentials work, so it is closed at
                        // once, before true is returned.
                        connect.cb.disConnect();
                        return true;
                    }
                    else
                    {
                        // The host answered the ping but the login step failed; this text becomes
                        // the row's status.
                        m_sLastError = "ESXI connect failed.";
                        return false;
                    }
                }
                else
                {
                    // Any reply status other than Success, such as a timeout, is reported as
                    // "Offline" without trying to connect.
                    m_sLastError = "Offline";
                    return false;
                }

            }
            catch (Exception e)
            {
                // Exceptions never escape this method; the caller sees false, and the exception
                // text becomes the status.
                m_sLastError = e.Message;
                return false;
            }
        }
    
        // Select all hosts
        private void SelectAllButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::SelectAllButton_Click()");

            try
            {
                // Disposing the view at the end of the using block leaves the table and its rows
                // untouched.
                using (DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext))
                {
                    foreach (DataRowView d in dataView)
                    {
                        CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                        esxiRow.selected = "True";
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Select All Hosts", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            } 
        }

        // Toggle selected hosts
        private void ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ToggleButton_Click()");
            
            try
            {
                using (DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext))
                {
                    foreach (DataRowView d in dataView)
                    {
                        CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                        // Any value other than "True", including an empty value, becomes "True".
                        if (esxiRow.selected == "True")
                            esxiRow.selected = "False";
                        else
                            esxiRow.selected = "True";
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Toggle Selected Hosts", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            } 
        }
    
        // Selected none
        private void SelectNoneButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::SelectNoneButton_Click()");
            
            try
            {
                using (DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext))
                {
                    foreach (DataRowView d in dataView)
                    {
                        CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                        // Only the flag changes; rows stay in the list and keep their status.
                        esxiRow.selected = "False";
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), "Selected No Hosts", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

            } 
        }
    
        // Import Server List
        private void ImportServerList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ImportServerList()");

            // Set initial filename
            OpenFileDialog ofd = new OpenFileDialog();
            // The dialog opens with "serverlist.txt" as the suggested file and shows only .txt
            // files.
            ofd.Title = "Import Server List";
            ofd.FileName = "serverlist.txt";
            ofd.DefaultExt = ".txt";
            ofd.Filter = "Text File (.txt)|*.txt";

            Nullable<bool> result = ofd.ShowDialog();
            // ShowDialog returns a nullable bool that is true only when the user confirms, so a
            // cancel or a closed dialog leaves the list unchanged.
            if (result == true)
            {
                try
                {
                    using (TextReader tr = new StreamReader(ofd.FileName))
                    {
                        // The list is replaced only once the chosen file is open.
                        ClearHostList();
                        string line = "";
                        // Reads to end of file; blank lines are skipped without any message.
                        while ((line = tr.ReadLine()) != null)
                        {
                            if (line != "")
                            {
                                // Fields are split on every comma with no quoting. For example,
                                // "esx01,root,pw" gives 3 parts, and "esx01,root,pw,Dell,R740"
                                // gives 5.
                                string[] parts = line.Split(',');
                                // A five-field line supplies host, user, password, vendor and
                                // model, in that order. It is the format that Export writes.
                                if (parts.Length == 5)
                                {
                                    if (TestESXIConnection(parts[0], parts[1], parts[2]))
                                    {
                                        // Each imported host is tested before it is added, so a
                                        // long file can take several seconds per unreachable host.
                                        AddHostToList(parts[0], parts[1], parts[2], parts[3], parts[4], "Ready", "True");
                                    }
                                    else
                                    {
                                        AddHostToList(parts[0], parts[1], parts[2], parts[3], parts[4], m_sLastError, "False");
                                    }
                                }
                                else if (parts.Length == 3)
                                {
                                    // A three-field line gives host, user and password, and vendor
                                    // and model are filled with "NotEntered".
                                    if (TestESXIConnection(parts[0], parts[1], parts[2]))
                                    {
                                        AddHostToList(parts[0], parts[1], parts[2], "NotEntered", "NotEntered", "Ready", "True");
                                    }
                                    else
                                    {
                                        AddHostToList(parts[0], parts[1], parts[2], "NotEntered", "NotEntered", m_sLastError, "False");
                                    }
                                }
                                else
                                {
                                    // Any other field count, for example "esx01,root" with 2
                                    // parts, shows this message once for that line, skips it, and
                                    // goes on with the next line.
                                    MessageBox.Show("Must Enter ID and Password With Host Name!", "Import Server List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                                }
                            }
                        }
                        tr.Close();
                    }
                }
                catch (Exception e)
                {
                    // An error after ClearHostList has run leaves the old rows cleared and keeps
                    // the rows added before the failure.
                    MessageBox.Show(e.Message.ToString(), "Import Server List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

                }
            }

        }

        // Export Server List
        private void ExportServerList()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ExportServerList()");

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Export Server List";
            sfd.FileName = "serverlist.txt";
            sfd.DefaultExt = ".txt";
            sfd.Filter = "Text File (.txt)|*.txt";

            Nullable<bool> result = sfd.ShowDialog();
            if (result == true)
            {
                try
                {
                    // StreamWriter creates the file or overwrites an existing one.
                    using (TextWriter tw = new StreamWriter(sfd.FileName))
                    {
                        // Only rows in the view are written, so deleted rows are not exported.
                        DataView dataView = new DataView((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                        foreach (DataRowView d in dataView)
                        {
                            CollectorDataSet.CT03_ESXIRow esxiRow = (CollectorDataSet.CT03_ESXIRow)d.Row;
                            // Commas become spaces in the file only; the stored row keeps its values.
                            string sHostName = esxiRow.ESXIHostName, sUserName = esxiRow.username, sPassWord = esxiRow.password, sVendor = esxiRow.vendor, sModel = esxiRow.model;
                            // For example, a password of "a,b" is written as "a b", so each line
                            // still splits into exactly 5 fields on import.
                            if (sHostName.IndexOf(",") != -1)
                                sHostName = sHostName.Replace(",", " ");
                            if (sUserName.IndexOf(",") != -1)
                                sUserName = sUserName.Replace(",", " ");
                            if (sPassWord.IndexOf(",") != -1)
                                sPassWord = sPassWord.Replace(",", " ");
                            if (sVendor.IndexOf(",") != -1)
                                sVendor = sVendor.Replace(",", " ");
                            if (sModel.IndexOf(",") != -1)
                                sModel = sModel.Replace(",", " ");

                            // Status and the selected flag are not written, so a re-imported list
                            // is tested again from scratch.
                            tw.WriteLine(sHostName + "," + sUserName + "," + sPassWord + "," + sVendor + "," + sModel);
                        }
                        tw.Close();
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message.ToString(), "Export Server List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
        }

        #region control event handler methods
    
        // Add host button click
        private void AddHostButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::AddHostButton_Click()");
        
            // The wait cursor covers the synchronous connection test below; setting Cursor back to
            // null later returns to the inherited cursor.
            this.Cursor = Cursors.Wait;
            // With an empty host name nothing is added and the input boxes keep their contents.
            if (HostNameTextBox.Text.Length != 0)
            {
                if (VendorTextBox.Text.Length == 0)
                {
                    // Blank vendor and model become "NotEntered", the same placeholder a
                    // three-field import line gets.
                    VendorTextBox.Text = "NotEntered";
                }
                if (ModelTextBox.Text.Length == 0)
                {
                    ModelTextBox.Text = "NotEntered";
                }

                // The password is read from the PasswordBox's Password property, not from a Text
                // property.
                if (TestESXIConnection(HostNameTextBox.Text, UserNameTextBox.Text, PassWordTextBox.Password))
                {
                    // A host that passes the test is stored as "Ready" and pre-selected, just as
                    // Refresh would mark it.
                    AddHostToList(HostNameTextBox.Text, UserNameTextBox.Text, PassWordTextBox.Password, VendorTextBox.Text, ModelTextBox.Text, "Ready", "True");
                }
                else
                {
                    AddHostToList(HostNameTextBox.Text, UserNameTextBox.Text, PassWordTextBox.Password, VendorTextBox.Text, ModelTextBox.Text, m_sLastError, "False");
                }

                // Inputs are cleared only after an add attempt, whether the test passed or failed.
                HostNameTextBox.Text = "";
                UserNameTextBox.Text = "";
                PassWordTextBox.Password = "";
                VendorTextBox.Text = "";
                ModelTextBox.Text = "";

            }
            this.Cursor = null;
        }

        // Remove Host
        private void RemoveHostButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::RemoveHostButton_Click()");

            this.Cursor = Cursors.Wait;
            // Removes rows whose selected column is "True", which is not necessarily the rows
            // highlighted in the ListView.
            if (MessageBox.Show("Do you want to remove selected hosts?", "ESXISelection Page.", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.Yes, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.Yes)
            {
                RemoveSelectedHostsFromList();
            }
            this.Cursor = null;
        }

        // Refresh Hosts
        private void RefreshHostButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::RefreshHostButton_Click()");
        
            this.Cursor = Cursors.Wait;
            // Re-tests every host in the list, resetting each row's status and selected flag from
            // the result.
            RefreshHostList();
            this.Cursor = null;
        }

        // Import Server List
        private void ImportButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ImportButton_Click()");
        
            this.Cursor = Cursors.Wait;
            // The wait cursor covers both the file dialog and the per-line connection tests.
            ImportServerList();
            this.Cursor = null;
        }

        // Export Server List
        private void ExportButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ExportButton_Click()");
        
            this.Cursor = Cursors.Wait;
            // Writes the current view to a text file chosen by the user; the list itself is not
            // changed.
            ExportServerList();
            this.Cursor = null;
        }

        // Save and Navigate to Previous Page
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::PreviousButton_Click()");

            // Save
            if (esxiTableAdapter != null)
            {
                try
                {
                    // Update writes inserted, modified and deleted rows back to the database
                    // through the adapter's commands.
                    esxiTableAdapter.Update((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                }
                catch (Exception ex)
                {
                    // The page stays open with the list, so the user can try again.
                    MessageBox.Show(ex.Message.ToString(), "Save ESXIHost List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }
            }

            // Navigate
            NavigationService navigationService = NavigationService.GetNavigationService(this);

            // Navigation happens only after a successful save or when no adapter exists.
            navigationService.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));
        }

        // Save and Navigate to Next Page
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::NextButton_Click()");

            // Save
            if (esxiTableAdapter != null)
            {
                try
                {
                    // The save is the same as in PreviousButton_Click, so leaving by either button
                    // keeps the edits.
                    esxiTableAdapter.Update((CollectorDataSet.CT03_ESXIDataTable)ESXIListView.DataContext);
                }
                catch (Exception ex)
                {
                    // The return skips navigation, as it does after a failed save in
                    // PreviousButton_Click.
                    MessageBox.Show(ex.Message.ToString(), "Save ESXIHost List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    return;
                }
            }

            // Navigate
            NavigationService navigationService = NavigationService.GetNavigationService(this);

            navigationService.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));

        }

        // Host List Selection Changed
        private void HostListView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        // Sort Host list
        private void ESXIListViewColumnHeaderClicked(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ESXISelectionPage::ESXIListViewColumnHeaderClicked()");

            // Clicks whose source is not a header are ignored, and so is the padding header that
            // fills the space after the last column.
            GridViewColumnHeader currentHeader = e.OriginalSource as GridViewColumnHeader;
            if (currentHeader != null && currentHeader.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection sortDirection;
                // A newly clicked column always starts ascending; clicking the same column again
                // flips the direction.
                if (currentHeader != m_lastHostListHeaderClicked) // new column clicked
                {
                    sortDirection = ListSortDirection.Ascending;
                }
                else // re-clicked same column
                {
                    if (m_lastHostListSortDirection == ListSortDirection.Ascending)
                    {
                        sortDirection = ListSortDirection.Descending;
                    }
                    else
                    {
                        sortDirection = ListSortDirection.Ascending;
                    }
                }

                // The header text with spaces removed is used as the sort property, so "Host Name"
                // would become "HostName". This works only when the result matches a column name
                // of the bound rows.
                string header = currentHeader.Column.Header as string;
                header = header.Replace(" ", "");
                
                // Sorting List
                System.ComponentModel.ICollectionView dataView = CollectionViewSource.GetDefaultView(ESXIListView.ItemsSource);
                // Clearing first keeps a single sort key, so clicking a second column replaces the
                // first sort instead of adding to it.
                dataView.SortDescriptions.Clear();
                SortDescription sd = new SortDescription(header, sortDirection);
                dataView.SortDescriptions.Add(sd);
                dataView.Refresh();

                if (sortDirection == ListSortDirection.Ascending)
                {
                    // The arrow templates come from the page's resources, and the arrow shows the
                    // direction just applied.
                    currentHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                }
                else
                {
                    currentHeader.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
                }

                // Remove arrow from previously sorted header
                if (m_lastHostListHeaderClicked != null && m_lastHostListHeaderClicked != currentHeader)
                {
                    // Setting the old column's template to null restores its default header
                    // without an arrow.
                    m_lastHostListHeaderClicked.Column.HeaderTemplate = null;
                }

                // These two fields are the only state kept between clicks; they decide whether the
                // next click on the same header flips the direction.
                m_lastHostListHeaderClicked = currentHeader;
                m_lastHostListSortDirection = sortDirection;
            }
        }

        #endregion 

        #region Class Members

        /// <summary>
        /// Holds the header sorted last, or null before the first sort.
        /// </summary>
        public GridViewColumnHeader m_lastHostListHeaderClicked = null;
        public ListSortDirection m_lastHostListSortDirection = ListSortDirection.Ascending;       
        /// <summary>
        /// Written by TestESXIConnection on every failure and read by its callers straight after a
        /// false result; a successful test leaves the previous value in place.
        /// </summary>
        public string m_sLastError;

        #endregion

        #region delegate

        public delegate void OneArgDelegate(String arg);
        public delegate void TwoArgDelegate(String arg0, String arg1);
        public delegate void ThreeArgDelegate(String arg0, String arg1, String arg2);
        public delegate void FourArgDelegate(String arg0, String arg1, String arg2, String arg3);
        public delegate void NoArgDelegate();

        #endregion
    }
}
