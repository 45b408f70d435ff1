using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;

namespace Collector
{
	/// <summary>
	/// Interaction logic for Upgrade.xaml
	/// </summary>
	public partial class Upgrade : Window
	{
		// Current version of the pogram
		public string m_sCurrentVersion;

		public Upgrade()
		{
			this.InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Runs on Loaded, so the caller must set m_sCurrentVersion before the window is shown.
			// Appending null leaves only the label prefix.
			installedVersion.Text += System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			currentVersion.Text += m_sCurrentVersion;
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			// IsChecked is a nullable bool, so only an explicit unchecked state counts. Leaving it
			// checked never writes the value back.
			if (updateCheckBox.IsChecked == false)
			{
				// User doesn't want the program to automatically check for new versions. Record that
				// in the registry
				Registry.SetValue("HKEY_CURRENT_USER\\Software\\IBM\\ASCMReporter", "VersionCheck", "False");
			}

			// Close window
			Close();
		}

		private void Hyperlink_Click(object sender, RoutedEventArgs e)
		{
			// Launch the download site
			try
			{
				// A failure to launch the browser is swallowed, and the dialog stays open.
				Process.Start("http://support.example/techdocs/WebIndex/PRS4663");
			}
			catch
			{
			}
		}
	}
}
