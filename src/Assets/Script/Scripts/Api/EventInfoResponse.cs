/*
 * Reads the event info reply into the current event and a RevivalEvent, each converted from its
 * own key. EventInfo has a public setter, while RevivalEvent can only be set here.
 */
using System.Collections;
using GameKit;

public class EventInfoResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Event = "event";
		public static readonly string RevivalEvent = "revival_event";
	}
	public EventInfo EventInfo { get; set; }
	public RevivalEvent RevivalEvent { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		EventInfo = dictionary.ConvertToEntity<EventInfo>(ValueKey.Event);
		RevivalEvent = dictionary.ConvertToEntity<RevivalEvent>(ValueKey.RevivalEvent);
	}
}
