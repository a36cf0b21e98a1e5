/*
 * Parses the revival event list and reindexes the event-user and campaign lists into int-keyed
 * dictionaries for lookup. It then reads the first-play flag and collects each campaign's banner
 * asset code into LazyAssetCodes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RevivalEventListResponse : ServerResponse
{
	#region property
	public List<RevivalEvent> RevivalEvents { get; private set; }
	public Dictionary<int, RevivalEventUser> RevivalEventUsers { get; private set; }
	public Dictionary<int, Campaign> Campaigns { get; private set; }
	public bool RevivalEventFirstPlay { get; private set; }
	#endregion

	#region initialize
	#region key
	class ValueKey
	{
		public static readonly string RevivalEvents = "revival_events";
		public static readonly string RevivalEventUsers = "revival_event_users";
		public static readonly string Campaigns = "campaigns";
		public static readonly string RevivalEventFirstPlay = "revival_event_first_play";

	}
	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.RevivalEvents = dictionary.ConvertToEntityList<RevivalEvent>(ValueKey.RevivalEvents);

		var revivalEventUserList = dictionary.ConvertToEntityList<RevivalEventUser>(ValueKey.RevivalEventUsers);
		var campaignList = dictionary.ConvertToEntityList<Campaign>(ValueKey.Campaigns);

		this.RevivalEventUsers = new Dictionary<int, RevivalEventUser>();
		// Keyed by RevivalEventId; two entries with the same id make Dictionary.Add throw
		// ArgumentException.
		foreach (var eventUser in revivalEventUserList)
		{
			this.RevivalEventUsers.Add(eventUser.RevivalEventId, eventUser);
		}

		this.Campaigns = new Dictionary<int, Campaign>();
		// Keyed by campaign Id, with the same duplicate rule as above.
		foreach (var _campaigns in campaignList)
		{
			this.Campaigns.Add(_campaigns.Id, _campaigns);
		}

		this.RevivalEventFirstPlay = dictionary.Value<bool>(ValueKey.RevivalEventFirstPlay);

		var assetCodes = new List<string>();
		// Adds one banner code per campaign in list order with no deduplication, so two campaigns
		// sharing a banner add it twice.
		campaignList.ForEach(_campaigns =>
			{
				assetCodes.Add(_campaigns.BannerAssetCode);
			}
		);
		this.LazyAssetCodes = assetCodes;
	}
	#endregion
}
