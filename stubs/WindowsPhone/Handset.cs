// Stand-in of the phone: starts the app, takes one gesture a line and prints the screen after each.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone
{
	/// <summary>
	/// Gestures: type TEXT, tap NAME, row N, row N NAME, menu N HEADER, bar TEXT, icon, back.
	/// </summary>
	public class Handset
	{
		readonly PhoneApplicationFrame frame;

		public Handset(PhoneApplicationFrame frame)
		{
			this.frame = frame;
		}

		PhoneApplicationPage Page => (PhoneApplicationPage)frame.Content;

		public void Run(TextReader input)
		{
			Start();
			string gesture;
			while ((gesture = input.ReadLine()) != null && Do(gesture))
			{
			}
			Close();
		}

		public void Start()
		{
			Xaml.Raise(PhoneApplicationService.Current, "Launching", new LaunchingEventArgs());
			frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
			Deployment.Current.Dispatcher.Run();
			Print();
		}

		/// <summary>
		/// Does one gesture and prints the screen; false for back on the first page.
		/// </summary>
		public bool Do(string gesture)
		{
			var verb = gesture.Split(' ')[0];
			var rest = gesture.Substring(Math.Min(verb.Length + 1, gesture.Length));
			var args = rest.Split(' ', 2);
			try
			{
				switch (verb)
				{
					case "type":
						// The whole text goes in with one assignment, so TextChanged fires once
						// per gesture, not once per key as with the phone keyboard.
						if (Control.Focused is TextBox box)
							box.Text += rest;
						break;
					case "tap":
						var element = Page.FindName(rest);
						// A TextBox only takes the focus. Anything else gets Click or Tap on
						// itself only, with no bubbling to its parents as the routed events do on
						// the phone.
						if (element is TextBox textBox)
							textBox.Focus();
						else
							Xaml.Raise(element, element is Button ? "Click" : "Tap", new GestureEventArgs());
						break;
					case "row":
						var list = Descendants(Page).OfType<ListBox>().First();
						var row = list.Rows[int.Parse(args[0])];
						if (args.Length > 1 && row.FindName(args[1]) is FrameworkElement touched && Shown(touched))
							Xaml.Raise(touched, "ManipulationCompleted", new ManipulationCompletedEventArgs());
						list.SelectedItem = row.DataContext;
						Xaml.Raise(list, "Tap", new GestureEventArgs());
						break;
					case "menu":
						var menu = Descendants(Page).OfType<ListBox>().First().Rows[int.Parse(args[0])].ContextMenu;
						Xaml.Raise(menu.Items.First(i => i.Header + "" == args[1]), "Click", new RoutedEventArgs());
						break;
					case "bar":
						Xaml.Raise(Page.ApplicationBar.Buttons.First(b => b.Text == rest), "Click", EventArgs.Empty);
						break;
					case "icon":
						if (Control.Focused is PhoneTextBox phoneTextBox && phoneTextBox.ActionIcon != null)
							Xaml.Raise(phoneTextBox, "ActionIconTapped", EventArgs.Empty);
						break;
					case "back":
						if (!frame.CanGoBack)
							return false;
						frame.GoBack();
						break;
					default:
						Console.WriteLine("unknown gesture: " + gesture);
						break;
				}
				Deployment.Current.Dispatcher.Run();
			}
			catch (Exception)
			{
				// The app is told, then it stops, as on a phone.
				Xaml.Raise(Application.Current, "UnhandledException", new ApplicationUnhandledExceptionEventArgs());
				// The app always stops here. On the phone, a handler can set Handled on
				// ApplicationUnhandledExceptionEventArgs to keep it running, but these arguments
				// have no Handled.
				throw;
			}
			Print();
			return true;
		}

		/// <summary>
		/// The app closes: Closing, then the settings are saved.
		/// </summary>
		public void Close()
		{
			Xaml.Raise(PhoneApplicationService.Current, "Closing", new ClosingEventArgs());
			IsolatedStorageSettings.Close();
		}

		void Print()
		{
			Console.WriteLine("== " + Page.GetType().Name);
			foreach (var text in Texts(Page))
				Console.WriteLine(text);
			if (Page.ApplicationBar != null)
				Console.WriteLine("bar: " + string.Join(" | ", Page.ApplicationBar.Buttons.Select(b => b.Text + " (" + Path.GetFileName(b.IconUri.OriginalString) + ")")));
		}

		/// <summary>
		/// The visible texts of the element and what it holds, in order; a list gives a line a row.
		/// </summary>
		static IEnumerable<string> Texts(DependencyObject element)
		{
			if (element is UIElement shown && shown.Visibility == Visibility.Collapsed)
				return Enumerable.Empty<string>();
			switch (element)
			{
				case TextBlock textBlock:
					return new[] { textBlock.Inlines.Count > 0 ? string.Concat(textBlock.Inlines.Select(r => r.Text)) : textBlock.Text };
				case TextBox box:
					var colours = box.Foreground == null ? "" : " " + box.Foreground + " on " + box.Background;
					var icon = (box as PhoneTextBox)?.ActionIcon;
					return new[] { "[" + box.Text + "]" + colours + (Control.Focused == box ? " focused" : "") + (icon == null ? "" : " " + Picture(icon)) };
				case Button button:
					return new[] { button.Content + "" };
				case Image image:
					return image.Source == null ? Enumerable.Empty<string>() : new[] { Picture(image.Source) };
				case ListBox list:
					return list.Rows.Select((row, i) => i + ": " + string.Join(" | ", Texts(row)));
				default:
					return element.Kids.SelectMany(Texts);
			}
		}

		static string Picture(ImageSource source) => source is BitmapImage bitmap && bitmap.UriSource != null ? Path.GetFileName(bitmap.UriSource.OriginalString) : "[picture]";

		static IEnumerable<DependencyObject> Descendants(DependencyObject element) => element.Kids.SelectMany(k => Descendants(k).Prepend(k));

		static bool Shown(FrameworkElement element) => element == null || element.Visibility == Visibility.Visible && Shown(element.Parent);
	}
}
