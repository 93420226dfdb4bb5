/*
 * Binding converter that turns an ExtendedContact into an image of its picture stream. It returns
 * null when the value isn't an ExtendedContact or has no picture, and converting back throws
 * NotSupportedException.
 */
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

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var extendedContact = value as ExtendedContact;
			if (null == extendedContact)
				return null;
			var picture = extendedContact.Picture;
			if (null != picture)
			{
				// A fresh BitmapImage is decoded on every call.
				BitmapImage bitmapImage = new BitmapImage();
				// Reads the contact picture stream from its start each time the row is built.
				if (picture.CanSeek)
					picture.Position = 0;
				bitmapImage.SetSource(picture);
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
