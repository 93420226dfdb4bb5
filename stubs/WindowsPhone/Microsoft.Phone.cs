// Stand-in of the phone SDK (Windows Phone and its toolkit): pages, frame, app bar, tasks and contacts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
	public class PhoneApplicationPage : ContentControl
	{
		public NavigationService NavigationService { get; internal set; }
		public ApplicationBar ApplicationBar { get; set; }

		protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
		{
		}
	}

	/// <summary>
	/// Creates the page whose XAML is named, and keeps the pages before it for the back key.
	/// </summary>
	public class PhoneApplicationFrame : ContentControl
	{
		readonly Stack<PhoneApplicationPage> pages = new Stack<PhoneApplicationPage>();
		public event EventHandler<NavigationEventArgs> Navigated;
		public event EventHandler<NavigationFailedEventArgs> NavigationFailed;
		internal bool CanGoBack => pages.Count > 1;

		/// <summary>
		/// The page is built and OnNavigatedTo, Navigated and Loaded all run before this returns.
		/// On the phone, navigation finishes after Navigate has returned.
		/// </summary>
		public bool Navigate(Uri source)
		{
			var assembly = Application.Current.GetType().Assembly;
			using (var xaml = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/')))
			{
				if (xaml == null)
				{
					NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
					return false;
				}
				var pageClass = XElement.Load(xaml).Attribute(Xaml.X + "Class").Value;
				var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(pageClass));
				page.NavigationService = new NavigationService(this);
				pages.Push(page);
				Show(page);
			}
			return true;
		}

		public void GoBack()
		{
			pages.Pop();
			Show(pages.Peek());
		}

		void Show(PhoneApplicationPage page)
		{
			Content = page;
			Focused = null;
			page.OnNavigatedTo(new NavigationEventArgs());
			Navigated?.Invoke(this, new NavigationEventArgs());
			Xaml.Raise(page, "Loaded", new RoutedEventArgs());
		}
	}

	public class PhoneTextBox : TextBox
	{
		public ImageSource ActionIcon { get; set; }
		public event EventHandler ActionIconTapped;
	}

	public class ContextMenu : FrameworkElement
	{
		public List<MenuItem> Items { get; } = new List<MenuItem>();
	}

	public class MenuItem : FrameworkElement
	{
		public object Header { get; set; }
		public event EventHandler<RoutedEventArgs> Click;
	}

	public static class ContextMenuService
	{
		/// <summary>
		/// The menu's items take their DataContext from the element it is set on.
		/// </summary>
		public static void SetContextMenu(FrameworkElement element, ContextMenu value)
		{
			element.ContextMenu = value;
			value.Parent = element;
		}
	}
}

namespace Microsoft.Phone.Shell
{
	public class ApplicationBar
	{
		public List<ApplicationBarIconButton> Buttons { get; } = new List<ApplicationBarIconButton>();
	}

	public class ApplicationBarIconButton
	{
		public Uri IconUri { get; set; }
		public string Text { get; set; }
		public event EventHandler Click;
	}

	public enum IdleDetectionMode
	{
		Enabled,
		Disabled,
	}

	public class PhoneApplicationService
	{
		public PhoneApplicationService()
		{
			Current = this;
		}

		public static PhoneApplicationService Current { get; private set; }
		public IdleDetectionMode UserIdleDetectionMode { get; set; }
		public event EventHandler<LaunchingEventArgs> Launching;
		public event EventHandler<ClosingEventArgs> Closing;
		/// <summary>
		/// Handset never raises Activated or Deactivated, so here the app is never deactivated or
		/// tombstoned.
		/// </summary>
		public event EventHandler<ActivatedEventArgs> Activated;
		public event EventHandler<DeactivatedEventArgs> Deactivated;
	}

	public class LaunchingEventArgs : EventArgs
	{
	}

	public class ClosingEventArgs : EventArgs
	{
	}

	public class ActivatedEventArgs : EventArgs
	{
	}

	public class DeactivatedEventArgs : EventArgs
	{
	}
}

namespace Microsoft.Phone.Tasks
{
	public class PhoneCallTask
	{
		public string DisplayName { get; set; }
		public string PhoneNumber { get; set; }

