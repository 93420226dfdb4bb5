// What the XAML build step writes for MainPage.xaml: the named fields and InitializeComponent.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace QuickDialer
{
	public partial class MainPage
	{
		internal Grid LayoutRoot;
		internal StackPanel TitlePanel;
		internal TextBlock ApplicationTitle;
		internal PhoneTextBox pTextBoxPhoneNumber;
		internal Image imageOK;
		internal TextBlock tBlockCount;
		internal Run run1;
		internal Run run2;
		internal Grid ContentPanel;
		internal ListBox listBoxContactResults;
		internal ApplicationBarIconButton AppBarIconButtonCall;
		internal ApplicationBarIconButton AppBarIconButtonSave;
		internal ApplicationBarIconButton AppBarIconButtonAbout;

		public void InitializeComponent()
		{
			Application.LoadComponent(this, new Uri("/QuickDialer;component/MainPage.xaml", UriKind.Relative));
			LayoutRoot = (Grid)FindName("LayoutRoot");
			TitlePanel = (StackPanel)FindName("TitlePanel");
			ApplicationTitle = (TextBlock)FindName("ApplicationTitle");
			pTextBoxPhoneNumber = (PhoneTextBox)FindName("pTextBoxPhoneNumber");
			imageOK = (Image)FindName("imageOK");
			tBlockCount = (TextBlock)FindName("tBlockCount");
			run1 = (Run)FindName("run1");
			run2 = (Run)FindName("run2");
			ContentPanel = (Grid)FindName("ContentPanel");
			listBoxContactResults = (ListBox)FindName("listBoxContactResults");
			AppBarIconButtonCall = (ApplicationBarIconButton)FindName("AppBarIconButtonCall");
			AppBarIconButtonSave = (ApplicationBarIconButton)FindName("AppBarIconButtonSave");
			AppBarIconButtonAbout = (ApplicationBarIconButton)FindName("AppBarIconButtonAbout");
		}
	}
}
