using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;


namespace Collector
{
   public partial class SelectionPage : Page
   {
      //-------------------------------------------------------------------
      /// <summary>
      /// constructor for the class.  Performs basic construction on a 
      /// Page for choosing the type of servers to collect data from.
      /// </summary>
      public SelectionPage()
      {
         // Every trace line carries the managed thread ID so the log shows which thread ran each
         // step.
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::SelectionPage()");

         // Initial Page components.
         InitializeComponent();
        
      }


      //-------------------------------------------------------------------
      /// <summary>
      /// Traces the loading of the page.
      /// </summary>
      /// <param name="sender">
      /// object related to the page loading
      /// </param>
      /// <param name="e">
      /// arguments that define the page loading
      /// </param>
      private void Page_Loaded(object sender, RoutedEventArgs e)
      {
         // Loaded can fire again each time the page is shown in its host, so anything added here
         // must tolerate repeat calls.
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::Page_Loaded()");      
      }


      //-------------------------------------------------------------------
      /// <summary>
      /// Traces the unloading of the page.
      /// </summary>
      /// <param name="sender">
      /// object related to the page unloading
      /// </param>
      /// <param name="e">
      /// arguments that define the page unloading
      /// </param>
      private void Page_Unloaded(object sender, RoutedEventArgs e)
      {
         // Unloaded fires when navigation replaces this page; here it is only traced.
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::Page_Unloaded()");
      }

      //-------------------------------------------------------------------
      /// <summary>
      /// Navigates users back to ContactPage.xaml
      /// </summary>
      /// <param name="sender">
      /// PreviousButton button in the SelectionPage.xaml view
      /// </param>
      /// <param name="e">
      /// arguments that define the button click
      /// </param>
      private void PreviousButton_Click(object sender, RoutedEventArgs e)
      {
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::PreviousButton_Click()");

         // Navigate to the Contact Page.
         NavigationService nav = NavigationService.GetNavigationService(this);
         // GetNavigationService returns null when the page is not hosted in a Frame or
         // NavigationWindow, and this call would then throw. Navigating by URI loads a new
         // ContactPage and adds a journal entry; it does not go back through the journal.
         nav.Navigate(new System.Uri("ContactPage.xaml", System.UriKind.RelativeOrAbsolute));
      }


      //-------------------------------------------------------------------
      /// <summary>
      /// Navigates users to CollectionPage.xaml which begins the data
      /// collection process.
      /// </summary>
      /// <param name="sender">
      /// NextButton button in the SelectionPage.xaml view
      /// </param>
      /// <param name="e">
      /// arguments that define the button click
      /// </param>
      private void NextButton_Click(object sender, RoutedEventArgs e)
      {
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::NextButton_Click()");

         // Navigate to the Collection Page.
         NavigationService nav = NavigationService.GetNavigationService(this);
         // Nothing here checks that any servers were chosen, so Next always moves to the
         // collection page. The URI string is not checked at compile time, so renaming a target
         // XAML file breaks navigation only at run time.
         nav.Navigate(new System.Uri("CollectionPage.xaml", System.UriKind.RelativeOrAbsolute));
      }


      //-------------------------------------------------------------------
      /// <summary>
      /// Navigates users to WindowsSelectionPage.xaml which allows users
      /// to select Windows servers to collect performance data.
      /// </summary>
      /// <param name="sender">
      /// WindowsSelectImage in the SelectionPage.xaml view.
      /// </param>
      /// <param name="e">
      /// arguments that define the button click
      /// </param>
      private void WindowsSelectImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         // MouseLeftButtonDown fires on press, not release, so navigation starts as soon as the
         // image is pressed.
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::WindowsSelectButton_Click()");

         // Navigate to the Windows Selection Page.
         NavigationService nav = NavigationService.GetNavigationService(this);
         // The same hosting rule applies: a null navigation service makes this call throw.
         nav.Navigate(new System.Uri("WindowsSelectionPage.xaml", System.UriKind.RelativeOrAbsolute));
      }


      //-------------------------------------------------------------------
      /// <summary>
      /// Navigates users to GangliaSelectionPage.xaml which allows users
      /// to select Ganglia servers to collect performance data.
      /// </summary>
      /// <param name="sender">
      /// GangliaSelectImage in the SelectionPage.xaml view.
      /// </param>
      /// <param name="e">
      /// arguments that define the button click
      /// </param>
      private void GangliaSelectImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::GangliaSelectButton_Click()");

         // Navigate to the Ganglia Selection Page.
         NavigationService nav = NavigationService.GetNavigationService(this);
         nav.Navigate(new System.Uri("GangliaSelectionPage.xaml", System.UriKind.RelativeOrAbsolute));
      }


      //-------------------------------------------------------------------
      /// <summary>
      /// Navigates users to ESXISelectionPage.xaml which allows users
      /// to select ESXi servers to collect performance data.
      /// </summary>
      /// <param name="sender">
      /// ESXiSelectImage in the SelectionPage.xaml view.
      /// </param>
      /// <param name="e">
      /// arguments that define the button click
      /// </param>
      private void ESXiSelectImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
      {
         Trace.WriteLine("Thread ID: " + System.Threading.Thread.CurrentThread.ManagedThreadId + " | SelectionPage::ESXiSelectButton_Click()");

         // Navigate to the ESXi Selection Page.
         NavigationService nav = NavigationService.GetNavigationService(this);
         // The target is spelled ESXISelectionPage.xaml here and must match that page's XAML file
         // name exactly.
         nav.Navigate(new System.Uri("ESXISelectionPage.xaml", System.UriKind.RelativeOrAbsolute));
      }

   }
}
