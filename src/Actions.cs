/*
 * Keeps the last called contact in the application settings under one fixed key, so that MainPage
 * can show it again on the next start.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;
namespace QuickDialer
{
	public class Actions
	{
		/// <summary>
		/// Null until MainPage's constructor assigns the application settings; calling either
		/// method before that throws.
		/// </summary>
		public static IsolatedStorageSettings mySettings;
		public static string AppTitle = "快速拨号";
		static string myExtendedContactKey = "myExtendedContact";

		public ExtendedContact LoadExtendedContact()
		{
			ExtendedContact myExtendedContact = null;
			if (mySettings.Contains(myExtendedContactKey))
			{
				myExtendedContact = mySettings[myExtendedContactKey] as ExtendedContact;
			}
			return myExtendedContact;
		}

		

		public void SaveExtendedContact(ExtendedContact myExtendedContact)
		{
			if (mySettings.Contains(myExtendedContactKey))
			{
				mySettings[myExtendedContactKey] = myExtendedContact;
			}
			else
			{
				mySettings.Add(myExtendedContactKey, myExtendedContact);
			}
		}
	}
}
