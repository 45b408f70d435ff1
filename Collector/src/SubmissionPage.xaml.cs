/*
 * A page that lets the user save a copy of the collected database to a file they choose, or go
 * back to the import page. Each handler first writes a trace line with the current thread's id.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Win32;

namespace Collector
{
  /// <summary>
  /// Submission page: hands over the collected data as a copy of Pecans.sdf.
  /// </summary>
  public partial class SubmissionPage : Page
  {
    public SubmissionPage()
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | SubmissionPage::SubmissionPage()");
      InitializeComponent();
    }

    /// <summary>
    /// Copies Pecans.sdf from the data directory to the file the user chooses. The collector
    /// keeps the database open, so the file is read with sharing allowed.
    /// </summary>
    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | SubmissionPage::SaveButton_Click()");

      SaveFileDialog dialog = new SaveFileDialog();
      dialog.Title = "Save Collected Data";
      dialog.FileName = "Pecans.sdf";
      dialog.DefaultExt = ".sdf";
      dialog.Filter = "Database (.sdf)|*.sdf";

      // If the dialog is cancelled, ShowDialog does not return true and nothing happens.
      if (dialog.ShowDialog() == true)
      {
        try
        {
          // The data directory comes from the application resource sDataDirectory. If that
          // resource is absent, Path.Combine receives null and throws, and the catch below reports
          // the error.
          string sSource = Path.Combine((string)Application.Current.Resources["sDataDirectory"], "Pecans.sdf");
          using (FileStream source = new FileStream(sSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
          using (FileStream target = File.Create(dialog.FileName))
          {
            source.CopyTo(target);
          }
          MessageBox.Show("The collected data was saved to " + dialog.FileName + ".", "Submission", MessageBoxButton.OK, MessageBoxImage.Information);
        }
        catch (Exception ex)
        {
          MessageBox.Show("The collected data was not saved: " + ex.Message, "Submission", MessageBoxButton.OK, MessageBoxImage.Error);
        }
      }
    }

    private void PreviousButton_Click(object sender, RoutedEventArgs e)
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | SubmissionPage::PreviousButton_Click()");
      NavigationService _navigation = NavigationService.GetNavigationService(this);
      _navigation.Navigate(new Uri("ImportPage.xaml", UriKind.RelativeOrAbsolute));
    }
  }
}
