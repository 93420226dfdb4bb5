// What the XAML build step writes for App.xaml: InitializeComponent.
using System;
using System.Windows;

namespace QuickDialer
{
	public partial class App
	{
		public void InitializeComponent()
		{
			Application.LoadComponent(this, new Uri("/QuickDialer;component/App.xaml", UriKind.Relative));
		}
	}
}
