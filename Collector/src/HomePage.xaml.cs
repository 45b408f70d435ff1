/*
 * Runs the home page of the wizard. On load it can fetch a web page, look for a newer four-digit
 * installer build and offer an upgrade dialog. Its reset button empties the local SQL Server
 * Compact database, reseeds it, shrinks the file and reloads SqlCeWrapper's data set. Its next
 * button moves on to the contact page. Both the version check and the reset run on the UI thread
 * and block it while they work.
 */
using System;
using System.Net;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Win32;

namespace Collector
{
    /// <summary>
    /// Interaction logic for HomePage.xaml
    /// </summary>
    public partial class HomePage : Page
    {
        public HomePage()
        {
            System.Diagnostics.Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | HomePage::HomePage()");
            // Builds the controls declared in HomePage.xaml and hooks up the Loaded, Unloaded and
            // button handlers named there.
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | HomePage::Page_Loaded()");
            try
            {
                // A missing value defaults to "True", and a value that isn't a string also falls
                // back to "True" through the as/?? pair; only the exact text "True" turns the
                // check on, so "true" or "False" skips it.
                string sCheck = Registry.GetValue("HKEY_CURRENT_USER\\Software\\IBM\\ASCMReporter", "VersionCheck", "True") as string ?? "True";
                if (sCheck == "True")
                {
                    WebClient wc = new WebClient();
                    // Any download failure lands in the empty catch at the end, so the page still
                    // loads, just without a version check.
                    string sWebPage = wc.DownloadString("http://www.vendor.example/support/techdocs/atsmastr.nsf/WebIndex/PRS4663");

                    // Group 1 captures the digit run between the prefix and "x64", e.g. "2030"
                    // from AtsSconMon2030x64.exe.
                    System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(sWebPage, @"AtsSconMon(\d+)x64.exe");
                    foreach (System.Text.RegularExpressions.Match m in mc)
                    {
                        System.Text.RegularExpressions.GroupCollection gc = m.Groups;
                        // Groups holds group 0, the whole file name, as well as group 1; only
                        // group 1 can pass the four-character test below.
                        foreach (System.Text.RegularExpressions.Group g in gc)
                        {
                            if (g.Success == true)
                            {
                                foreach (System.Text.RegularExpressions.Capture c in g.Captures)
                                {
                                    if (c.Value.Length == 4)
                                    {
                                        // leading 2030, min is 1530, so this will always be > 1
                                        Version vWeb = new Version(c.Value[0].ToString() + "."
                                                                  + c.Value[1].ToString() + "."
                                                                  + c.Value[2].ToString() + "."
                                                                  + c.Value[3].ToString());

                                        if (vWeb > System.Reflection.Assembly.GetExecutingAssembly().GetName().Version)
                                        {
                                            Upgrade winUpgrade = new Upgrade();
                                            winUpgrade.m_sCurrentVersion = vWeb.ToString();
                                            // The cast expects the page to sit directly in a
                                            // Window; if it doesn't, the cast throws, the empty
                                            // catch hides it and no dialog appears.
                                            winUpgrade.Owner = (Window)this.Parent;
                                            winUpgrade.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                            winUpgrade.ShowDialog();
                                            // One dialog, however often the page names the file.
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {  }   //just carry on
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | HomePage::Page_Unloaded()");
        }

        private void ResetButton_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | CollectionPage::GetCollectionID()");
            try
            {
                // The same connection string is built again for the SqlCeEngine below, so both
                // must point at the same Pecans.sdf file in the sDataDirectory resource.
                using (SqlCeConnection cnTemp = new SqlCeConnection("Data Source=" + (string)Application.Current.Resources["sDataDirectory"] + "\\Pecans.sdf;" +
                                                                                     "Password=DB_PASSWORD_PLACEHOLDER;Persist Security Info=False;" +
                                                                                     "Max Database Size=4091"))
                {
                    if (cnTemp != null)
                    {
                        // Open throws if the file is missing or can't be opened, and the catch
                        // below shows that message.
                        cnTemp.Open();

                        if (cnTemp.State == ConnectionState.Open)
                        {
                            using (SqlCeCommand cmdTemp = new SqlCeCommand())
                            {
                                if (cmdTemp != null)
                                {
                                    cmdTemp.Connection = cnTemp;
                                    // Each delete runs as its own statement with no transaction,
                                    // so if one fails the tables before it stay emptied, the ones
                                    // after it keep their rows, and only the error message is
                                    // shown.
                                    cmdTemp.CommandText = "delete from ErrorLog";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from nmonPerf";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from nmonHost";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from esxiPerf";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from esxiHost";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from GangliaPerfData";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from Host";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from WindowsProcRawData";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from WindowsPerfData";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from Processor";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from Memory";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from LogicalDisk";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from Computer";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from Collection";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from Contact";
                                    cmdTemp.ExecuteNonQuery();
                                    cmdTemp.CommandText = "delete from CollectorInfo";
                                    cmdTemp.ExecuteNonQuery();

                                    // Only Collection gets its identity reseeded, so the next
                                    // collection row starts again at ID 1 while the other tables
                                    // keep their counters.
                                    cmdTemp.CommandText = "alter table Collection alter column ID identity (1,1)";
                                    cmdTemp.ExecuteNonQuery();
                                    // After the wipe CollectorInfo holds a single row, with
                                    // Version 1530.
                                    cmdTemp.CommandText = "insert into CollectorInfo (Version) values (1530)";
                                    cmdTemp.ExecuteNonQuery();
                                }
                            }

                            // The connection is closed before the engine reclaims the space freed
                            // by the deletes.
                            cnTemp.Close();
                        }
                    }
                }
                using (SqlCeEngine engine = new SqlCeEngine("Data Source=" + (string)Application.Current.Resources["sDataDirectory"] + "\\Pecans.sdf;" +
                                                                             "Password=DB_PASSWORD_PLACEHOLDER;Persist Security Info=False;" +
                                                                             "Max Database Size=4091"))
                {
                    // Shrink compacts the file so the emptied pages no longer count against the
                    // 4091 MB maximum size.
                    engine.Shrink();
                }
                // DefaultDesktopOnly shows the box without an owner window, so it isn't tied to
                // this page.
                MessageBox.Show("Database cleared of all records.", "Reset Database", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); 
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Reset Database", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly); 
            }
            // This sits outside the try, so the data set is reloaded after a failed reset as well
            // as after a successful one.
            SqlCeWrapper.ReDataSet();
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | HomePage::NextButton_Click()");
            // GetNavigationService returns null when the page isn't hosted in a navigation
            // container, and the Navigate call would then throw.
            NavigationService navService = NavigationService.GetNavigationService(this);
            navService.Navigate(new Uri("ContactPage.xaml", UriKind.RelativeOrAbsolute));
        }
    }
}
