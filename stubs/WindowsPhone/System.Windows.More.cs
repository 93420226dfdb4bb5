// Stand-in of the phone SDK (Silverlight for Windows Phone): the smaller System.Windows namespaces that the app uses.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows.Documents
{
	public class Run : DependencyObject
	{
		public string Text { get; set; }
	}
}

namespace System.Windows.Data
{
	public interface IValueConverter
	{
		object Convert(object value, Type targetType, object parameter, CultureInfo culture);
		object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
	}
}

namespace System.Windows.Input
{
	public class GestureEventArgs : RoutedEventArgs
	{
	}

	public class ManipulationCompletedEventArgs : RoutedEventArgs
	{
	}
}

namespace System.Windows.Media
{
	public struct Color
	{
		readonly uint argb;

		internal Color(uint argb)
		{
			this.argb = argb;
		}

		public override string ToString() => "#" + argb.ToString("X8");
	}

	public static class Colors
	{
		public static Color Black => new Color(0xFF000000);
		public static Color White => new Color(0xFFFFFFFF);
	}

	public class Brush : DependencyObject
	{
	}

	public class SolidColorBrush : Brush
	{
		readonly Color color;

		public SolidColorBrush(Color color)
		{
			this.color = color;
		}

		public override string ToString() => color.ToString();
	}

	public class ImageSource : DependencyObject
	{
	}

	/// <summary>
	/// The children here are only a control's content, a panel's children or a list's rows, not the
	/// template parts that Silverlight's visual tree also holds.
	/// </summary>
	public static class VisualTreeHelper
	{
		public static int GetChildrenCount(DependencyObject reference) => reference.Kids.Count();
		public static DependencyObject GetChild(DependencyObject reference, int childIndex) => reference.Kids.ElementAt(childIndex);
	}
}

namespace System.Windows.Media.Imaging
{
	public class BitmapImage : ImageSource
	{
		public BitmapImage()
		{
		}

		public BitmapImage(Uri uriSource)
		{
			UriSource = uriSource;
		}

		/// <summary>
		/// This is internal and read-only here, while Silverlight's BitmapImage has a public
		/// settable UriSource.
		/// </summary>
		internal Uri UriSource { get; }

		/// <summary>
		/// Reads the picture from the stream, which stays open as on the phone; nothing here draws it.
		/// </summary>
		public void SetSource(Stream streamSource)
		{
			streamSource.CopyTo(Stream.Null);
		}
	}
}

namespace System.Windows.Navigation
{
	public class NavigationEventArgs : EventArgs
	{
	}

	public class NavigationFailedEventArgs : EventArgs
	{
	}

	public class NavigationService
	{
		readonly PhoneApplicationFrame frame;

		internal NavigationService(PhoneApplicationFrame frame)
		{
			this.frame = frame;
		}

		public bool Navigate(Uri source) => frame.Navigate(source);
	}
}

namespace System.Windows.Threading
{
	/// <summary>
	/// Queues work from any thread; the phone runs the queue on its own thread after each gesture.
	/// </summary>
	public class Dispatcher
	{
		readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

		/// <summary>
		/// This returns nothing, while Silverlight's BeginInvoke returns a DispatcherOperation.
		/// </summary>
		public void BeginInvoke(Action a)
		{
			queue.Enqueue(a);
		}

		internal void Run()
		{
			while (queue.TryDequeue(out var a))
				a();
		}
	}
}

namespace System.Windows.Ink
{
	internal class Stroke
	{
	}
}

namespace System.Windows.Media.Animation
{
	internal class Storyboard
	{
	}
}

namespace System.Windows.Resources
{
	internal class StreamResourceInfo
	{
	}
}
