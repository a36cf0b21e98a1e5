/*
 * Reads the live detail response by converting the entry under "live" into one Live object, kept
 * behind a private setter.
 */
using System.Collections.Generic;

/// <summary>
/// ライブ情報取得APIのレスポンス用API
/// </summary>
public class LiveDetailResponse : ServerResponse
{
    public Live Live { get; private set; }

	class ValueKey
	{
        public static readonly string Live = "live";
	}

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        Live = dictionary.ConvertToEntity<Live>(ValueKey.Live);
    }
}
