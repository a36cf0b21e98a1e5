/*
 * Reads a collaboration campaign and the user's campaign record from a server response.
 * AfterInitialize copies both entries as they are read.
 */
using System.Collections;
using System.Collections.Generic;

public class CollaboCampaignReceiveBonusResponse : ServerResponse {
	#region Property

	public CollaboCampaign CollaboCampaign { get; private set; }

	public CollaboCampaignUser CollaboCampaignUser { get; private set; }



	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.CollaboCampaign			= dictionary.ConvertToEntity<CollaboCampaign> (ValueKey.CollaboCampaign);
		this.CollaboCampaignUser			= dictionary.ConvertToEntity<CollaboCampaignUser> (ValueKey.CollaboCampaignUser);
	}
	#region ValueKey

	/// <summary>
	/// Same keys as CollaboCampaignResponse, so both classes read the same two entries from the
	/// same field names.
	/// </summary>
	class ValueKey{
		public static readonly string CollaboCampaign					= "collabo_campaign";
		public static readonly string CollaboCampaignUser				= "collabo_campaign_user";
	}

	#endregion
}
