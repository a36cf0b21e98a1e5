/*
 * Reports the end of a training game by POST. It sends the item count and the tap count, both
 * converted to strings under "item_count" and "tap_count". For example, 2 items and 130 taps
 * become "2" and "130".
 */
using System.Collections.Generic;

public class CollaboEventYowapedaTrainingGameFinishRequest : ServerRequest
{
    private class ValueKey
    {
        public static readonly string ItemCount = "item_count";
        public static readonly string TapCount = "tap_count";
    }

    /// <summary>
    /// Both counts are set once in the constructor and passed through without checks, so zero or
    /// negative values are sent as given.
    /// </summary>
    int itemCount;
    int tapCount;

    public CollaboEventYowapedaTrainingGameFinishRequest(int itemCount, int tapCount)
    {
        this.itemCount = itemCount;
        this.tapCount = tapCount;
    }

    public override string RequestPath
    {
        get
        {
            return "/collabo_event_yowapeda/training_game_finish";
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
            { ValueKey.ItemCount, itemCount.ToString() },
            { ValueKey.TapCount, tapCount.ToString() }
        };
    }

    public override ServerResponse CreateResponse()
    {
        return new CollaboEventYowapedaTrainingGameFinishResponse();
    }
}
