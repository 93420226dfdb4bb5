/*
 * Loads every phone contact asynchronously, copies the results into a List and passes that list to
 * a callback supplied at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.UserData;

namespace QuickDialer
{
	/// <summary>
	/// Receives the full contact list once the search completes.
	/// </summary>
	public delegate void GetContactsEventHandler(List<Contact> allContact);


	public class ContactData
	{
		GetContactsEventHandler myContactsEventHandler;
		public ContactData(GetContactsEventHandler getContactsEventHandler)
		{
			myContactsEventHandler += getContactsEventHandler;
		}


		public void LoadCurrentContacts()
		{
			Contacts cons = new Contacts();
			cons.SearchCompleted += new EventHandler<ContactsSearchEventArgs>(Contacts_SearchCompleted);
			// An empty filter with FilterKind.None asks for all contacts. Results arrive later in
			// Contacts_SearchCompleted, and each call creates its own Contacts object.
			cons.SearchAsync(String.Empty, FilterKind.None, null);
		}

		void Contacts_SearchCompleted(object sender, ContactsSearchEventArgs e)
		{
			List<Contact> allContact = new List<Contact>();

			foreach (Contact con in e.Results)
			{
				allContact.Add(con);
			}

			// If the constructor was given null, the results are dropped here.
			if (myContactsEventHandler != null)
			{
				myContactsEventHandler(allContact);
			}
		}
	}
}
