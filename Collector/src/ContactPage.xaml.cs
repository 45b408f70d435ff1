/*
 * Shows one contact record on a WPF page, loading it through the typed CT00 table adapter when the
 * page loads and setting the row as the page's DataContext so the page's data bindings resolve
 * against it. The Next button checks that five text boxes are filled, writes the bound row back
 * through the same adapter, and only then navigates to SelectionPage; Previous returns to HomePage
 * without saving. The adapter field is shared by loading, saving and unloading, so saving has to
 * happen while the page is still loaded. Each step writes a trace line with the current managed
 * thread ID.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Diagnostics;
using System.Threading;

namespace Collector
{
    public partial class ContactPage : Page
    {
        /// <summary>
        /// Created in InitializeContactInformation and kept so UpdateContactsTable saves through
        /// the same adapter that loaded the row; Page_Unloaded closes its connection and disposes
        /// it.
        /// </summary>
        private Collector.CollectorDataSetTableAdapters.CT00_ContactTableAdapter contactTableAdapter;

        public ContactPage()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::ContactPage()");

            // Builds the controls declared in the XAML, including the text boxes that
            // ValidateEntries reads.
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::Page_Loaded()");

            // Set data context.
            InitializeContactInformation();
        }

        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::Page_Unloaded()");

            // Close connection and dispose of the adapter.
            if (contactTableAdapter != null)
            {
                // The field is not cleared after this, so it still refers to the disposed adapter.
                contactTableAdapter.Connection.Close();
                contactTableAdapter.Dispose();
            }
        }

        private void InitializeContactInformation()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::InitializeContactInformation()");

            try
            {
                contactTableAdapter = new Collector.CollectorDataSetTableAdapters.CT00_ContactTableAdapter();
                if (contactTableAdapter != null)
                {
                    // GetData fills a new table with every row the adapter's select query returns;
                    // this page uses only the row whose RowID is 1.
                    CollectorDataSet.CT00_ContactDataTable ct00 = contactTableAdapter.GetData();
                    CollectorDataSet.CT00_ContactRow ct00Row = ct00.FindByRowID(1);

                    // Add a default contact row if it doesn't already exist.
                    if (ct00Row == null)
                    {
                        // The new row is only added to the in-memory table here, with RowID 1 and
                        // every other column empty; it reaches the database when
                        // UpdateContactsTable calls Update, which inserts it because its row state
                        // is Added.
                        ct00Row = ct00.AddCT00_ContactRow(1,
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "",
                                                          "");
                    }
                    // The row itself, not the table, becomes the DataContext, so the bindings edit
                    // this one record; UpdateContactsTable casts DataContext back to the row type
                    // to save it.
                    DataContext = ct00Row;
                }
            }
            catch (Exception ex)
            {
                // Any failure in creating the adapter, loading, or adding the row lands here; the
                // error is shown and DataContext is left unchanged.
                MessageBox.Show(ex.Message.ToString(),
                                "Initialize Contact Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Error,
                                MessageBoxResult.OK,
                                MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        private bool ValidateEntries()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::ValidateEntries()");

            // The checks run in a fixed order and stop at the first empty box, which gets focus,
            // so the user sees one message at a time; only emptiness is checked, so a box holding
            // just spaces passes.
            if (CustomerContactName.Text.Length == 0)
            {
                MessageBox.Show("Please enter a customer contact name.");
                CustomerContactName.Focus();
                return false;
            }

            if (CustomerContactEmail.Text.Length == 0)
            {
                MessageBox.Show("Please enter a customer contact email address.");
                CustomerContactEmail.Focus();
                return false;
            }

            if (CompanyName.Text.Length == 0)
            {
                MessageBox.Show("Please enter a company name.");
                CompanyName.Focus();
                return false;
            }

            if (IBMContactName.Text.Length == 0)
            {
                MessageBox.Show("Please enter an IBM/BP contact name.");
                IBMContactName.Focus();
                return false;
            }

            if (IBMContactEmail.Text.Length == 0)
            {
                MessageBox.Show("Please enter an IBM/BP contact email address.");
                IBMContactEmail.Focus();
                return false;
            }

            // Reached only when all five boxes hold at least one character.
            return true;
        }

        private bool UpdateContactsTable()
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::UpdateContactsTable()");

            try
            {
                if (contactTableAdapter != null)
                {
                    // Update writes the row's pending change, an insert for a new default row or
                    // an update for an edited one; if the adapter is null, nothing is written and
                    // the method still returns true.
                    contactTableAdapter.Update((CollectorDataSet.CT00_ContactRow)DataContext);
                }
                return true;
            }
            catch (Exception ex)
            {
                // The page stays open with the entries, so the user can try again.
                MessageBox.Show(ex.Message.ToString(),
                                "Update Contact Information",
                                MessageBoxButton.OK,
                                MessageBoxImage.Error,
                                MessageBoxResult.OK,
                                MessageBoxOptions.DefaultDesktopOnly);
                return false;
            }
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::PreviousButton_Click()");

            // Previous leaves without validating or saving, so edits made on this page are not
            // written to the database.
            NavigationService ns = NavigationService.GetNavigationService(this);
            ns.Navigate(new Uri("HomePage.xaml", UriKind.RelativeOrAbsolute));
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId +
                " | ContactPage::NextButton_Click()");

            // Validate input. Saving must happen before navigating, because leaving the page
            // raises Unloaded, which closes the connection and disposes the adapter.
            if (ValidateEntries() && UpdateContactsTable())
            {
                // Navigate to SelectionPage.
                NavigationService ns = NavigationService.GetNavigationService(this);
                // This is reached only when validation passes and the save succeeds; the &&
                // short-circuits, so an invalid form is never saved.
                ns.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));
            }
        }
    }
}
