/*
 * Carries the user's usable vote ticket count and LastVotedId, both read as ints in
 * AfterInitialize from the keys in ValueKey.
 */
using System.Collections;
using GameKit;

public class ElectionUser : ElectionUserBase
{
	public int UsableTicketCount { get; set; }
	public int LastVotedId { get; set; }

	protected override void AfterInitialize (IDictionary dictionary)
	{
		UsableTicketCount = dictionary.Value<int>(ValueKey.UsableTicketCount);
		LastVotedId = dictionary.Value<int>(ValueKey.LastVotedId);
	}

	protected class ValueKey
	{
		public static readonly string UsableTicketCount = "usable_ticket_count";
		public static readonly string LastVotedId = "last_voted_id";
	}
}
