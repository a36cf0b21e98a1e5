/*
 * Reads the training activity list response and indexes it. The user management entity is
 * converted directly. The activity and user activity lists are turned into dictionaries keyed by
 * activity id for direct lookup.
 */
using System.Collections.Generic;

/// <summary>
/// 育成行動一覧を返すAPIのレスポンス用API
/// </summary>
public class ManagementActivityListResponse : ServerResponse
{
	public UserManagement UserManagement { get; private set; }
	public Dictionary<int, ManagementActivity> ManagementActivityMap { get; private set; }
	public Dictionary<int, UserManagementActivity> UserManagementActivityMap { get; private set; }

	class ValueKey
	{
		public static readonly string UserManagement = "user_management";
		public static readonly string ManagementActivities = "management_activities";
		public static readonly string UserManagementActivities = "user_management_activities";
	}

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		UserManagement = dictionary.ConvertToEntity<UserManagement> (ValueKey.UserManagement);
		ManagementActivityMap = new Dictionary<int, ManagementActivity> ();
		List<ManagementActivity> managementActivities = dictionary.ConvertToEntityList<ManagementActivity> (ValueKey.ManagementActivities);
		// A missing list leaves the map empty rather than null; Dictionary.Add throws
		// ArgumentException if two activities share an Id.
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
				// Keyed by ActivityId, so a user entry and its activity share the same key in both
				// maps.
				UserManagementActivityMap.Add (user.ActivityId, user);
			}
		}
	}
}
