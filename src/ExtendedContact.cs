/*
 * One search-result row: a contact's name, a single phone number split around the searched text,
 * the number's kind and a picture stream. Setting NumberKind derives SMSVisibility, and setting
 * MiddleNumber derives BeginNumber and EndNumber.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.UserData;
using System.IO.IsolatedStorage;
using System.IO;

namespace QuickDialer
{
	public class ExtendedContact
	{


		public string DisplayName
		{
			get;
			internal set;
		}

		private Stream _picture;
		// Left out when the settings save the last contact: a stream can't be serialized.
		[System.Runtime.Serialization.IgnoreDataMember]
		public Stream Picture
		{
			get { return _picture; }
			set
			{
				_picture = value;
			}
		}

		public string PhoneNumber { get; set; }
		private PhoneNumberKind _phoneNumberKind;
		/// <summary>
		/// SMSVisibility becomes Visible only for a Mobile number; every other kind collapses it.
		/// </summary>
		public PhoneNumberKind NumberKind
		{
			get { return _phoneNumberKind; }

			set
			{
				_phoneNumberKind = value;
				this.SMSVisibility = _phoneNumberKind == PhoneNumberKind.Mobile ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			}
		}
		public string BeginNumber { get; private set; }


		private string _middleNumber;
		/// <summary>
		/// PhoneNumber must be set first. The split is around the first occurrence: "5551234" with
		/// "12" gives index 3, BeginNumber "555" and EndNumber "34". An empty value gives index 0
		/// and the whole number as EndNumber. A value not found gives -1, and Substring then
		/// throws.
		/// </summary>
		public string MiddleNumber
		{
			get { return _middleNumber; }
			set
			{
				this._middleNumber = value;
				int intIndex = PhoneNumber.IndexOf(_middleNumber);
				BeginNumber = PhoneNumber.Substring(0, intIndex);
				EndNumber = PhoneNumber.Substring(intIndex + _middleNumber.Length);
			}
		}
		public string EndNumber { get; private set; }

		public Visibility SMSVisibility { get; private set; }

		/// <summary>
		/// imageOK_Tap uses this constructor and never sets MiddleNumber, so BeginNumber and
		/// EndNumber stay null there.
		/// </summary>
		public ExtendedContact()
		{ }

		public ExtendedContact(Contact contact, ContactPhoneNumber contactPhoneNumber, string middleNumber)
		{
			this.DisplayName = contact.DisplayName;
			this.PhoneNumber = contactPhoneNumber.PhoneNumber;
			this.NumberKind = contactPhoneNumber.Kind;

			this.MiddleNumber = middleNumber;
			this.Picture = contact.GetPicture();
		}


	}
}
