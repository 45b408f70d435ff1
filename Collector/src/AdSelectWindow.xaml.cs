using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Collector
{
	/// <summary>
	/// Interaction logic for AdSelectWindow.xaml: one check box per operating system found in
	/// Active Directory.
	/// </summary>
	public partial class AdSelectWindow : Window
	{
		public AdSelectWindow()
		{
			this.InitializeComponent();
		}

		public void InitializeStackPanel(List<string> list)
		{
			foreach (string os in list)
			{
				CheckBox checkBox = new CheckBox();
				checkBox.Content = os;
				OsStackPanel.Children.Add(checkBox);
			}
		}

		/// <summary>
		/// Leaves in the list only the operating systems whose box is checked.
		/// </summary>
		public void UpdateList(ref List<string> list)
		{
			List<string> checkedList = new List<string>();
			foreach (CheckBox checkBox in OsStackPanel.Children)
			{
				if (checkBox.IsChecked == true)
				{
					checkedList.Add((string)checkBox.Content);
				}
			}
			list.RemoveAll(os => !checkedList.Contains(os));
		}

		private void OKButton_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult closes the dialog; Cancel (IsCancel) closes it with false.
			DialogResult = true;
		}
	}
}
