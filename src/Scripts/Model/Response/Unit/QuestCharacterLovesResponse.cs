/*
 * Carries user cards and a heart count for each character. The count map keeps the character id as
 * a string key, the type the dictionary helper returns, so lookups need the id's ToString() form.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class QuestCharacterLovesResponse : ServerResponse
{
	public List<UserCard> UserCards { get; set; }
	public Dictionary<string , int> CharacterIdHeartsCountMap {get; set;}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
		CharacterIdHeartsCountMap = dictionary.Dictionary<int>(ValueKey.CharacterIdHeartCountMap);
	}

	private class ValueKey
	{
		public static readonly string UserCards = "user_cards";
		public static readonly string CharacterIdHeartCountMap = "character_id_hearts_count_map";
	}
}
