/*
 * Claims presents in one of two modes, chosen by whether an id was given: a single present by id,
 * or a whole page with a receive type. Both modes carry the force flag. The reply is read as a
 * PresentReceiveResponse.
 */
using System.Collections.Generic;

public class PresentReceiveRequest : ServerRequest
{
    public string id;
    public int page;
    public bool force;
    /// <summary>
    /// Public and not set by either constructor. It is only sent in page mode, as its int value.
    /// </summary>
    public Present.ReceiveType receiveType;

    /// <summary>
    /// This constructor leaves id null, which selects page mode below.
    /// </summary>
    public PresentReceiveRequest(int page, bool force = false)
    {
        this.page = page;
        this.force = force;
    }

    /// <summary>
    /// This constructor leaves page at 0, which is ignored when id is non-empty.
    /// </summary>
    public PresentReceiveRequest(string id, bool force = false)
    {
        this.id = id;
        this.force = force;
    }

    public override string RequestPath => "/user/presents/receive";

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        // The mode is chosen by id. new PresentReceiveRequest(2) sends page 2, force and
        // receive_type_id, while new PresentReceiveRequest("a1") sends only id and force. An empty
        // string id also falls into page mode, with page 0.
        if (string.IsNullOrEmpty(this.id))
        {
            return new Dictionary<string, object>()
            {
                {
                    ValueKey.Page,
                    (object) this.page
                },
                {
                    ValueKey.Force,
                    (object) this.force
                },
                {
                    ValueKey.ReceiveTypeId,
                    (object) (int) this.receiveType
                }
            };
        }
        return new Dictionary<string, object>()
        {
            {
                ValueKey.Id,
                (object) this.id
            },
            {
                ValueKey.Force,
                (object) this.force
            }
        };
    }

    public override ServerResponse CreateResponse() => new PresentReceiveResponse();

    private static class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string Page = "page";
        public static readonly string Force = "force";
        public static readonly string ReceiveTypeId = "receive_type_id";
    }
}
