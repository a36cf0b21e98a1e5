/*
 * Builds the call that runs a gacha draw, with the gacha id placed in the path and repeated in the
 * query. CreateQueryDictionary always sends the id, the execute count and a token made when the
 * instance is created. Each optional value is added only when it differs from its unset default.
 * CreateResponse pairs the call with a fresh GachaResultResponse.
 */
using System.Collections.Generic;

public class GachaResultRequest : ServerRequest
{
    private int gachaId;
    private int characterId;
    private int cardId;
    private int gachaGroupId;
    /// <summary>
    /// The constructor always assigns this field, so the initializer of 1 only matches the
    /// constructor's own default.
    /// </summary>
    private int executeCount = 1;
    private string token;
    private string referenceControllerName;
    private int useTicketId;
    private string timeLimit;

    public GachaResultRequest(int gachaId, int executeCount = 1, int characterId = 0, int cardId = 0, int gachaGroupId = 0, string referenceControllerName = null, string timeLimit = null, int useTicketId = 0)
    {
        this.gachaId = gachaId;
        this.executeCount = executeCount;
        this.characterId = characterId;
        this.cardId = cardId;
        this.gachaGroupId = gachaGroupId;
        // The token is made once per instance, so repeated calls to CreateQueryDictionary on one
        // object send the same token, while every new request object gets a different one.
        this.token = System.Guid.NewGuid().ToString();
        this.referenceControllerName = referenceControllerName;
        this.useTicketId = useTicketId;
        this.timeLimit = timeLimit;
    }

    public override string RequestPath => string.Format("gachas/{0}/execute", this.gachaId);

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The id and count are sent as strings, while the optional ids below are added as boxed
        // ints.
        parameters.Add(ValueKey.ID, gachaId.ToString());
        parameters.Add(ValueKey.ExecuteCount, executeCount.ToString());
        // Zero means "not given". For example, useTicketId 0 leaves use_ticket_id out entirely,
        // while 7 sends it.
        if (this.useTicketId != 0)
        {
            parameters.Add(ValueKey.UseTicketId, this.useTicketId);
        }
        parameters.Add(ValueKey.Token, token);
        if (characterId != 0)
        {
            parameters.Add(ValueKey.CharacterId, characterId);
        }
        if (cardId != 0)
        {
            parameters.Add(ValueKey.CardId, cardId);
        }
        if (gachaGroupId != 0)
        {
            parameters.Add(ValueKey.GachaGroupId, gachaGroupId);
        }
        // Both null and empty strings are left out here, but timeLimit below is skipped only on
        // null, so an empty timeLimit is still sent.
        if (!string.IsNullOrEmpty(referenceControllerName))
        {
            parameters.Add(ValueKey.ReferenceControllerName, referenceControllerName);
        }
        if (timeLimit != null)
        {
            parameters.Add(ValueKey.TimeLimit, timeLimit);
        }
        return parameters;
    }

    public override ServerResponse CreateResponse() => new GachaResultResponse();

    private class ValueKey
    {
        public static readonly string ID = "id";
        public static readonly string ExecuteCount = "execute_count";
        public static readonly string UseTicketId = "use_ticket_id";
        public static readonly string CharacterId = "character_id";
        public static readonly string CardId = "card_id";
        public static readonly string GachaGroupId = "gacha_group_id";
        public static readonly string Token = "token";
        /// <summary>
        /// The reference controller name goes to the server under the short key "ref".
        /// </summary>
        public static readonly string ReferenceControllerName = "ref";
        public static readonly string TimeLimit = "time_limit";
    }
}
