/*
 * Sends a vote in one election as a POST. The election id goes into the path, and the candidate id
 * and ticket count go into the parameters. ElectionVoteResponse is created to receive the reply.
 */
using System.Collections.Generic;

public class ElectionVoteRequest : ServerRequest
{
	private int id;
	private int candidateId;
	private int ticketCount;
	public ElectionVoteRequest(int id, int candidateId, int ticketCount)
	{
		this.id = id;
		this.candidateId = candidateId;
		this.ticketCount = ticketCount;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/elections/{0}/vote", id.ToString());
		}
	}

	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	/// <summary>
	/// Unlike the string-valued requests, both values are stored as boxed ints rather than
	/// converted with ToString.
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{
				ValueKey.CandidateId,
				candidateId
			},
			{
				ValueKey.TicketCount,
				ticketCount
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new ElectionVoteResponse();
	}

	private class ValueKey
	{
		public static readonly string CandidateId = "candidate_id";
		public static readonly string TicketCount = "ticket_count";
	}
}
