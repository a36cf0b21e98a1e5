/*
 * Requests "downloadlist.mpac" with an empty parameter dictionary rather than null, and reads the
 * reply into DownloadListResponse.
 */
using System.Collections.Generic;

public class DownloadListRequest : ServerRequest
{

    public DownloadListRequest()
    {
    }

    public override string RequestPath
    {
        get { return "downloadlist.mpac"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string,object>();
    }

    public override ServerResponse CreateResponse()
    {
        return new DownloadListResponse();
    }
}
