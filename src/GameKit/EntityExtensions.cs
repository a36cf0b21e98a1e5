using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace GameKit
{
	/// <summary>
	/// Reads values and entities out of a decoded JSON object (numbers arrive as long or double, dates as strings).
	/// </summary>
	public static class EntityExtensions
	{
		private static readonly string[] DateTimeFormats = { "yyyy-MM-dd HH:mm:ss", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-dd" };

		/// <summary>
		/// The value of the key converted to T; default(T) when the key is absent, null or not convertible.
		/// </summary>
		public static T Value<T>(this IDictionary dictionary, string key)
		{
			var value = ConvertValue(GetRaw(dictionary, key), typeof(T));
			return (value != null) ? (T)value : default(T);
		}

		public static bool IsContains(this IDictionary dictionary, string key)
		{
			return GetRaw(dictionary, key) != null;
		}

		/// <summary>
		/// The object under the key as an entity; null when absent.
		/// </summary>
		public static T ConvertToEntity<T>(this IDictionary dictionary, string key) where T : IEntity, new()
		{
			return ConvertToEntity<T>(GetRaw(dictionary, key) as IDictionary);
		}

		public static T ConvertToEntity<T>(this IDictionary dictionary) where T : IEntity, new()
		{
			if (dictionary == null)
			{
				return default(T);
			}
			var entity = new T();
			entity.Initialize(dictionary);
			return entity;
		}

		/// <summary>
		/// The array under the key as entities; an empty list when absent.
		/// </summary>
		public static List<T> ConvertToEntityList<T>(this IDictionary dictionary, string key) where T : IEntity, new()
		{
			return ConvertToEntityList<T>(GetRaw(dictionary, key) as IList);
		}

		public static List<T> ConvertToEntityList<T>(IList list) where T : IEntity, new()
		{
			var entities = new List<T>();
			if (list == null)
			{
				return entities;
			}
			foreach (var item in list)
			{
				var itemDictionary = item as IDictionary;
				if (itemDictionary != null)
				{
					entities.Add(ConvertToEntity<T>(itemDictionary));
				}
			}
			return entities;
		}

		/// <summary>
		/// The object under the key (keys are ids) with each value as an entity; an empty dictionary when absent.
		/// </summary>
		public static Dictionary<string, T> ConvertToEntityDictionary<T>(this IDictionary dictionary, string key) where T : IEntity, new()
		{
			return ConvertToEntityDictionary<T>(GetRaw(dictionary, key) as IDictionary);
		}

		public static Dictionary<string, T> ConvertToEntityDictionary<T>(this IDictionary dictionary) where T : IEntity, new()
		{
			var entities = new Dictionary<string, T>();
			if (dictionary == null)
			{
				return entities;
			}
			foreach (DictionaryEntry entry in dictionary)
			{
				var itemDictionary = entry.Value as IDictionary;
				if (itemDictionary != null)
				{
					entities[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = ConvertToEntity<T>(itemDictionary);
				}
			}
			return entities;
		}

		/// <summary>
		/// The array under the key with each element converted to T; an empty list when absent.
		/// </summary>
		public static List<T> List<T>(this IDictionary dictionary, string key)
		{
			var values = new List<T>();
			var list = GetRaw(dictionary, key) as IList;
			if (list == null)
			{
				return values;
			}
			foreach (var item in list)
			{
				var value = ConvertValue(item, typeof(T));
				values.Add((value != null) ? (T)value : default(T));
			}
			return values;
		}

		/// <summary>
		/// The object under the key with each value converted to T; null when absent.
		/// </summary>
		public static Dictionary<string, T> Dictionary<T>(this IDictionary dictionary, string key)
		{
			return ToDictionary<T>(GetRaw(dictionary, key) as IDictionary);
		}

		/// <summary>
		/// The whole object with each value converted to T; null for null.
		/// </summary>
		public static Dictionary<string, T> ToDictionary<T>(this IDictionary dictionary)
		{
			if (dictionary == null)
			{
				return null;
			}
			var values = new Dictionary<string, T>();
			foreach (DictionaryEntry entry in dictionary)
			{
				var value = ConvertValue(entry.Value, typeof(T));
				values[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = (value != null) ? (T)value : default(T);
			}
			return values;
		}

		/// <summary>
		/// A decoded array with each element converted to T; an empty list for null.
		/// </summary>
		public static List<T> ToList<T>(this IList list)
		{
			var values = new List<T>();
			if (list == null)
			{
				return values;
			}
			foreach (var item in list)
			{
				var value = ConvertValue(item, typeof(T));
				values.Add((value != null) ? (T)value : default(T));
			}
			return values;
		}

		/// <summary>
		/// One decoded value converted to T; default when it is null or cannot be converted.
		/// </summary>
		public static T Cast<T>(this object value)
		{
			var converted = ConvertValue(value, typeof(T));
			return (converted != null) ? (T)converted : default(T);
		}

		private static object GetRaw(IDictionary dictionary, string key)
		{
			if (dictionary == null || key == null || !dictionary.Contains(key))
			{
				return null;
			}
			return dictionary[key];
		}

		/// <summary>
		/// Converts a decoded JSON value to the type; null when it is null or cannot be converted.
		/// </summary>
		private static object ConvertValue(object value, Type type)
		{
			if (value == null)
			{
				return null;
			}
			var underlyingType = Nullable.GetUnderlyingType(type);
			if (underlyingType != null)
			{
				type = underlyingType;
			}
			if (type.IsInstanceOfType(value))
			{
				return value;
			}

			try
			{
				if (type == typeof(string) && value is IConvertible)
				{
					if (value is bool)
					{
						return (bool)value ? "true" : "false";
					}
					return Convert.ToString(value, CultureInfo.InvariantCulture);
				}
				if (type.IsEnum)
				{
					var name = value as string;
					if (name != null)
					{
						return Enum.Parse(type, name, true);
					}
					return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
				}
				if (type == typeof(bool))
				{
					var text = value as string;
					if (text != null)
					{
						bool result;
						if (bool.TryParse(text, out result))
						{
							return result;
						}
						return double.Parse(text, CultureInfo.InvariantCulture) != 0d;
					}
					return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0d;
				}
				if (type == typeof(DateTime))
				{
					return ConvertToDateTime(value);
				}
				if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				{
					return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
				}
			}
			catch (Exception)
			{
			}
			return null;
		}

		/// <summary>
		/// A date from "yyyy-MM-dd HH:mm:ss", ISO-8601 or unix seconds, as local time.
		/// </summary>
		private static object ConvertToDateTime(object value)
		{
			var text = value as string;
			if (text == null)
			{
				return DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(value, CultureInfo.InvariantCulture)).LocalDateTime;
			}

			DateTime dateTime;
			if (DateTime.TryParseExact(text, DateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dateTime))
			{
				return dateTime;
			}
			long seconds;
			if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out seconds))
			{
				return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
			}
			if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out dateTime))
			{
				return dateTime;
			}
			return null;
		}
	}
}
