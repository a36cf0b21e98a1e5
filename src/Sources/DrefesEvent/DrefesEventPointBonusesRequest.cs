/*
 * Lists the point bonuses of one drefes event. The event id goes in the path and the page is
 * always in the query. The grade id is added only when one was given, so callers can either ask
 * for one grade or leave the grade out.
 */
using System.Collections.Generic;

public class DrefesEventPointBonusesRequest : ServerRequest
{
	private int page = 0;
	private int? drefesEventGradeId = null;
	private int id = 1;
	public DrefesEventPointBonusesRequest(int id, int page = 0, int? drefesEventGradeId = null)
	{
		this.id = id;
		this.page = page;
		this.drefesEventGradeId = drefesEventGradeId;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/drefes/events/", id.ToString() + "/point_bonuses");
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>
		{
			{
				DrefesEventPointBonusesRequest.ValueKey.Page,
				this.page.ToString()
			}
		};
		if (this.drefesEventGradeId != null)
		{
			// The grade id goes in as an int through Value while page is a string. For example,
			// page 3 with grade 2 gives page="3" and drefes_event_grade_id=2.
			dictionary.Add(DrefesEventPointBonusesRequest.ValueKey.DrefesEventGradeId, this.drefesEventGradeId.Value);
		}
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new DrefesEventPointBonusesResponse();
	}

	public static class ValueKey
	{
		public static readonly string DrefesEventGradeId = "drefes_event_grade_id";

		public static readonly string Page = "page";
	}
}
