// Stand-in of the phone SDK: the app's settings, kept in .NET's isolated storage between starts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
	/// <summary>
	/// Read on first use and saved when the app closes. A value is saved as its type and its string,
	/// number and enum properties that have a setter, in declaration order, nulls left out; as on the
	/// phone, a value of another type fails the save unless its property is [IgnoreDataMember].
	/// </summary>
	public sealed class IsolatedStorageSettings
	{
		const string FileName = "__ApplicationSettings";
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static IsolatedStorageSettings applicationSettings;
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static IsolatedStorageSettings ApplicationSettings => applicationSettings ??= Load();

		public object this[string key]
		{
			get { return values[key]; }
			set { values[key] = value; }
		}

		public bool Contains(string key) => values.ContainsKey(key);

		public void Add(string key, object value)
		{
			values.Add(key, value);
		}

		static IsolatedStorageSettings Load()
		{
			var settings = new IsolatedStorageSettings();
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			{
				if (!store.FileExists(FileName))
					return settings;
				using (var file = store.OpenFile(FileName, FileMode.Open))
				{
					foreach (var entry in JsonSerializer.Deserialize<List<string[]>>(file))
					{
						var type = Type.GetType(entry[1]);
						var value = Activator.CreateInstance(type, true);
						for (int i = 2; i < entry.Length; i += 2)
						{
							var property = type.GetProperty(entry[i], Members);
							var propertyType = property.PropertyType;
							property.SetValue(value, propertyType.IsEnum ? Enum.Parse(propertyType, entry[i + 1]) : Convert.ChangeType(entry[i + 1], propertyType, CultureInfo.InvariantCulture));
						}
						settings.values[entry[0]] = value;
					}
				}
			}
			return settings;
		}

		/// <summary>
		/// Saves the settings as the app closes; the next start reads them again.
		/// </summary>
		internal static void Close()
		{
			if (applicationSettings == null)
				return;
			var entries = new List<string[]>();
			foreach (var pair in applicationSettings.values)
			{
				var entry = new List<string> { pair.Key, pair.Value.GetType().AssemblyQualifiedName };
				foreach (var property in pair.Value.GetType().GetProperties(Members).Where(p => p.SetMethod != null).OrderBy(p => p.MetadataToken))
				{
					var code = Type.GetTypeCode(property.PropertyType);
					var value = property.GetValue(pair.Value);
					if (value == null || property.IsDefined(typeof(IgnoreDataMemberAttribute)))
						continue;
					if (code != TypeCode.String && (code < TypeCode.SByte || code > TypeCode.Decimal))
						throw new InvalidDataContractException("Type '" + property.PropertyType + "' cannot be serialized.");
					entry.AddRange(new[] { property.Name, Convert.ToString(value, CultureInfo.InvariantCulture) });
				}
				entries.Add(entry.ToArray());
			}
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			using (var file = store.CreateFile(FileName))
				JsonSerializer.Serialize(file, entries);
			applicationSettings = null;
		}
	}
}
