/// <summary>
/// ガチャ情報を取得するAPIのレスポンス用API
/// </summary>
public class GachaInfoResponse : ServerResponse
{
    /// <summary>
    /// Assigned only by AfterInitialize from the "gacha" entry; the private setter keeps it
    /// read-only to callers.
    /// </summary>
    public Gacha Gacha { get; private set; }
    
    class ValueKey
    {
        public static readonly string GachaKey = "gacha";
    }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        Gacha = dictionary.ConvertToEntity<Gacha>(ValueKey.GachaKey);
    }
}
