/*
 * Static helpers: a theme check based on the background colour resource, and whole-file text write
 * and read in the application's isolated storage.
 */
using System;
using System.Windows;
using System.IO.IsolatedStorage;
using System.IO;
namespace QuickDialer
{
	public class AppHelper
	{
		/// <summary>
		/// The resource's string form is its ARGB hex text, so an opaque black background counts as
		/// the dark theme and any other colour counts as light.
		/// </summary>
		public static bool IsDarkTheme { get { return Application.Current.Resources["PhoneBackgroundColor"].ToString().Equals("#FF000000"); } }

		public static void WriteToFile(string filePath, string content)
		{
			using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
			{
				// FileMode.Create replaces any existing file. WriteLine adds a line terminator, so
				// ReadFile returns the content followed by a newline.
				using (IsolatedStorageFileStream isolatedStorageFileStream = new IsolatedStorageFileStream(filePath, FileMode.Create, isolatedStorageFile))
				{
					using (StreamWriter streamWriter = new StreamWriter(isolatedStorageFileStream))
					{
						streamWriter.WriteLine(content);
					}
				}
			}
		}

		public static string ReadFile(string filePath)
		{
			string strContent;
			using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
			{
				// OpenOrCreate creates an empty file when the path is missing, so reading an
				// absent path returns an empty string.
				using (IsolatedStorageFileStream isolatedStorageFileStream = new IsolatedStorageFileStream(filePath, FileMode.OpenOrCreate, isolatedStorageFile))
				{
					using (StreamReader streamReader = new StreamReader(isolatedStorageFileStream))
					{
						strContent = streamReader.ReadToEnd();
					}
				}
			}
			return strContent;
		}
	}
}
