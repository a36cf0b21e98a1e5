/*
 * Starts a training game, sending the item count as a string under "item_count". It does not
 * override MethodType, so ServerRequest decides the HTTP method. The finish request also sends
 * tap_count, but this one sends only the item count.
 */
using System.Collections.Generic;

public class CollaboEventYowapedaTrainingGameStartRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string ItemCount = "item_count";
    }

    int itemCount;

    public CollaboEventYowapedaTrainingGameStartRequest(int itemCount)
    {
        this.itemCount = itemCount;
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/training_game_start";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        // An item count of 1 is sent as "1".
        return new Dictionary<string, object>()
        {
            { ValueKey.ItemCount, itemCount.ToString() }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaTrainingGameStartResponse();
    }
}
