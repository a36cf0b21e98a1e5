/*
 * Builds the data for the management top screen from the server reply. Lists of current
 * managements, cards, activities and characters are turned into dictionaries keyed by their ids.
 * Three int-keyed string maps and one int-keyed int map are taken from the Map of small wrapper
 * entities. The icon texture asset code of each character is collected and handed to the base
 * class's LazyAssetCodes. AfterInitialize sets every property, and the setters are private.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class ManagementTopResponse : ServerResponse
{
	public UserManagement UserManagement { get; private set; }
	public List<UserCurrentManagement> UserCurrentManagements { get; private set; }
	public Dictionary<int, UserCurrentManagement> UserCurrentManagementMap { get; private set; }
	public Dictionary<int, UserCard> UserCardMap { get; private set; }
	public List<Management> Managements { get; private set; }
	public Dictionary<int, ManagementActivity> ManagementActivityMap { get; private set; }
	public Dictionary<int, string> RequiredActionToUnlockMap { get; private set; }
	public Dictionary<int, string> SupplementaryInformationToUnlockMap { get; private set; }
	public int TotalManagedCount { get; private set; }
	public int TotalManagedMinutes { get; private set; }
	public Dictionary<int, int> CharacterIdManagedCountRankingMap { get; private set; }
	public Dictionary<int, CharacterForList> CharacterMap { get; private set; }
	public Dictionary<int, string> SsAssetCodeMap { get; private set; }
	public string DefaultBackgroundAssetCode { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		UserManagement = dictionary.ConvertToEntity<UserManagement>(ValueKey.UserManagement);
		// The map is created before reading, so it is empty rather than null when the list is
		// missing. The list itself is also kept in UserCurrentManagements.
		UserCurrentManagementMap = new Dictionary<int, UserCurrentManagement>();
		UserCurrentManagements = dictionary.ConvertToEntityList<UserCurrentManagement>(ValueKey.UserCurrentManagements);
		if (UserCurrentManagements != null)
		{
			// Entries are keyed by ManagementId. Two entries with the same id would make Add
			// throw.
			foreach (var _ucm in UserCurrentManagements)
				UserCurrentManagementMap.Add(_ucm.ManagementId, _ucm);
		}
		// Cards are not kept as a list, only in this map keyed by CardId, which starts empty so a
		// missing list leaves it empty.
		UserCardMap = new Dictionary<int, UserCard>();
		var _cards = dictionary.ConvertToEntityList<UserCard>(ValueKey.UserCards);
		if (_cards != null)
		{
			foreach (var _card in _cards)
				UserCardMap.Add(_card.CardId, _card);
		}
		Managements = dictionary.ConvertToEntityList<Management>(ValueKey.Managements);
		ManagementActivityMap = new Dictionary<int, ManagementActivity>();
		var _activities = dictionary.ConvertToEntityList<ManagementActivity>(ValueKey.ManagementActivities);
		// Here ListUtil.IsNullOrEmpty is used instead of a plain null check, so both a null list
		// and an empty list leave the map empty. Activities are keyed by Id.
		if (ListUtil.IsNullOrEmpty(_activities) == false)
		{
			foreach (var _activity in _activities)
				ManagementActivityMap.Add(_activity.Id, _activity);
		}
		// These maps come from the Map property of the converted wrapper entities, which is read
		// straight off the ConvertToEntity result.
		RequiredActionToUnlockMap = dictionary.ConvertToEntity<IntStringMapEntity>(ValueKey.RequiredActionToUnlockMap).Map;
		SupplementaryInformationToUnlockMap = dictionary.ConvertToEntity<IntStringMapEntity>(ValueKey.SupplementaryInformationToUnlockMap).Map;
		TotalManagedCount = dictionary.Value<int>(ValueKey.TotalManagedCount);
		TotalManagedMinutes = dictionary.Value<int>(ValueKey.TotalManagedMinutes);
		CharacterIdManagedCountRankingMap = dictionary.ConvertToEntity<IntIntMapEntity>(ValueKey.CharacterIdManagedCountRankingMap).Map;
		CharacterMap = new Dictionary<int, CharacterForList>();
		SsAssetCodeMap = dictionary.ConvertToEntity<IntStringMapEntity>(ValueKey.SsAssetCodeMap).Map;
		DefaultBackgroundAssetCode = dictionary.Value<string>(ValueKey.DefaultBackgroundAssetCode);
		// The list is built alongside CharacterMap so that each character contributes one icon
		// texture code, in the order the server sent the characters.
		var _texAssets = new List<string>();
		var _chars = dictionary.ConvertToEntityList<CharacterForList>(ValueKey.Characters);
		if (ListUtil.IsNullOrEmpty(_chars) == false)
		{
			foreach (var _char in _chars)
			{
				// Characters are keyed by Id, and a repeated Id would make Add throw before its
				// texture code is added.
				CharacterMap.Add(_char.Id, _char);
				_texAssets.Add(_char.CharacterUnitIconTextureAssetCode);
			}
		}
        // LazyAssetCodes is assigned even when there are no characters, in which case it is an
        // empty list.
        LazyAssetCodes = _texAssets;
    }

	/// <summary>
	/// These are the reply keys. Note that "user_cards" and "characters" feed maps rather than list
	/// properties.
	/// </summary>
	class ValueKey
	{
		public static readonly string UserManagement = "user_management";
		public static readonly string UserCurrentManagements = "user_current_managements";
		public static readonly string UserCards = "user_cards";
		public static readonly string Managements = "managements";
		public static readonly string ManagementActivities = "management_activities";
		public static readonly string RequiredActionToUnlockMap = "required_action_to_unlock_map";
		public static readonly string SupplementaryInformationToUnlockMap = "supplementary_information_to_unlock_map";
		public static readonly string TotalManagedCount = "total_managed_count";
		public static readonly string TotalManagedMinutes = "total_managed_minutes";
		public static readonly string CharacterIdManagedCountRankingMap = "character_id_managed_count_ranking_map";
		public static readonly string Characters = "characters";
		public static readonly string SsAssetCodeMap = "ss_asset_code_map";
		public static readonly string DefaultBackgroundAssetCode = "default_background_asset_code";
	}
}
