/*
 * Parses the full asset list reply by converting the "assets" entry into a list of Asset objects,
 * which callers can also replace through the public setter.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// 全アセット一覧レスポンス
/// </summary>
public class AllAssetsResponse : ServerResponse
{
    private class ValueKey {
        public static readonly string Assets = "assets";
    }

    public List<Asset> Assets{ get; set;}

    /// <summary>
    /// constructor
    /// </summary>

    public AllAssetsResponse() : 
        base()
    {
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.Assets = dictionary.ConvertToEntityList<Asset>(ValueKey.Assets);
    }
}
