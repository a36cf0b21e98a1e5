/*
 * Lists the ranking bonuses of one drefes event, with the event id in the path. The only parameter
 * is an optional grade id, so with no grade the query dictionary is empty rather than null.
 */
using System.Collections.Generic;

public class DrefesEventRankingBonusesRequest : ServerRequest
{
	private int? drefesEventGradeId;
	private int id = 1;
	public DrefesEventRankingBonusesRequest(int id, int? drefesEventGradeId = null)
	{
		this.id = id;
		this.drefesEventGradeId = drefesEventGradeId;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/drefes/events/", id.ToString() + "/ranking_bonuses");
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		if (drefesEventGradeId.HasValue)
		{
			// Uses the literal key text, which matches ValueKey.DrefesEventGradeId. Boxing the
			// nullable while it has a value stores a plain int.
			dictionary.Add("drefes_event_grade_id", drefesEventGradeId);
		}
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new DrefesEventRankingBonusesResponse();
	}

	public static class ValueKey
	{
		public static readonly string DrefesEventGradeId = "drefes_event_grade_id";
	}
}
