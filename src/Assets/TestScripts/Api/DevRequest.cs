using System.Collections.Generic;

/// <summary>
/// Dev Request
/// </summary>
public class DevRequest : ServerRequest
{

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DevRequest () : base ()
    {
    }

    /// <summary>
    /// path
    /// </summary>
    public override string RequestPath
    {
        // No MethodType override is given, so the base default method applies.
        get { return "/dev/index"; }
    }
    private class ValueKey
    {
    }

    /// <summary>
    /// クエリを作る
    /// </summary>
    /// <returns></returns>
    override public Dictionary<string, object> CreateQueryDictionary()
    {
        // This request sends no query, and null is returned rather than an empty dictionary.
        return null;
    }

    /// <summary>
    /// レスポンス
    /// </summary>
    /// <returns></returns>
    override public ServerResponse CreateResponse()
    {
        return new DevResponse();
    }
}
