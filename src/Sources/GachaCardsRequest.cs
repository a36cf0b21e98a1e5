/*
 * Lists the cards of one gacha, formatting its id into the path and sending the rarity type id as
 * an int parameter. LazyAssetCodeKeys is passed to the GachaCardsResponse when CreateResponse
 * runs, so it needs to be assigned before that call.
 */
using System.Collections.Generic;

public class GachaCardsRequest : ServerRequest
{
    private int id = 0;
    private int rareTypeId = 0;
    public IEnumerable<string> LazyAssetCodeKeys;
    public GachaCardsRequest(int id, int rareTypeId)
    {
        this.id = id;
        this.rareTypeId = rareTypeId;
    }
    public override string RequestPath
    {
        get
        {
            return string.Format("gachas/{0}/cards", id);
        }
    }
    public List<string> CardAssetCodeKeys
    {
        set;
        get;
    }

    private class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string RareTypeId = "rare_type_id";
    }
    public override Dictionary<string, object> CreateQueryDictionary()
    {
        return new Dictionary<string, object>
        {
            {ValueKey.RareTypeId,this.rareTypeId }
        };
    }
    public override ServerResponse CreateResponse()
    {
        return new GachaCardsResponse() { LazyAssetCodeKeys = LazyAssetCodeKeys };
    }
}
