using System;
using System.Windows;

namespace Collector
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
    private void UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
      MessageBox.Show(e.Exception.Message, "Dispatcher Unhandled Exception", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
      // Marking the exception handled keeps the application running after the dialog instead of
      // terminating.
      e.Handled = true;
    }
  }
}
