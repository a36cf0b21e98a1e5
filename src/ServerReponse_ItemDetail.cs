/*
 * Reads the item detail response: the entry stored under the literal key "key" is converted into
 * one UserCard, the only value this class exposes.
 */
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// アイテム詳細を返すAPIのレスポンス用API
/// </summary>
public class ItemDetailResponse : ServerResponse
{
	/// <summary>
	/// 取得したアイテム情報一式
	/// </summary>
	public UserCard UserCard { get; private set; }

	class ValueKey
	{
		public static readonly string Key = "key";
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.Key);
	}
}
