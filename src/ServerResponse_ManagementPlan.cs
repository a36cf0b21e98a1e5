/*
 * Reads the training plan response: the user management state, the user cards, two card-id map
 * entities, current character ids, special effects, effective items and a background code. The
 * activity and user activity lists are indexed into dictionaries as in the activity list response.
 * At the end, the cards' list texture and icon codes are collected into LazyAssetCodes.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// 育成計画を返すAPIのレスポンス用API
/// </summary>
public class ManagementPlanResponse : ServerResponse
{
	public UserManagement UserManagement { get; private set; }
	public List<UserCard> UserCards { get; private set; }
	public IntIntMapEntity CardIdLovePointMap { get; private set; }
	public IntIntMapEntity CardIdMaxLovePointMap { get; private set; }
	public List<int> CurrentManagementCharacterIds { get; private set; }
	public Dictionary<int, ManagementActivity> ManagementActivityMap { get; private set; }
	public Dictionary<int, UserManagementActivity> UserManagementActivityMap { get; private set; }
	public CardIdSpecialEffectsMap CardIdSpecialEffectsMap { get; private set;}
	public List<UserItem> EffectiveUserItems { get; private set;}
	public string BackgroundAssetCode  { get; private set; }
	class ValueKey
	{
		public static readonly string UserManagement = "user_management";
		public static readonly string UserCards = "user_cards";
		public static readonly string CardIdLovePointMap = "card_id_love_point_map";
		public static readonly string CardIdMaxLovePointMap = "card_id_max_love_point_map";
		public static readonly string CurrentManagementCharacterIds = "current_management_character_ids";
		public static readonly string ManagementActivities = "management_activities";
		public static readonly string UserManagementActivities = "user_management_activities";
		public static readonly string CardIdSpecialEffectsMap = "card_id_special_effects_map";
		public static readonly string EffectiveUserItems = "effective_user_items";
		public static readonly string BackgroundAssetCode = "background_asset_code";	
	}
	
	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		UserManagement = dictionary.ConvertToEntity<UserManagement> (ValueKey.UserManagement);
		UserCards = dictionary.ConvertToEntityList<UserCard> (ValueKey.UserCards);
		CardIdLovePointMap = dictionary.ConvertToEntity<IntIntMapEntity> (ValueKey.CardIdLovePointMap);
		CardIdMaxLovePointMap = dictionary.ConvertToEntity<IntIntMapEntity> (ValueKey.CardIdMaxLovePointMap);
		CurrentManagementCharacterIds = dictionary.List<int> (ValueKey.CurrentManagementCharacterIds);
		ManagementActivityMap = new Dictionary<int, ManagementActivity> ();
		List<ManagementActivity> managementActivities = dictionary.ConvertToEntityList<ManagementActivity> (ValueKey.ManagementActivities);
		// Null lists leave the map empty; a duplicate Id makes Dictionary.Add throw
		// ArgumentException, which skips every assignment after it.
		if (managementActivities != null)
		{
			foreach (var user in managementActivities)
			{
				ManagementActivityMap.Add (user.Id, user);
			}
		}
		UserManagementActivityMap = new Dictionary<int, UserManagementActivity> ();
		List<UserManagementActivity> userManagementActivities = dictionary.ConvertToEntityList<UserManagementActivity> (ValueKey.UserManagementActivities);
		if (userManagementActivities != null)
		{
			foreach (var user in userManagementActivities)
			{
				// Keyed by ActivityId so it lines up with ManagementActivityMap entries keyed by
				// Id.
				UserManagementActivityMap.Add (user.ActivityId, user);
			}
		}
		// None of these later reads depend on the two maps built above.
		this.CardIdSpecialEffectsMap = dictionary.ConvertToEntity<CardIdSpecialEffectsMap> (ValueKey.CardIdSpecialEffectsMap);
		EffectiveUserItems = dictionary.ConvertToEntityList<UserItem> (ValueKey.EffectiveUserItems);
		BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
        // Each card adds up to two codes, list texture first then icon, skipping null or empty
        // ones and keeping duplicates. Example: two cards where the second lacks an icon give
        // three codes.
        List<string> assetCodes = new List<string>();
        UserCards.ForEach(
            (_userCard) => {
                if (!string.IsNullOrEmpty(_userCard.CardListTextureAssetCode))
                    assetCodes.Add(_userCard.CardListTextureAssetCode);
                if (!string.IsNullOrEmpty(_userCard.IconAssetCode))
                    assetCodes.Add(_userCard.IconAssetCode);
            }
        );
        // Replaces any previous value of the inherited LazyAssetCodes with this list.
        this.LazyAssetCodes = assetCodes;
	}
}
