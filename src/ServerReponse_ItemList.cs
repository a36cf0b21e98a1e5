/*
 * Reads the item list response: the array under "user_items" is converted into a list of UserItem
 * objects, the only value this class exposes.
 */
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// アイテム一覧を返すAPIのレスポンス用API
/// </summary>
public class ItemListResponse : ServerResponse
{
	/// <summary>
    /// 取得したアイテム情報一式
    /// </summary>
    public List<UserItem> UserItems { get; private set; }
    
    class ValueKey
    {
		public static readonly string UserItemsKey = "user_items";
    }

	protected override void AfterInitialize(IDictionary dictionary)
    {
        UserItems = dictionary.ConvertToEntityList<UserItem>(ValueKey.UserItemsKey);
    }
}
