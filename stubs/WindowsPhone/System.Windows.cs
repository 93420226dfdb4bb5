// Stand-in of the phone SDK (Silverlight for Windows Phone): the System.Windows types that the app uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
	public class Application
	{
		public Application()
		{
			Current = this;
			Resources["PhoneBackgroundColor"] = Environment.GetEnvironmentVariable("PHONE_THEME") == "light" ? Colors.White : Colors.Black;
		}

		public static Application Current { get; private set; }
		public ResourceDictionary Resources { get; } = new ResourceDictionary();
		public List<object> ApplicationLifetimeObjects { get; } = new List<object>();
		public UIElement RootVisual { get; set; }
		public SilverlightHost Host { get; } = new SilverlightHost();
		public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

		public static void LoadComponent(object component, Uri resourceLocator)
		{
			Xaml.LoadComponent(component, resourceLocator);
		}
	}

	public class ApplicationUnhandledExceptionEventArgs : EventArgs
	{
	}

	public class SilverlightHost
	{
		public HostSettings Settings { get; } = new HostSettings();
	}

	public class HostSettings
	{
		public bool EnableFrameRateCounter { get; set; }
	}

	/// <summary>
	/// Holds the one UI dispatcher.
	/// </summary>
	public class Deployment
	{
		public static Deployment Current { get; } = new Deployment();
		public Dispatcher Dispatcher { get; } = new Dispatcher();
	}

	public class ResourceDictionary : Dictionary<object, object>
	{
	}

	/// <summary>
	/// Keeps the template's XAML and the page it belongs to; each row is built from it.
	/// </summary>
	public class DataTemplate
	{
		internal System.Xml.Linq.XElement Content;
		internal object Component;

		internal FrameworkElement Build(object item)
		{
			var names = new Dictionary<string, object>();
			var row = (FrameworkElement)Xaml.Build(Content, null, Component, names, item);
			row.Names = names;
			row.DataContext = item;
			return row;
		}
	}

	public enum Visibility
	{
		Visible,
		Collapsed,
	}

	public class RoutedEventArgs : EventArgs
	{
	}

	public class DependencyObject
	{
		public Dispatcher Dispatcher => Deployment.Current.Dispatcher;
		internal virtual IEnumerable<DependencyObject> Kids => Enumerable.Empty<DependencyObject>();
	}

	public class UIElement : DependencyObject
	{
		public Visibility Visibility { get; set; }
		public event EventHandler<Input.GestureEventArgs> Tap;
		public event EventHandler<Input.ManipulationCompletedEventArgs> ManipulationCompleted;
	}

	public class FrameworkElement : UIElement
	{
		object dataContext;
		internal Dictionary<string, object> Names;
		internal Microsoft.Phone.Controls.ContextMenu ContextMenu;

		internal FrameworkElement Parent { get; set; }
		public ResourceDictionary Resources { get; } = new ResourceDictionary();
		public event EventHandler<RoutedEventArgs> Loaded;

		/// <summary>
		/// Inherited from the parent where the element has none of its own.
		/// </summary>
		public object DataContext
		{
			get { return dataContext ?? Parent?.DataContext; }
			set { dataContext = value; }
		}

		/// <summary>
		/// Looks in the nearest name scope: the page, or the list row the element stands in.
		/// </summary>
		public object FindName(string name)
		{
			for (var element = this; element != null; element = element.Parent)
			{
				if (element.Names != null)
					return element.Names.GetValueOrDefault(name);
			}
			return null;
		}
	}

	public enum MessageBoxButton
	{
		OK,
	}

	public static class MessageBox
	{
		public static void Show(string messageBoxText)
		{
			Console.WriteLine("MessageBox: " + messageBoxText);
		}

		public static void Show(string messageBoxText, string caption, MessageBoxButton button)
		{
			Console.WriteLine("MessageBox: " + caption + " " + messageBoxText);
		}
	}

	public static class Clipboard
	{
		public static void SetText(string text)
		{
			Console.WriteLine("Clipboard: " + text);
		}
	}
}
