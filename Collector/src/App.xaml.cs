using System;
using System.IO;
using System.Windows;

namespace Collector
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    /// <summary>
    /// The data lives in a per-user folder; the databases are made there from their scripts on
    /// the first start.
    /// </summary>
    private void Application_Startup(object sender, StartupEventArgs e)
    {
      string sDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Collector");
      Directory.CreateDirectory(sDataDirectory);
      Resources["sDataDirectory"] = sDataDirectory;
      AppDomain.CurrentDomain.SetData("DataDirectory", sDataDirectory);

      DatabaseCreator.CreateIfMissing(sDataDirectory, "Pecans.sdf", "Pecans.sql");
      DatabaseCreator.CreateIfMissing(sDataDirectory, "Collector.sdf", "Collector.sql");
    }

    private void UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
      MessageBox.Show(e.Exception.Message, "Dispatcher Unhandled Exception", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
      // Marking the exception handled keeps the application running after the dialog instead of
      // terminating.
      e.Handled = true;
    }
  }
}
