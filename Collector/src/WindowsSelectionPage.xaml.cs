/*
 * Keeps a list of Windows computers in a CT01_Computer data table. The table is loaded through a
 * table adapter when the page loads and set as the list view's DataContext. Rows are added by
 * hand, from a CSV file, or from an Active Directory search filtered by operating system. Each row
 * holds a name with a leading \\, a status text and a Selected string of "True" or "False".
 * Refresh pings each computer and opens a WMI scope, with the failure reason passed back through
 * m_sLastError, and edits reach the database only through the adapter's Update on Previous or
 * Next.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;
using System.ComponentModel;
using System.Management;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.DirectoryServices;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using Collector;

namespace Collector
{
	/// <summary>
	/// Interaction logic for WindowsSelectionPage.xaml
	/// </summary>
	public partial class WindowsSelectionPage : Page
	{
		/// <summary>
		/// Created lazily in InitializeComputerList, used by Previous and Next to write the table
		/// back, and closed and disposed in Page_Unloaded.
		/// </summary>
		private CollectorDataSetTableAdapters.CT01_ComputerTableAdapter m_computerTableAdapter;
		/// <summary>
		/// Sort state for the column header handler: the header holding the arrow, and the
		/// direction the next click on that same header toggles from.
		/// </summary>
		public GridViewColumnHeader m_lastComputerListHeaderClicked = null;
		public ListSortDirection m_lastComputerListSortDirection = ListSortDirection.Ascending;
		/// <summary>
		/// Written by TestWMIConnection on each failing path and read by callers straight after a
		/// false return as the row's status text, so it only means something right after that call.
		/// </summary>
		public string m_sLastError = "";

		public WindowsSelectionPage()
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::WindowsSelectionPage()");

			// Must run before any named control such as ComputerListView or ComputerNameTextBox is
			// used.
			InitializeComponent();
		}

		/// <summary>
		/// Each Loaded event fetches a fresh table and rebinds it, so edits not yet saved through
		/// Update are dropped.
		/// </summary>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::Page_Loaded()");

			// Initialise the computer list
			InitializeComputerList();
		}

		private void Page_Unloaded(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::Page_Unloaded()");

			// Destroy database connection
			if (m_computerTableAdapter != null)
			{
				// Closes the adapter's connection before disposing it.
				m_computerTableAdapter.Connection.Close();
				m_computerTableAdapter.Dispose();
			}
		}

		private void InitializeComputerList()
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::InitializeComputerList()");

			// Get data
			if (m_computerTableAdapter == null)
			{
				// Created only on the first load; later loads reuse the same adapter.
				m_computerTableAdapter = new CollectorDataSetTableAdapters.CT01_ComputerTableAdapter();
			}
			if (m_computerTableAdapter != null)
			{
				// GetData returns a new table filled from the database. Every other list method
				// casts DataContext back to this table type, so they all depend on this having
				// run.
				CollectorDataSet.CT01_ComputerDataTable computerDataTable = m_computerTableAdapter.GetData();
				ComputerListView.DataContext = computerDataTable;
			}
		}

		/// <summary>
		/// Adds one row unless a row with the same ComputerName is already in the view, in which
		/// case an information box is shown and nothing is added.
		/// </summary>
		private void AddComputerToList(string sComputerName, string sStatus, string sSelected)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::AddComputerToList()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					// DataView.Find searches on the sort key, so sorting on ComputerName is what
					// makes the lookup possible; Find returns -1 when no row matches.
					dataView.Sort = "ComputerName";
					int iIndex = dataView.Find(sComputerName);

					if (iIndex == -1)
					{
						// Name does not already exist in list
						DataRowView newComputer = dataView.AddNew();
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)newComputer.Row;
						myRow.ComputerName = sComputerName;
						myRow.Status = sStatus;
						myRow.Selected = sSelected;
						// AddNew only creates a pending row; EndEdit is what commits it to the
						// table, where Update later inserts it.
						newComputer.EndEdit();
					}
					else
					{
						// Name already exists in list
						MessageBox.Show(string.Format("Computer {0} already exists in list", sComputerName), "Add Computer To List", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
					}
				}
			}
			catch (Exception Ex)
			{
				// Errors are shown and not rethrown, so callers such as the import loop carry on
				// with the next name.
				MessageBox.Show(Ex.Message.ToString(), "Add Computer To List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		/// <summary>
		/// Deletes every row whose ComputerName equals the given text exactly.
		/// </summary>
		private void RemoveComputerFromList(string sComputerName)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::RemoveComputerFromList()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					foreach (DataRowView drComputer in dataView)
					{
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
						if (myRow.ComputerName == sComputerName)
						{
							// Delete marks a row loaded from the database as Deleted so Update
							// removes it there, while a row added since loading is dropped
							// outright.
							myRow.Delete();
						}
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Remove Computer From List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		private void RemoveSelectedComputersFromList()
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::RemoveSelectedComputersFromList()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					foreach (DataRowView drComputer in dataView)
					{
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
						// Selected is a string, so only the exact text "True" counts as selected;
						// any other value is left in place.
						if (myRow.Selected == "True")
						{
							myRow.Delete();
						}
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Remove Selected Computers From List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		/// <summary>
		/// Deletes every row in the view; the list is empty afterwards but the deletions reach the
		/// database only on the next Update.
		/// </summary>
		private void ClearComputerList()
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::ClearComputerList()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					foreach (DataRowView drComputer in dataView)
					{
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
						myRow.Delete();
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Clear Computer List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		/// <summary>
		/// Tests every computer in turn on the UI thread. Each ping can wait up to 3000 ms, so ten
		/// offline computers can hold the page for about 30 seconds.
		/// </summary>
		private void RefreshComputerList()
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::RefreshComputerList()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					foreach (DataRowView drComputer in dataView)
					{
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
						// BeginEdit and EndEdit group the Status and Selected changes into one row
						// edit.
						drComputer.BeginEdit();
						// m_sLastError is read right after the false result, before any other test
						// can overwrite it. A reachable computer becomes "Ready" and selected; any
						// other becomes unselected with the failure text.
						if (TestWMIConnection(myRow.ComputerName)) { myRow.Status = "Ready"; myRow.Selected = "True"; }
						else { myRow.Status = m_sLastError; myRow.Selected = "False"; }
						drComputer.EndEdit();
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Refresh Computer List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		/// <summary>
		/// Returns true only when the host answers a ping and a WMI scope on it connects. Every
		/// other outcome returns false and leaves the reason in m_sLastError: "Offline" for a
		/// failed ping, or the exception message.
		/// </summary>
		private bool TestWMIConnection(string sComputerName)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::TestWMIConnection()");

			try
			{
				using (Ping ping = new Ping())
				{
					// The ping needs the bare host name, so all backslashes are stripped: "\\PC1"
					// becomes "PC1". The 3000 ms timeout bounds the wait for an unreachable host.
					PingReply pingReply = ping.Send(sComputerName.Replace("\\", ""), 3000);
					if (pingReply.Status == IPStatus.Success)
					{
						// This path keeps the leading \\, so "\\PC1" gives "\\PC1\root\cimv2";
						// names must start with \\ for the scope to point at that machine.
						ManagementPath managementPath = new ManagementPath(sComputerName + "\\root\\cimv2");
						if (managementPath != null)
						{
							// Default options connect as the current user.
							ConnectionOptions connectionOptions = new ConnectionOptions();
							if (connectionOptions != null)
							{
								ManagementScope managementScope = new ManagementScope(managementPath, connectionOptions);
								if (managementScope != null)
								{
									// Connect throws on failures such as access denied, and the
									// catch below turns that into the status text.
									managementScope.Connect();
									if (managementScope.IsConnected)
									{
										// Connected OK
										return true;
									}
									else
									{
										// WMI connect failed
										m_sLastError = "WMI connect failed.";
									}
								}
							}
						}
					}
					else
					{
						// Ping failed
						m_sLastError = "Offline";
					}
				}
			}
			catch (Exception Ex)
			{
				// The exception message, for example from a ping to a name that cannot be
				// resolved, becomes the status shown for the computer.
				m_sLastError = Ex.Message;
			}
			// Reached by every path except a successful connect.
			return false;
		}

		/// <summary>
		/// Cancelling the dialog leaves the list untouched. File errors are not caught here and
		/// reach ImportButton_Click.
		/// </summary>
		private void ImportComputerList()
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::ImportComputerList()");

			// Configure open file dialog box 
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Title = "Import Computer List";
			dialog.FileName = "computerlist.csv"; // Default file name 
			dialog.DefaultExt = ".csv"; // Default file extension 
			dialog.Filter = "Text File (.csv)|*.csv"; // Filter files by extension 

			// Show open file dialogue box 
			if (dialog.ShowDialog() == true)
			{
				// Create a reader to read input from the file
				using (TextReader reader = new StreamReader(dialog.FileName))
				{
					// The list is replaced only once the chosen file is open
					ClearComputerList();

					string line = "";
					while ((line = reader.ReadLine()) != null)
					{
						if (line != "")
						{
							// Only the first comma-separated field is used, and it must start with
							// \\. "\\PC1,Ready" adds \\PC1, while "PC2,Ready" or a header line is
							// skipped. The status in the file is ignored and each name comes in
							// unselected as "Unknown - refresh list".
							String[] parts = line.Split(',');
							if (parts[0].StartsWith("\\\\"))
							{
								AddComputerToList(parts[0], "Unknown - refresh list", "False");
							}
						}
					}
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Writes one "name,status" line per row in the view, and Selected is not written. Import
		/// reads only the first field, so commas inside a status message do not disturb reading the
		/// file back.
		/// </summary>
		private void ExportComputerList()
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::ExportComputerList()");

			// Configure save file dialog box 
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Title = "Export Computer List";
			dialog.FileName = "computerlist.csv"; // Default file name 
			dialog.DefaultExt = ".csv"; // Default file extension 
			dialog.Filter = "Text File (.csv)|*.csv"; // Filter files by extension 

			// Show save file dialogue box 
			if (dialog.ShowDialog() == true)
			{
				// Create a writer to write input to the file
				using (TextWriter writer = new StreamWriter(dialog.FileName))
				{
					using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
					{
						foreach (DataRowView drComputer in dataView)
						{
							CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
							writer.WriteLine(myRow.ComputerName + "," + myRow.Status);
						}
					}
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Searches the default search root for objects that are computers by both category and
		/// class. On any failure, including while resolving that root, the error is shown and
		/// collection keeps the caller's null.
		/// </summary>
		private void SearchActiveDirectory(ref SearchResultCollection collection)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::SearchActiveDirectory()");

			try
			{
				DirectorySearcher ds = new DirectorySearcher();
				DirectoryEntry ent = new DirectoryEntry(ds.SearchRoot.Path);
				ds.Filter = "(&(objectCategory=computer)(objectClass=computer))";
				collection = ds.FindAll();
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Search Active Directory", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		/// <summary>
		/// Builds a sorted list of distinct operatingsystem values, lets the user pick from them,
		/// and leaves the choice in list. Cancelling sets list to null so no update happens, and a
		/// null collection leaves list empty and shows nothing.
		/// </summary>
		private void FilterSearchResults(SearchResultCollection collection, ref List<string> list)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::FilterSearchResults()");

			if (collection != null)
			{
				try
				{
					// Derive unique os list
					foreach (SearchResult entry in collection)
					{
						// A computer object with no operatingsystem value matches no filter and
						// is skipped.
						object osValue = entry.GetDirectoryEntry().Properties["operatingsystem"].Value;
						if (osValue == null) continue;
						string os = osValue.ToString();
						// BinarySearch on the sorted list returns the bitwise complement of the
						// insertion point when the value is absent. For ["A","C"] and "B" it
						// returns -2, ~(-2) is 1, and "B" goes between them, keeping the list
						// sorted and free of duplicates.
						int index = list.BinarySearch(os);
						if (index < 0)
						{
							list.Insert(~index, os);
						}
					}

					// The window is filled from the distinct list; on OK, UpdateList receives list
					// by reference and its content becomes the filter UpdateComputerList applies.
					AdSelectWindow window = new AdSelectWindow();
					window.InitializeStackPanel(list);
					if (window.ShowDialog() == true)
					{
						window.UpdateList(ref list);
					}
					else
					{
						// Cancelled: no list, so the computer list is left as it is.
						list = null;
					}
				}
				catch (Exception Ex)
				{
					MessageBox.Show(Ex.Message.ToString(), "Filter Search Results", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
				}
			}
		}

		/// <summary>
		/// Replaces the whole computer list with the search results whose operating system is in
		/// the chosen list. It does nothing when either argument is null, so a cancelled filter
		/// leaves the current list in place.
		/// </summary>
		private void UpdateComputerList(SearchResultCollection collection, List<string> list)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::UpdateComputerList()");

			if (collection != null && list != null)
			{
				try
				{
					// Clear computer list view
					ClearComputerList();

					// Add matching filters to computer list view
					foreach (SearchResult entry in collection)
					{
						object osValue = entry.GetDirectoryEntry().Properties["operatingsystem"].Value;
						if (osValue == null) continue;
						string os = osValue.ToString();
						// The match is exact string equality against the chosen values.
						if (list.Contains(os))
						{
							// The entry name has the form "CN=PC1"; replacing "CN=" with \\ gives
							// "\\PC1", the same form the rest of the page uses.
							String name = entry.GetDirectoryEntry().Name.ToString();
							name = name.Replace("CN=", @"\\");
							AddComputerToList(name, "Unknown - refresh list", "False");
						}
					}
				}
				catch (Exception Ex)
				{
					MessageBox.Show(Ex.Message.ToString(), "Update Computer List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
				}
			}
		}

		/// <summary>
		/// The order is search, then filter, then update. A failed search leaves collection null,
		/// which turns both later steps into no-ops.
		/// </summary>
		private void SearchComputerButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::SearchComputerButton_Click()");

			// Show progress
			Cursor = Cursors.Wait;

			// Search active directory for computers
			SearchResultCollection collection = null;
			// Only the directory search runs under the wait cursor, which is reset before the
			// filter dialog opens.
			SearchActiveDirectory(ref collection);

			// Show progress
			Cursor = null;

			// Obtain filter list
			List<string> osList = new List<string>();
			FilterSearchResults(collection, ref osList);

			// Update computer list
			UpdateComputerList(collection, osList);
		}

		private void AddComputerButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::AddComputerButton_Click()");

			// Show progress
			Cursor = Cursors.Wait;

			// An empty box only shows a warning and puts focus back on the text box.
			if (ComputerNameTextBox.Text.Length == 0)
			{
				MessageBox.Show("Please enter a computer name.", "Windows Selection Page.", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
				ComputerNameTextBox.Focus();
			}
			else
			{
				// Sanity check
				if (!ComputerNameTextBox.Text.StartsWith(@"\\")) { ComputerNameTextBox.Text = @"\\" + ComputerNameTextBox.Text; }

				// Add computer name to list
				if (TestWMIConnection(ComputerNameTextBox.Text)) { AddComputerToList(ComputerNameTextBox.Text, "Ready", "True"); }
				else { AddComputerToList(ComputerNameTextBox.Text, m_sLastError, "False"); }

				// Clear new computer name
				ComputerNameTextBox.Text = "";
			}

			// Show progress
			Cursor = null;
		}

		/// <summary>
		/// Removes only rows whose Selected is "True", after a Yes/No prompt that defaults to Yes.
		/// </summary>
		private void RemoveComputerButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::RemoveComputerButton_Click()");

			// Show progress
			Cursor = Cursors.Wait;

			// Popup a confirmation box
			if (MessageBox.Show("Do you want to remove selected computers?", "Windows Selection Page.", MessageBoxButton.YesNo, MessageBoxImage.Warning, MessageBoxResult.Yes, MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.Yes)
			{
				RemoveSelectedComputersFromList();
			}

			// Show progress
			Cursor = null;
		}

		private void RefreshComputerButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::RefreshComputerButton_Click()");

			// Show progress
			Cursor = Cursors.Wait;

			// Force a check of all computers in the list
			RefreshComputerList();

			// Show progress
			Cursor = null;
		}

		private void SelectAllButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::SelectAllButton_Click()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					foreach (DataRowView drComputer in dataView)
					{
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
						myRow.Selected = "True";
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Select All Computers", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		private void ToggleButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::ToggleButton_Click()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					foreach (DataRowView drComputer in dataView)
					{
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
						// Flips "True" to "False" and any other value to "True".
						if (myRow.Selected == "True") { myRow.Selected = "False"; } else { myRow.Selected = "True"; }
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Toggle Selected Computers", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		private void SelectNoneButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::SelectNoneButton_Click()");

			try
			{
				using (DataView dataView = new DataView((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext))
				{
					foreach (DataRowView drComputer in dataView)
					{
						CollectorDataSet.CT01_ComputerRow myRow = (CollectorDataSet.CT01_ComputerRow)drComputer.Row;
						myRow.Selected = "False";
					}
				}
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Select No Computers", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}
		}

		private void ImportButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::ImportButton_Click()");

			// Show progress
			Cursor = Cursors.Wait;

			// Import computers from the computer list, which it clears once the file is open
			try
			{
				ImportComputerList();
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Import Computer List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}

			// Show progress
			Cursor = null;
		}

		private void ExportButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::ExportButton_Click()");

			// Show progress
			Cursor = Cursors.Wait;

			// Export computers to the computer list
			try
			{
				ExportComputerList();
			}
			catch (Exception Ex)
			{
				MessageBox.Show(Ex.Message.ToString(), "Export Computer List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
			}

			// Show progress
			Cursor = null;
		}

		private void PreviousButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::PreviousButton_Click()");

			// Save database changes
			if (m_computerTableAdapter != null)
			{
				try
				{
					// Update sends the table's pending inserts, edits and deletions to the
					// database.
					m_computerTableAdapter.Update((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext);
				}
				catch (Exception Ex)
				{
					// The page stays open with the list, so the user can try again.
					MessageBox.Show(Ex.Message.ToString(), "Save Computer List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
					return;
				}
			}

			// jump to previous page
			NavigationService jumpToSelectionPage = NavigationService.GetNavigationService(this);
			jumpToSelectionPage.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));
		}

		private void NextButton_Click(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::NextButton_Click()");

			// Save database changes
			if (m_computerTableAdapter != null)
			{
				try
				{
					// Same save-before-navigating order as Previous: a failed save returns early
					// and does not leave the page.
					m_computerTableAdapter.Update((CollectorDataSet.CT01_ComputerDataTable)ComputerListView.DataContext);
				}
				catch (Exception Ex)
				{
					MessageBox.Show(Ex.Message.ToString(), "Save Computer List", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
					return;
				}
			}

			// Jump to next page
			NavigationService jumpToSelectionPage = NavigationService.GetNavigationService(this);
			jumpToSelectionPage.Navigate(new Uri("SelectionPage.xaml", UriKind.RelativeOrAbsolute));
		}

		private void ComputerListViewColumnHeaderClicked(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId.ToString() + " | WindowsSelectionPage::ComputerListViewColumnHeaderClicked()");

			GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
			// The Padding header is the filler area after the last column, and clicks on it are
			// ignored.
			if (headerClicked != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
			{
				ListSortDirection direction;
				// Another column always starts ascending, and repeat clicks on the same column
				// alternate. Clicking Status three times sorts ascending, then descending, then
				// ascending.
				if (headerClicked != m_lastComputerListHeaderClicked)
				{
					direction = ListSortDirection.Ascending;
				}
				else if (m_lastComputerListSortDirection == ListSortDirection.Ascending)
				{
					direction = ListSortDirection.Descending;
				}
				else
				{
					direction = ListSortDirection.Ascending;
				}

				// The header caption with spaces removed is used as the sort property, so
				// "Computer Name" sorts on ComputerName. This relies on each sortable column's
				// Header being a plain string matching a table column once spaces are gone.
				string header = headerClicked.Column.Header as string;
				header = header.Replace(" ", "");

				// Sort the list on the clicked column
				ICollectionView dataView = CollectionViewSource.GetDefaultView(ComputerListView.ItemsSource);
				// Clearing first keeps the view sorted on one key only, the clicked column.
				dataView.SortDescriptions.Clear();
				SortDescription sortDescription = new SortDescription(header, direction);
				dataView.SortDescriptions.Add(sortDescription);
				dataView.Refresh();

				if (direction == ListSortDirection.Ascending)
				{
					// The arrow templates are looked up in the page's resources.
					headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
				}
				else
				{
					headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
				}

				// Remove arrow from previously sorted header
				if (m_lastComputerListHeaderClicked != null && m_lastComputerListHeaderClicked != headerClicked)
				{
					// Only the previous header loses its arrow; the clicked one already got its
					// new template above.
					m_lastComputerListHeaderClicked.Column.HeaderTemplate = null;
				}

				// Saved so the next click can tell whether it hits the same header and which way
				// to toggle.
				m_lastComputerListHeaderClicked = headerClicked;
				m_lastComputerListSortDirection = direction;
			}
		}
	}
}
