/*
 * Fetches details of one gacha, with its id in the path. The group id is sent only when it is
 * nonzero, while the CardAssetCodeKeys list is always sent under the array-style key
 * card_asset_code_keys[]. LazyAssetCodeKeys is copied into the GachaDetailResponse when
 * CreateResponse runs.
 */
using System.Collections.Generic;

public class GachaDetailRequest : ServerRequest
{
    private int id = 0;
    private int gachaGroupId = 0;
    public IEnumerable<string> LazyAssetCodeKeys;
    public GachaDetailRequest(int id, int gachaGroupId = 0)
    {
        this.id = id;
        this.gachaGroupId = gachaGroupId;
    }
    public List<string> CardAssetCodeKeys
    {
        set;
        get;
    }
    public override string RequestPath
    {
        get
        {
            return string.Format("gachas/{0}", id);
        }
    }
    private static class ValueKey
    {
        public static readonly string ID = "id";
        public static readonly string GachaGroupId = "gacha_group_id";
        public static readonly string CardAssetCodeKeys = "card_asset_code_keys[]";
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        var dictionary = new Dictionary<string, object>();
        if (gachaGroupId != 0)
        {
            dictionary.Add(ValueKey.GachaGroupId, gachaGroupId);
        }
        // This entry is added even when CardAssetCodeKeys was never set, in which case its value
        // is null.
        dictionary.Add(ValueKey.CardAssetCodeKeys, CardAssetCodeKeys);
        return dictionary;
    }
    public override ServerResponse CreateResponse()
    {
        return new GachaDetailResponse() { LazyAssetCodeKeys = LazyAssetCodeKeys };
    }
}
