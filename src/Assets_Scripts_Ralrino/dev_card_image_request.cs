/*
 * Asks a dev endpoint for a card image. It sends the card id and the evolution flag as a boxed int
 * and a boxed bool, not as strings. The path is fixed and the method comes from ServerRequest.
 */
using System.Collections.Generic;

public class DevCardImageRequest : ServerRequest {

    private class ValueKey {
        public static readonly string CardId = "card_id";
        public static readonly string Evolution = "evolution";
    }

    int cardId;
    /// <summary>
    /// Sent as a bool under the "evolution" key; whether it is true or false does not change the
    /// path.
    /// </summary>
    bool evolution;

    public DevCardImageRequest(int cardId, bool evolution) {
        this.cardId = cardId;
        this.evolution = evolution;
    }

    public override string RequestPath {
        get { return "/dev/card_image"; }
    }

    public override Dictionary<string, object> CreateQueryDictionary() {
    return new Dictionary<string,object>() 
    {
        {ValueKey.CardId, this.cardId},
        {ValueKey.Evolution, this.evolution},
    };
    }

    public override ServerResponse CreateResponse() {
        return new DevCardImageResponse();
    }
}
