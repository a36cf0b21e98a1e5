/*
 * Reads the locale update response, keeping the locale string from the "locale" entry as sent;
 * unlike most responses here, its setter is public.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// 言語変更を行うAPIのレスポンス用API
/// </summary>
public class LocaleUpdateResponse : ServerResponse
{
	/// <summary>
	/// ユーザー更新後のロケール
	/// </summary>
    public string Locale { get; set; }

	class ValueKey
	{
        public static readonly string Locale = "locale";
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Locale = dictionary.Value<string>(ValueKey.Locale);
	}
}
