/*
 * Posts one management action made of a management id, an activity id and a card id, plus an
 * optional list of item ids. The reply is read as an EmptyResponse, so no data is taken from it.
 */
using System.Collections.Generic;

public class ManagementExecuteRequest : ServerRequest
{
    private int managementId;
    private int activityId;
    private int cardId;
    /// <summary>
    /// Public and not set by the constructor, so callers assign it after construction when items
    /// apply.
    /// </summary>
    public List<int> EffectiveItemIds;

    public ManagementExecuteRequest(int managementId, int activityId, int cardId)
    {
        this.managementId = managementId;
        this.activityId = activityId;
        this.cardId = cardId;
    }

    public override string RequestPath => "/management/execute";

    public override MethodType MethodType => MethodType.POST;

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        // The three ids are always sent, each as a string.
        dictionary.Add(ValueKey.ManagementId, managementId.ToString());
        dictionary.Add(ValueKey.ActivityId, activityId.ToString());
        dictionary.Add(ValueKey.CardId, cardId.ToString());

        // A null or empty list leaves the key out. A list such as {4, 9} is added as the List
        // object itself under the key ending in "[]".
        if (!ListUtil.IsNullOrEmpty(this.EffectiveItemIds))
        {
            dictionary.Add(ValueKey.EffectiveItemIds, this.EffectiveItemIds);
        }

        return dictionary;
    }

    public override ServerResponse CreateResponse() => new EmptyResponse();

    private class ValueKey
    {
        public static readonly string ManagementId = "management_id";
        public static readonly string ActivityId = "activity_id";
        public static readonly string CardId = "card_id";
        /// <summary>
        /// The trailing "[]" in this key marks the value as a list of ids.
        /// </summary>
        public static readonly string EffectiveItemIds = "effective_item_ids[]";
    }
}
