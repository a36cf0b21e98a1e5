/*
 * Queries the current quest with no parameters. The reply is read as an EmptyResponse, so no data
 * is taken from it.
 */
using System.Collections.Generic;

public class QuestCurrentRequest : ServerRequest
{

    public override string RequestPath => "/quests/current";


    public override Dictionary<string, object> CreateQueryDictionary() => null;


    public override ServerResponse CreateResponse() => new EmptyResponse();
}
