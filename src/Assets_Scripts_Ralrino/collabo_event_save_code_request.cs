/*
 * Saves an app code for a collabo event by POST. The event id goes into the path and the code
 * string is passed unchanged as the only parameter.
 */
using System.Collections.Generic;

public class CollaboEventSaveCodeRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string CollaboAppCode = "collabo_app_code";
    }

    int id;
    string collaboAppCode;

    public CollaboEventSaveCodeRequest(int id, string collaboAppCode)
    {
        this.id = id;
        // Not checked here, so a null code is stored as a null value under "collabo_app_code",
        // which Dictionary allows.
        this.collaboAppCode = collaboAppCode;
    }

    public override string RequestPath
    {
        get
        {
            // For id 9 the path becomes "/collabo_events/9/save_code".
            return string.Format("/collabo_events/{0}/save_code", id.ToString());
        }
    }

    public override MethodType MethodType
    {
        get
        {
            return MethodType.POST;
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>()
        {
            { ValueKey.CollaboAppCode, collaboAppCode }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventSaveCodeResponse();
    }
}
