// Stand-in of the phone SDK (Silverlight for Windows Phone): the controls that the app's pages use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Media;

namespace System.Windows.Controls
{
	public class Control : FrameworkElement
	{
		/// <summary>
		/// The one control that has the focus.
		/// </summary>
		internal static Control Focused;

		public Brush Foreground { get; set; }
		public Brush Background { get; set; }
		public Brush BorderBrush { get; set; }
		public event EventHandler<RoutedEventArgs> GotFocus;

		/// <summary>
		/// This always returns true and raises no LostFocus. In Silverlight, Focus returns false
		/// for a control that cannot take the focus.
		/// </summary>
		public bool Focus()
		{
			if (Focused != this)
			{
				Focused = this;
				GotFocus?.Invoke(this, new RoutedEventArgs());
			}
			return true;
		}
	}

	public class ContentControl : Control
	{
		public object Content { get; set; }
		internal override IEnumerable<DependencyObject> Kids => Content is DependencyObject content ? new[] { content } : base.Kids;
	}

	public class Button : ContentControl
	{
		public event EventHandler<RoutedEventArgs> Click;
	}

	public class TextChangedEventArgs : RoutedEventArgs
	{
	}

	public class TextBox : Control
	{
		string text = string.Empty;
		public event EventHandler<TextChangedEventArgs> TextChanged;

		public string Text
		{
			get { return text; }
			set
			{
				if (text == value)
					return;
				text = value;
				TextChanged?.Invoke(this, new TextChangedEventArgs());
			}
		}
	}

	public class TextBlock : FrameworkElement
	{
		public string Text { get; set; }
		public List<Run> Inlines { get; } = new List<Run>();
	}

	public class Image : FrameworkElement
	{
		public ImageSource Source { get; set; }
	}

	public class Panel : FrameworkElement
	{
		public List<UIElement> Children { get; } = new List<UIElement>();
		internal override IEnumerable<DependencyObject> Kids => Children;
	}

	public class Grid : Panel
	{
	}

	public class StackPanel : Panel
	{
	}

	/// <summary>
	/// Builds one row an item from the ItemTemplate when ItemsSource is set.
	/// </summary>
	public class ListBox : Control
	{
		IEnumerable itemsSource;
		internal readonly List<FrameworkElement> Rows = new List<FrameworkElement>();

		public DataTemplate ItemTemplate { get; set; }
		public object SelectedItem { get; set; }
		public object SelectedValue => SelectedItem;
		internal override IEnumerable<DependencyObject> Kids => Rows;

		public IEnumerable ItemsSource
		{
			get { return itemsSource; }
			// A null source throws here, while Silverlight clears the list. Later changes to the
			// collection are not followed.
			set
			{
				itemsSource = value;
				Rows.Clear();
				foreach (var item in value)
				{
					var row = ItemTemplate.Build(item);
					row.Parent = this;
					Rows.Add(row);
				}
			}
		}
	}
}
