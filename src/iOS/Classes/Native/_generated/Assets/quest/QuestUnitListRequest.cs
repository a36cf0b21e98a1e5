/// <summary>
/// Points BaseUnitListRequest at quest/units and parses the reply as a QuestUnitListResponse.
/// </summary>
public class QuestUnitListRequest : BaseUnitListRequest
{
	public override string RequestPath
	{
		get
		{
			return "quest/units";
		}
	}

	public override ServerResponse CreateResponse()
	{
		return new QuestUnitListResponse();
	}
}
