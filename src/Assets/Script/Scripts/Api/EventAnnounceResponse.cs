/*
 * Reads an event announcement reply into an EventAnnounce and a Campaign entity, each converted
 * from its own key with no further processing.
 */
using System.Collections;
using GameKit;

public class EventAnnounceResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string EventAnnounce = "event_announce";
		public static readonly string Campaign = "campaign";
	}

	public EventAnnounce EventAnnounce { get; private set; }
	public Campaign Campaign { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventAnnounce = dictionary.ConvertToEntity<EventAnnounce>(ValueKey.EventAnnounce);
		Campaign = dictionary.ConvertToEntity<Campaign>(ValueKey.Campaign);
	}
}
