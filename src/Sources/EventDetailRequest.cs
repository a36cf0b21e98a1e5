/*
 * Fetches one normal event's details. The id is placed both as the last segment passed to
 * UrlUtil.Combine and as the string parameter id, so id 4 also yields id="4".
 */
using System.Collections.Generic;

public class EventDetailRequest : ServerRequest
{
    private int id = 1;
    public EventDetailRequest(int id)
    {
        this.id = id;
    }

    public override string RequestPath
    {
        get
        {
            return UrlUtil.Combine("/event/normal/", id.ToString());
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary.Add(ValueKey.Id, id.ToString());
        return dictionary;
    }

    public override ServerResponse CreateResponse()
    {
        return new EventDetailResponse();
    }

    private class ValueKey
    {
        public static readonly string Id = "id";
    }
}
