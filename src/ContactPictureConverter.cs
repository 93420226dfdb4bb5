using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;

namespace QuickDialer
{
	public class ContactPictureConverter : IValueConverter
	{

		#region IValueConverter 成员

		/// <summary>
		/// Binds to the whole ExtendedContact. Returns null when there is no contact or no picture,
		/// so the Image stays empty.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var extendedContact = value as ExtendedContact;
			if (null == extendedContact)
				return null;
			var tempPicutre = extendedContact.Picture;
			if (null != tempPicutre)
			{
				BitmapImage bitmapImage = new BitmapImage();
				// Reads the contact picture stream from its start each time the row is built.
				if (tempPicutre.CanSeek)
					tempPicutre.Position = 0;
				bitmapImage.SetSource(tempPicutre);
				return bitmapImage;
			}
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
