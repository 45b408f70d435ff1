/*
 * A navigation page for the import step. Each handler writes a trace line tagged with the current
 * managed thread ID. The image and the two buttons move the hosting navigation service to the
 * Nmon, previous or next page. No state is kept between handlers, and each one looks up the
 * navigation service again.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;
using System.Threading;

namespace Collector
{
  /// <summary>
  /// Import page.
  /// </summary>
  public partial class ImportPage : Page
  {
    //***** CONSTRUCTORS

    /// <summary>
    /// ImportPage constructor
    /// </summary>
    public ImportPage()
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ImportPage::ImportPage()");
      InitializeComponent();
    }

    //***** EVENT HANDLERS

    /// <summary>
    /// Page loaded event handler.
    /// </summary>
    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ImportPage::Page_Loaded()");
    }

    /// <summary>
    /// Page unloaded event handler.
    /// </summary>
    private void Page_Unloaded(object sender, RoutedEventArgs e)
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ImportPage::Page_Unloaded()");
    }

    private void NmonSelectImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ImportPage::NmonImportButton_Click()");
      // The service comes from whatever frame or window shows this page, so this handler relies on
      // the page being hosted in one.
      NavigationService _navigation = NavigationService.GetNavigationService(this);
      _navigation.Navigate(new Uri("NmonPage.xaml", UriKind.RelativeOrAbsolute));
    }

    private void PreviousButton_Click(object sender, RoutedEventArgs e)
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ImportPage::PreviousButton_Click()");
      NavigationService _navigation = NavigationService.GetNavigationService(this);
      // Going back is a fresh navigation by URI, so a new CollectionPage is loaded rather than the
      // earlier one being reused.
      _navigation.Navigate(new Uri("CollectionPage.xaml", UriKind.RelativeOrAbsolute));
    }

    private void NextButton_Click(object sender, RoutedEventArgs e)
    {
      Trace.WriteLine("Thread ID: " + Thread.CurrentThread.ManagedThreadId + " | ImportPage::NextButton_Click()");
      NavigationService _navigation = NavigationService.GetNavigationService(this);
      // Going forward leads to the submission page.
      _navigation.Navigate(new Uri("SubmissionPage.xaml", UriKind.RelativeOrAbsolute));
    }
  }
}
