/*
 * Reads the response that ends the affection part: the updated user card and the greeting branch
 * result, each converted from its own key of the response dictionary. The two reads share no
 * state.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 親愛度パート終了を返すAPI
/// </summary>
public class GreetingChooseAnswerResponse : ServerResponse
{
	public UserCard UserCard { get; private set; }

	/// <summary>
    /// 挨拶イベントの分岐結果（当日の初回のみ搭載）
	/// </summary>
    public GreetingResult GreetingResult { get; private set; }

	class ValueKey
	{
		public static readonly string UserCard = "user_card";
		public static readonly string GreetingResult = "greeting_result";
	}

	protected override void AfterInitialize(IDictionary dictionary)
    {
		UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
		GreetingResult = dictionary.ConvertToEntity<GreetingResult>(ValueKey.GreetingResult);
    }
}
