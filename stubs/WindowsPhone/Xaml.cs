// Stand-in of the phone SDK: the XAML reader behind Application.LoadComponent and the list templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
	/// <summary>
	/// Builds elements from XAML: types from their xmlns, the attributes and property elements that a
	/// type declares (others are skipped), events hooked to the component's methods, and x:Name.
	/// </summary>
	internal static class Xaml
	{
		internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
		static readonly string[] Presentation = { "System.Windows", "System.Windows.Controls", "System.Windows.Documents" };
		static readonly string[] ContentProperties = { "Children", "Inlines", "Items", "Buttons", "Content" };

		internal static void LoadComponent(object component, Uri resourceLocator)
		{
			var parts = resourceLocator.OriginalString.Split(";component/");
			var assembly = Assembly.Load(parts[0].TrimStart('/'));
			using (var xaml = assembly.GetManifestResourceStream(parts[1]))
			{
				var names = new Dictionary<string, object>();
				if (component is FrameworkElement element)
					element.Names = names;
				Build(XElement.Load(xaml), component, component, names, null);
			}
		}

		/// <summary>
		/// Builds the element into target, or into a new object of its type; item is the list row's
		/// item that {Binding} reads, null outside templates.
		/// </summary>
		internal static object Build(XElement xml, object target, object component, Dictionary<string, object> names, object item)
		{
			var type = target?.GetType() ?? Resolve(xml.Name, component);
			if (type == null)
				return null;
			var obj = target ?? Activator.CreateInstance(type);
			if (obj is DataTemplate template)
			{
				template.Content = xml.Elements().First();
				template.Component = component;
				return template;
			}
			foreach (var attribute in xml.Attributes().Where(a => !a.IsNamespaceDeclaration))
			{
				var name = attribute.Name.LocalName;
				if (attribute.Name == X + "Name")
					names[attribute.Value] = obj;
				else if (type.GetEvent(name) is EventInfo e)
					e.AddEventHandler(obj, Delegate.CreateDelegate(e.EventHandlerType, component, attribute.Value));
				else if (type.GetProperty(name) is PropertyInfo p && p.CanWrite && Value(attribute.Value, p.PropertyType, component, item, out var value))
					p.SetValue(obj, value);
			}
			foreach (var child in xml.Elements())
			{
				var dot = child.Name.LocalName.IndexOf('.');
				if (dot < 0)
				{
					Put(obj, type.GetProperty(ContentProperties.First(n => type.GetProperty(n) != null)), child, component, names, item);
					continue;
				}
				var propertyName = child.Name.LocalName.Substring(dot + 1);
				var property = type.GetProperty(propertyName);
				var setter = Resolve(child.Name.Namespace + child.Name.LocalName.Substring(0, dot), component)?.GetMethod("Set" + propertyName);
				foreach (var grandchild in child.Elements())
				{
					if (property != null)
						Put(obj, property, grandchild, component, names, item);
					else
						setter?.Invoke(null, new[] { obj, Build(grandchild, null, component, names, item) });
				}
			}
			return obj;
		}

		/// <summary>
		/// Adds the child to the property's dictionary (by x:Key) or list, or sets the property to it.
		/// </summary>
		static void Put(object obj, PropertyInfo property, XElement xml, object component, Dictionary<string, object> names, object item)
		{
			var child = Build(xml, null, component, names, item);
			if (child == null)
				return;
			if (child is FrameworkElement element)
				element.Parent = obj as FrameworkElement;
			var current = property.GetValue(obj);
			if (current is IDictionary dictionary)
				dictionary.Add((string)xml.Attribute(X + "Key"), child);
			else if (current is IList list)
				list.Add(child);
			else
				property.SetValue(obj, child);
		}

		static Type Resolve(XName name, object component)
		{
			var ns = name.NamespaceName;
			var clrNamespaces = ns.StartsWith("clr-namespace:") ? new[] { ns.Substring(14).Split(';')[0] } : Presentation;
			return (from n in clrNamespaces
					from a in new[] { typeof(Xaml).Assembly, component.GetType().Assembly }
					select a.GetType(n + "." + name.LocalName)).FirstOrDefault(t => t != null);
		}

		/// <summary>
		/// Converts an attribute's text; false where a resource or binding leaves the property unset.
		/// </summary>
		static bool Value(string text, Type type, object component, object item, out object value)
		{
			value = null;
			if (text.StartsWith("{StaticResource "))
			{
				var key = text.Substring(16).TrimEnd('}');
				var resources = (component as FrameworkElement)?.Resources;
				return resources != null && resources.TryGetValue(key, out value) || Application.Current.Resources.TryGetValue(key, out value);
			}
			if (text.StartsWith("{Binding"))
			{
				if (item == null)
					return false;
				var path = text.Substring(8, text.Length - 9).Trim();
				if (path.StartsWith("Converter="))
				{
					Value(path.Substring(10), typeof(object), component, item, out var converter);
					value = ((IValueConverter)converter).Convert(item, type, null, CultureInfo.CurrentCulture);
				}
				else
					value = path.Length == 0 ? item : item.GetType().GetProperty(path).GetValue(item);
				return true;
			}
			if (type.IsEnum)
				value = Enum.Parse(type, text);
			else if (type == typeof(Uri))
				value = new Uri(text, UriKind.RelativeOrAbsolute);
			else if (type == typeof(string) || type == typeof(object))
				value = text;
			else
				value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
			return true;
		}

		/// <summary>
		/// Raises the named event of obj, as the phone does on a gesture.
		/// </summary>
		internal static void Raise(object obj, string eventName, EventArgs e)
		{
			for (var type = obj.GetType(); type != null; type = type.BaseType)
			{
				if (type.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo field)
				{
					(field.GetValue(obj) as Delegate)?.DynamicInvoke(obj, e);
					return;
				}
			}
		}
	}
}
