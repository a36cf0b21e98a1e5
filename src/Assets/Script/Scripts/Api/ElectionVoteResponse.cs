/*
 * Reads the reply to a vote, holding the election and the user's election state converted from
 * their keys, and collects no lazy asset codes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class ElectionVoteResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Election = "election";
		public static readonly string ElectionUser = "election_user";
	}

	public Election Election { get; private set; }
	public ElectionUser ElectionUser { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Election = dictionary.ConvertToEntity<Election>(ValueKey.Election);
		ElectionUser = dictionary.ConvertToEntity<ElectionUser>(ValueKey.ElectionUser);
	}
}
