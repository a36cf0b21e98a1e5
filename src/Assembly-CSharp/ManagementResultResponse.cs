/*
 * Turns the reply to a finished management run into typed properties. AfterInitialize reads each
 * field from the IDictionary it is given: entities through ConvertToEntity or ConvertToEntityList,
 * numbers and strings through Value, and plain lists through List. The nested ValueKey class holds
 * the string key for each property. The jewel count map is the one field that is reshaped, because
 * its keys arrive as strings and are stored as Jewel.Type values. All setters are private, so this
 * override is the only place the values are set.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GameKit;

public class ManagementResultResponse : ServerResponse
{
	public UserManagement UserManagement { get; private set; }
	public UserCurrentManagement UserCurrentManagement { get; private set; }
	public UserCard UserCard { get; private set; }
	public ManagementActivity ManagementActivity { get; private set; }
	public List<ManagementResultAction> ManagementResultActions { get; private set; }
	public Story Story { get; private set; }
	public int GotUserExp { get; private set; }
	public int GotProducePoint { get; private set; }
	public List<Present> ReceivedPresents { get; private set; }
	public Dictionary<Jewel.Type, int> JewelsCountMap { get; private set; }
	public UserCharacterLove CharacterLove { get; private set; }
	public int AddedLovePoint { get; private set; }
	public GrowthTotalPoint GrowthTotalPoints { get; private set; }
	public List<int> NextLevelExps { get; private set; }
	public List<string> UnlockMessages { get; private set; }
	public string FinishSsAssetCode { get; private set; }

	/// <summary>
	/// The fields are independent reads, so their order does not matter except for the jewel map,
	/// which is created empty first and then filled at the end.
	/// </summary>
	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserManagement = dictionary.ConvertToEntity<UserManagement>(ValueKey.UserManagement);
		UserCurrentManagement = dictionary.ConvertToEntity<UserCurrentManagement>(ValueKey.UserCurrentManagement);
		UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
		ManagementActivity = dictionary.ConvertToEntity<ManagementActivity>(ValueKey.ManagementActivity);
		ManagementResultActions = dictionary.ConvertToEntityList<ManagementResultAction>(ValueKey.ManagementResultActions);
		Story = dictionary.ConvertToEntity<Story>(ValueKey.Story);
		GotUserExp = dictionary.Value<int>(ValueKey.GotUserExp);
		GotProducePoint = dictionary.Value<int>(ValueKey.GotProducePoint);
		ReceivedPresents = dictionary.ConvertToEntityList<Present>(ValueKey.ReceivedPresents);
		// The map is created before the server map is read, so JewelsCountMap is an empty
		// dictionary rather than null when "jewels_count_map" is absent.
		JewelsCountMap = new Dictionary<Jewel.Type, int>();
		CharacterLove = dictionary.ConvertToEntity<UserCharacterLove>(ValueKey.CharacterLove);
		AddedLovePoint = dictionary.Value<int>(ValueKey.AddedLovePoint);
		GrowthTotalPoints = dictionary.ConvertToEntity<GrowthTotalPoint>(ValueKey.GrowthTotalPoints);
		NextLevelExps = dictionary.List<int>(ValueKey.NextLevelExps);
		UnlockMessages = dictionary.List<string>(ValueKey.UnlockMessages);
		FinishSsAssetCode = dictionary.Value<string>(ValueKey.FinishSsAssetCode);
		// The server map has string keys and int values, and a null result skips the loop.
		var _map = dictionary.Dictionary<int>(ValueKey.JewelsCountMap);
		if (_map != null)
		{
			// Each key goes through int.Parse and is then cast to Jewel.Type, so key "3" with
			// value 10 becomes entry (Jewel.Type)3 → 10. A non-numeric key makes int.Parse throw.
			// Keys such as "3" and "03" parse to the same enum value, so the second Add would
			// throw on the duplicate.
			foreach (var _pair in _map)
				JewelsCountMap.Add((Jewel.Type)int.Parse(_pair.Key), _pair.Value);
		}
	}

	/// <summary>
	/// These are the snake_case keys of the reply. Changing a string here changes which server
	/// field fills the matching property.
	/// </summary>
	class ValueKey
	{
		public static readonly string UserManagement = "user_management";
		public static readonly string UserCurrentManagement = "user_current_management";
		public static readonly string UserCard = "user_card";
		public static readonly string ManagementActivity = "management_activity";
		public static readonly string ManagementResultActions = "management_result_actions";
		public static readonly string Story = "story";
		public static readonly string GotUserExp = "got_user_exp";
		public static readonly string GotProducePoint = "got_produce_point";
		public static readonly string ReceivedPresents = "received_presents";
		public static readonly string JewelsCountMap = "jewels_count_map";
		public static readonly string CharacterLove = "character_love";
		public static readonly string AddedLovePoint = "added_love_point";
		public static readonly string GrowthTotalPoints = "growth_total_points";
		public static readonly string NextLevelExps = "next_level_exps";
		public static readonly string UnlockMessages = "unlock_messages";
		public static readonly string FinishSsAssetCode = "finish_ss_asset_code";
	}
}
