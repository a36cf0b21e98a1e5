/*
 * Reads the greeting motion response into three entities: the user card, the greeting progress
 * result and the character event check, each converted from its own key.
 */
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 挨拶モーションAPIのレスポンス用API
/// </summary>
public class GreetingStartResponse : ServerResponse
{
	public UserCard UserCard { get; private set; }
	/// <summary>
	/// 挨拶イベントの進捗結果。
	/// 本の閲覧中は null
	/// </summary>
	public GreetingResult GreetingResult { get; private set; }

	/// <summary>
	/// 指定のカードのメッセージの前提条件がクリアされているか
	/// </summary>
    public GreetingCharacterEvent GreetingCharacterEvent { get; private set;}

	class ValueKey
	{
		public static readonly string UserCard = "user_card";
		public static readonly string GreetingResult = "greeting_result";
		public static readonly string GreetingCharacterEvent = "greeting_character_event";
	}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		// The three reads share no state, so they can be reordered freely.
		UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
		GreetingResult = dictionary.ConvertToEntity<GreetingResult>(ValueKey.GreetingResult);
		GreetingCharacterEvent = dictionary.ConvertToEntity<GreetingCharacterEvent>(ValueKey.GreetingCharacterEvent);
	}
}
