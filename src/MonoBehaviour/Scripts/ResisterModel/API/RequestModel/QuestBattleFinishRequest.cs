/*
 * Posts the end of a quest battle with the number of wins, and pairs the call with a
 * QuestBattleFinishResponse.
 */
using System.Collections.Generic;

public class QuestBattleFinishRequest : ServerRequest
{
    private int winsCount;
    public QuestBattleFinishRequest (int winsCount)
    {
        this.winsCount = winsCount;
    }

    public override string RequestPath => "/quest/battles/finish";

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// The win count is sent as a boxed int exactly as passed; no range is checked, so zero or a
    /// negative count goes through unchanged.
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary() => new Dictionary<string, object> {
        {
            QuestBattleFinishRequest.ValueKey.WinsCount,
            this.winsCount
        }
    };

    public override ServerResponse CreateResponse() => new QuestBattleFinishResponse();

    private class ValueKey
    {
        public static readonly string WinsCount = "wins_count";
    }
}
