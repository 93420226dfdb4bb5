/*
 * Caches the phone contacts in a static list shared by all instances. LoadContacts starts the
 * asynchronous load only while the cache is null, and the callback fills the cache when the search
 * completes.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Microsoft.Phone.UserData;

namespace QuickDialer
{
	public class SharedData
	{

		public SharedData()
		{
		}
		public static List<Contact> myContacts;

		public void LoadContacts()
		{
			if (null == myContacts)
			{
				var myContactData = new ContactData(new GetContactsEventHandler(MyGetContactsEventHandler));
				myContactData.LoadCurrentContacts();
			}
		}
		void MyGetContactsEventHandler(List<Contact> allContact)
		{
			myContacts = allContact;
		}



	}
}
