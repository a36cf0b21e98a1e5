/*
 * Reads when the campaign list was last opened, converted to a DateTime by the dictionary Value
 * helper.
 */
using System;
using System.Collections;

using GameKit;

public class UserOpenCampaignListResponse : ServerResponse 
{
	public DateTime CampaignListLastOpenedAt { get; private set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		CampaignListLastOpenedAt = dictionary.Value<DateTime> (ValueKey.CampaignListLastOpenedAt);
	}

	class ValueKey
	{
		public static readonly string CampaignListLastOpenedAt = "campaign_list_last_opened_at";
	}
}
