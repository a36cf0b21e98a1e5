using System.Collections.Generic;


/// <summary>
///Maintenance
/// </summary>
public class MaintenanceRequest : ServerRequest
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MaintenanceRequest () : base ()
    {
    }

    /// <summary>
    /// path
    /// </summary>
    public override string RequestPath
    {
        // No MethodType override is given, so the base default method applies.
        get { return "/dev/maintenance.mpac"; }
    }

    /// <summary>
    /// クエリを作る
    /// </summary>
    /// <returns></returns>
    public override Dictionary<string, object> CreateQueryDictionary ()
    {
        // The dictionary is empty, so no parameters are sent.
        var dic = new Dictionary<string, object> ();
 
        return dic;
    }

    /// <summary>
    /// レスポンス
    /// </summary>
    public override ServerResponse CreateResponse ()
    {
        return new MyPageResponse ();
    }
}
