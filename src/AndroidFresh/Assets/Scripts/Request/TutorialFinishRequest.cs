/*
 * Server request to "/tutorial/finish" that sends no query parameters and parses its reply as
 * TutorialFinishResponse; its ValueKey class holds no keys.
 */
using System.Collections.Generic;

public class TutorialFinishRequest : ServerRequest
{
    private class ValueKey
    {
    }

    public TutorialFinishRequest()
    {
    }


    public override string RequestPath
    {
        get
        {
            return "/tutorial/finish";
        }
    }


    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return null;
    }

    public override ServerResponse CreateResponse()
    {
        return new TutorialFinishResponse();
    }
}