		/// <summary>
		/// This only prints the request, where the phone would ask the user to confirm and then
		/// dial.
		/// </summary>
		public void Show()
		{
			Console.WriteLine("PhoneCallTask: " + DisplayName + " " + PhoneNumber);
		}
	}

	public class SmsComposeTask
	{
		public string To { get; set; }
		public string Body { get; set; }

		public void Show()
		{
			Console.WriteLine("SmsComposeTask: " + To + " " + Body);
		}
	}

	public class EmailComposeTask
	{
		public string To { get; set; }
		public string Subject { get; set; }
		public string Body { get; set; }

		public void Show()
		{
			Console.WriteLine("EmailComposeTask: " + To + " " + Subject + " " + Body);
		}
	}

	/// <summary>
	/// There is no Cancel here, though the platform's enum has one. SavePhoneNumberTask.Show always
	/// reports OK, so a user backing out of a task never happens in this stub.
	/// </summary>
	public enum TaskResult
	{
		None,
		OK,
	}

	public class TaskEventArgs : EventArgs
	{
		public TaskResult TaskResult { get; internal set; }
		public Exception Error { get; internal set; }
	}

	/// <summary>
	/// The user saves the number: Completed follows with TaskResult.OK once the app runs again.
	/// </summary>
	public class SavePhoneNumberTask
	{
		public string PhoneNumber { get; set; }
		public event EventHandler<TaskEventArgs> Completed;

		public void Show()
		{
			Console.WriteLine("SavePhoneNumberTask: " + PhoneNumber);
			Deployment.Current.Dispatcher.BeginInvoke(() => Completed?.Invoke(this, new TaskEventArgs { TaskResult = TaskResult.OK }));
		}
	}
}

namespace Microsoft.Phone.UserData
{
	public enum FilterKind
	{
		None,
	}

	public enum PhoneNumberKind
	{
		Mobile,
		Home,
		Work,
		Company,
		Pager,
		HomeFax,
		WorkFax,
	}

	public class ContactPhoneNumber
	{
		public string PhoneNumber { get; internal set; }
		public PhoneNumberKind Kind { get; internal set; }
	}

	public class Contact
	{
		internal string PicturePath;
		public string DisplayName { get; internal set; }
		public List<ContactPhoneNumber> PhoneNumbers { get; } = new List<ContactPhoneNumber>();

		public Stream GetPicture() => PicturePath == null ? null : File.OpenRead(PicturePath);
	}

	public class ContactsSearchEventArgs : EventArgs
	{
		public IEnumerable<Contact> Results { get; internal set; }
	}

	/// <summary>
	/// Reads the phone's contacts from the file that PHONE_CONTACTS names, one a line, tab-separated:
	/// the name, then Kind:number for each number, then optionally a picture file beside the list.
	/// </summary>
	public class Contacts
	{
		public event EventHandler<ContactsSearchEventArgs> SearchCompleted;

		/// <summary>
		/// filter, filterKind and state are ignored, and SearchCompleted is raised before this
		/// returns. The platform searches asynchronously and hands the filter and state back in its
		/// event arguments.
		/// </summary>
		public void SearchAsync(string filter, FilterKind filterKind, object state)
		{
			var file = Path.GetFullPath(Environment.GetEnvironmentVariable("PHONE_CONTACTS") ?? Path.Combine(AppContext.BaseDirectory, "contacts.txt"));
			var results = new List<Contact>();
			foreach (var line in File.ReadLines(file).Where(l => l.Trim().Length > 0))
			{
				var fields = line.Split('\t');
				var contact = new Contact { DisplayName = fields[0] };
				foreach (var field in fields.Skip(1))
				{
					var colon = field.IndexOf(':');
					if (colon > 0 && Enum.TryParse(field.Substring(0, colon), out PhoneNumberKind kind))
						contact.PhoneNumbers.Add(new ContactPhoneNumber { Kind = kind, PhoneNumber = field.Substring(colon + 1) });
					else
						contact.PicturePath = Path.Combine(Path.GetDirectoryName(file), field);
				}
				results.Add(contact);
			}
			SearchCompleted?.Invoke(this, new ContactsSearchEventArgs { Results = results });
		}
	}
}
