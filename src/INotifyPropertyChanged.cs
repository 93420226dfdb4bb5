/*
 * Declares this namespace's own internal interface with a PropertyChanged event.
 */
namespace QuickDialer
{
	internal interface INotifyPropertyChanged
	{
		event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
	}
}
