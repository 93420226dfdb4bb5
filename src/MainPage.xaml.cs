/*
 * Dialer page. Each change to the number box searches the cached contacts for numbers that contain
 * the typed text and lists one row per matching contact. Tapping a row calls or texts it, and each
 * call stores the contact as the last one, which the constructor shows again on the next start.
 * Contacts are loaded on a background thread at navigation, and Search does nothing until that
 * load has filled SharedData.myContacts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using System.IO.IsolatedStorage;
using Microsoft.Phone.UserData;
using System.Windows.Threading;
using Microsoft.Phone.Shell;
using System.Windows.Resources;
namespace QuickDialer
{
	public partial class MainPage : PhoneApplicationPage
	{
		 

		/// <summary>
		/// The SMS panel sets this to ButtonPress; it is reset to NormalPress after every row tap.
		/// </summary>
		PressType pressType = PressType.NormalPress;

		/// <summary>
		/// Shown as the text box's action icon while the box holds non-blank text; the constructor
		/// picks it by theme.
		/// </summary>
		private BitmapImage ActionIconBitmapImage;


		// Constructor
		public MainPage()
		{
			InitializeComponent();
			ApplicationTitle.Text = Actions.AppTitle;

			// Must run before LoadExtendedContact below, which reads Actions.mySettings.
			Actions.mySettings = IsolatedStorageSettings.ApplicationSettings;

			Uri ActionCallIconUri = new Uri("/Icons/call_light.png", UriKind.Relative);
			Uri ActionSaveIconUri = new Uri("/Icons/appbar.dark.save.rest.png", UriKind.Relative);
			Uri ActionAboutIconUri = new Uri("/Icons/MB_info3.png", UriKind.Relative);
			ActionIconBitmapImage = new BitmapImage(new Uri("/Icons/Cancel.png", UriKind.Relative));
			// Outside the dark theme, all four images are replaced by other files.
			if (!AppHelper.IsDarkTheme)
			{
				ActionCallIconUri = new Uri("/Icons/call_dark.png", UriKind.Relative);
				ActionSaveIconUri = new Uri("/Icons/appbar.save.rest.png", UriKind.Relative);
				ActionAboutIconUri = new Uri("/Icons/MB_0011_info3.png", UriKind.Relative);
				ActionIconBitmapImage = new BitmapImage(new Uri("/Icons/appbar.cancel.rest.png", UriKind.Relative));
			}
			imageOK.Source = new BitmapImage(ActionCallIconUri);
			// Buttons are taken by position, so indexes 0, 1 and 2 must stay the call, save and
			// about buttons of this page's application bar.
			this.AppBarIconButtonCall = ApplicationBar.Buttons[0] as ApplicationBarIconButton;
			this.AppBarIconButtonCall.IconUri = ActionCallIconUri;
			this.AppBarIconButtonSave = ApplicationBar.Buttons[1] as ApplicationBarIconButton;
			this.AppBarIconButtonSave.IconUri = ActionSaveIconUri;
			this.AppBarIconButtonAbout = ApplicationBar.Buttons[2] as ApplicationBarIconButton;
			this.AppBarIconButtonAbout.IconUri = ActionAboutIconUri;

			SetUIStyle();

			// A stored last contact fills the list as its only row; without one, the list stays
			// empty until the first search.
			ExtendedContact myExtendedContact = App.myActions.LoadExtendedContact();
			if (myExtendedContact != null)
			{
				listBoxContactResults.ItemsSource = new List<ExtendedContact> { myExtendedContact };
			}
		}

		protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
		{
			SharedData myShareData = new SharedData();
			// Every navigation here starts a new thread, but LoadContacts searches only while no
			// contacts are cached.
			System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(myShareData.LoadContacts));
			t.Start();
			base.OnNavigatedTo(e);
		}

		private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
		{
			pTextBoxPhoneNumber.Focus();
		}


		private void SetUIStyle()
		{
			if (AppHelper.IsDarkTheme)
			{
				this.pTextBoxPhoneNumber.BorderBrush = new SolidColorBrush(Colors.White);
				this.pTextBoxPhoneNumber.Background = new SolidColorBrush(Colors.Black);
				this.pTextBoxPhoneNumber.Foreground = new SolidColorBrush(Colors.White);
			}
			else
			{
				this.pTextBoxPhoneNumber.BorderBrush = new SolidColorBrush(Colors.Black);
				this.pTextBoxPhoneNumber.Background = new SolidColorBrush(Colors.White);
				this.pTextBoxPhoneNumber.Foreground = new SolidColorBrush(Colors.Black);
			}
		}

		private void listBoxContactResults_Tap(object sender, System.Windows.Input.GestureEventArgs e)
		{
			var listBox = sender as ListBox;
			// The selection is cleared at the end so the same row can be tapped again. A row with
			// an empty number only gets that reset.
			if (listBox.SelectedItem != null)
			{
				var extendedContact = listBox.SelectedValue as ExtendedContact;
				if (!String.IsNullOrEmpty(extendedContact.PhoneNumber))
				{
					// ButtonPress opens an SMS with an empty body. NormalPress and any other value
					// call the number and store the contact as the last one.
					switch (pressType)
					{
						case PressType.ButtonPress:
							AppTask.SendSMS(extendedContact.PhoneNumber, String.Empty);
							break;
						case PressType.NormalPress:
						default:
							AppTask.MakePhoneCall(extendedContact.DisplayName, extendedContact.PhoneNumber);
							App.myActions.SaveExtendedContact(extendedContact);
							break;
					}
					
				}
				listBox.SelectedItem = null;
			}
			pressType = PressType.NormalPress;
		}

		private void imageOK_Tap(object sender, System.Windows.Input.GestureEventArgs e)
		{
			// Writing the trimmed text back raises TextChanged, and so a new search, whenever
			// trimming changed it.
			pTextBoxPhoneNumber.Text = pTextBoxPhoneNumber.Text.Trim();
			// Numbers shorter than 3 characters are ignored here, as in MakePhoneCall.
			if (pTextBoxPhoneNumber.Text.Length < 3)
				return;
			AppTask.MakePhoneCall(string.Empty, pTextBoxPhoneNumber.Text);
			// A typed number is stored with the number as its name and without a MiddleNumber.
			ExtendedContact myExtendedContact = new ExtendedContact();
			myExtendedContact.DisplayName = pTextBoxPhoneNumber.Text;
			myExtendedContact.PhoneNumber = pTextBoxPhoneNumber.Text;
			// The kind is guessed from length: an 11-character number becomes Mobile and so allows
			// SMS, while a 7-character one becomes Work.
			myExtendedContact.NumberKind = pTextBoxPhoneNumber.Text.Length >= 11 ? PhoneNumberKind.Mobile : PhoneNumberKind.Work;
			App.myActions.SaveExtendedContact(myExtendedContact);
			
		}
		private void pTextBoxPhoneNumber_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			// Both the clearing action icon and the call image appear only while the trimmed text
			// is non-blank.
			pTextBoxPhoneNumber.ActionIcon = !string.IsNullOrEmpty((sender as PhoneTextBox).Text.Trim()) ? ActionIconBitmapImage : null;
			imageOK.Visibility = !string.IsNullOrEmpty((sender as PhoneTextBox).Text.Trim()) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

			// The search is queued on the dispatcher and reads the box's text when it runs, not
			// when this event fired.
			Deployment.Current.Dispatcher.BeginInvoke(delegate() {
				Search(pTextBoxPhoneNumber.Text.Trim());
			});
		}
		private void pTextBoxPhoneNumber_GotFocus(object sender, RoutedEventArgs e)
		{
			SetUIStyle();
		}
		private void pTextBoxPhoneNumber_ActionIconTapped(object sender, EventArgs e)
		{
			this.pTextBoxPhoneNumber.Text = string.Empty;
			pTextBoxPhoneNumber.Focus();
		}


		public void Search(string text)
		{
			// Until the background load finishes, the search is skipped and the current list and
			// count stay as they are.
			if (null == SharedData.myContacts)
				return;
			List<ExtendedContact> extendedContactList = new List<ExtendedContact>();
			foreach (Contact contact in SharedData.myContacts)
			{
				// Only each contact's first number containing the text is used, so one contact
				// gives at most one row. Empty text matches every number, so every contact with a
				// number is listed.
				var contactPhoneNumber = contact.PhoneNumbers.FirstOrDefault(n => n.PhoneNumber.Contains(text));
				if (null != contactPhoneNumber)
				{
					var extendContact = new ExtendedContact(contact, contactPhoneNumber, text);
					extendedContactList.Add(extendContact);
				}
			}
			// The rows being replaced close their pictures.
			var oldContactList = this.listBoxContactResults.ItemsSource as List<ExtendedContact>;
			if (null != oldContactList)
				oldContactList.ForEach(c => { if (null != c.Picture) c.Picture.Dispose(); });
			this.listBoxContactResults.ItemsSource = extendedContactList;
			run1.Text = extendedContactList.Count.ToString();
			
		}

		private void AppBarIconButtonCall_Click(object sender, EventArgs e)
		{
			// Reuses the call image's handler, which ignores its arguments, so null is passed for
			// both.
			imageOK_Tap(null, null);
		}

		private void AppBarIconButtonSave_Click(object sender, EventArgs e)
		{
			if (pTextBoxPhoneNumber.Text.Trim().Length <= 0)
				return;
			// The save task receives the trimmed text and is opened through the dispatcher.
			this.Dispatcher.BeginInvoke(() => AppTask.SavePhoneNumber(pTextBoxPhoneNumber.Text.Trim()));
			
		}

		private void MenuItemTelephone_Click(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as Microsoft.Phone.Controls.MenuItem;
			// The menu item's DataContext is the ExtendedContact bound to the row the menu was
			// opened on.
			var extendedContact = menuItem.DataContext as ExtendedContact;
			if (!string.IsNullOrEmpty(extendedContact.PhoneNumber))
			{
				AppTask.MakePhoneCall(extendedContact.DisplayName, extendedContact.PhoneNumber);
				// As with a normal row tap, calling stores this contact to be shown on the next
				// start.
				App.myActions.SaveExtendedContact(extendedContact);
			}
		}
		private void MenuItemSMS_Click(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as Microsoft.Phone.Controls.MenuItem;
			var extendedContact = menuItem.DataContext as ExtendedContact;
			if (!string.IsNullOrEmpty(extendedContact.PhoneNumber))
			{
				AppTask.SendSMS(extendedContact.PhoneNumber, String.Empty);
				
			}
		}
		private void MenuItemCopy_Click(object sender, RoutedEventArgs e)
		{
			var menuItem = sender as Microsoft.Phone.Controls.MenuItem;
			var extendedContact = menuItem.DataContext as ExtendedContact;
			if (!string.IsNullOrEmpty(extendedContact.PhoneNumber))
			{
				Clipboard.SetText(extendedContact.PhoneNumber);
			}
		}



		/// <summary>
		/// Breadth-first search below root that visits each node's children from last to first. It
		/// returns the first descendant of type T, or null if there is none; root itself is never
		/// tested.
		/// </summary>
		private static T FindChildOfType<T>(DependencyObject root) where T : class
		{
			Queue<DependencyObject> queue = new Queue<DependencyObject>();
			queue.Enqueue(root);
			while (queue.Count > 0)
			{
				DependencyObject current = queue.Dequeue();
				for (int i = VisualTreeHelper.GetChildrenCount(current) - 1; 0 <= i; --i)
				{
					var child = VisualTreeHelper.GetChild(current, i);
					var typedChild = child as T;
					if (typedChild != null)
					{
						return typedChild;
					}
					queue.Enqueue(child);
				}
			}
			return null;
		}

		private void AppBarIconButtonAbout_Click(object sender, EventArgs e)
		{
			this.NavigationService.Navigate(new Uri("/AboutPage.xaml", UriKind.RelativeOrAbsolute));
		}

		private void sPanelSMS_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
		{
			// The next listBoxContactResults_Tap reads this, sends an SMS instead of calling, and
			// resets it.
			pressType = PressType.ButtonPress;
		}


	}
}
