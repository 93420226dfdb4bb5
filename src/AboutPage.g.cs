// What the XAML build step writes for AboutPage.xaml: the named fields and InitializeComponent.
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuickDialer
{
	public partial class AboutPage
	{
		internal Grid LayoutRoot;
		internal StackPanel TitlePanel;
		internal TextBlock PageTitle;
		internal Grid ContentPanel;
		internal StackPanel sPanelEMail;
		internal TextBlock tBlockEmail;
		internal TextBox tBoxContent;
		internal Button btnSend;
		internal TextBlock tBlockPublier;

		public void InitializeComponent()
		{
			Application.LoadComponent(this, new Uri("/QuickDialer;component/AboutPage.xaml", UriKind.Relative));
			LayoutRoot = (Grid)FindName("LayoutRoot");
			TitlePanel = (StackPanel)FindName("TitlePanel");
			PageTitle = (TextBlock)FindName("PageTitle");
			ContentPanel = (Grid)FindName("ContentPanel");
			sPanelEMail = (StackPanel)FindName("sPanelEMail");
			tBlockEmail = (TextBlock)FindName("tBlockEmail");
			tBoxContent = (TextBox)FindName("tBoxContent");
			btnSend = (Button)FindName("btnSend");
			tBlockPublier = (TextBlock)FindName("tBlockPublier");
		}
	}
}
