/*
 * A string-keyed parameter bag for controllers, with a typed getter that converts values arriving
 * from server JSON. GetValue first tries a direct cast, then builds an IEntity from a dictionary
 * value, then converts enums and IConvertible values. Missing, null or unconvertible values give
 * default(T).
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GameKit
{
	/// <summary>
	/// Controllerに渡すパラメーター
	/// サーバーのJSONから作られた場合は long / double / string / 辞書が入るので、取り出し時に型を変換する
	/// </summary>
	public class ControllerParameter : Dictionary<string, object>
	{
		/// <summary>
		/// バックキーで実行する動作(辞書の要素ではない)
		/// </summary>
		public Action BackKeyAction { get; set; }

		public ControllerParameter()
		{
		}

		public ControllerParameter(IDictionary<string, object> source)
		{
			if (source == null)
			{
				return;
			}

			foreach (KeyValuePair<string, object> kvp in source)
			{
				this[kvp.Key] = kvp.Value;
			}
		}

		/// <summary>
		/// 値の取得 キーが無い場合・変換できない場合は default(T)
		/// </summary>
		public T GetValue<T>(string key)
		{
			object value;
			if (key == null || !TryGetValue(key, out value) || value == null)
			{
				return default(T);
			}

			if (value is T)
			{
				return (T)value;
			}

			// Nullable targets convert through their underlying type, so a stored long 5 read as
			// int? gives 5.
			var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			// サーバーが渡したJSONのオブジェクトはエンティティにする
			if (value is System.Collections.IDictionary && typeof(IEntity).IsAssignableFrom(type) && !type.IsAbstract)
			{
				var entity = (IEntity)Activator.CreateInstance(type);
				entity.Initialize((System.Collections.IDictionary)value);
				return (T)entity;
			}
			if (!(value is IConvertible))
			{
				return default(T);
			}

			// Enum names match without regard to case ("vocal" gives Vocal), and numbers go
			// through Int64 (a long 2 gives value 2).
			if (type.IsEnum)
			{
				if (value is string)
				{
					return (T)Enum.Parse(type, (string)value, true);
				}
				return (T)Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}

			if (!typeof(IConvertible).IsAssignableFrom(type))
			{
				return default(T);
			}

			try
			{
				// A long 3 read as int converts to 3; a FormatException, such as "abc" read as
				// int, gives default(T).
				return (T)Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			catch (FormatException)
			{
				return default(T);
			}
		}
	}
}
