/*
 * Tracks a user's progress on a road board whose nodes link to up to two children each, and
 * releases nodes through a server request. Initialize indexes the board's nodes, builds a
 * child-to-parents map from each node's optional child IDs, and seeds every node as Unlocked
 * before applying the user's saved states. It must run before any other method, because they all
 * read these maps. A node can be released when it is Unlocked, is reachable from a Released parent
 * or has no parent, and its item or coin cost is covered. After a release, the server response
 * replaces the board, card, road and jewel data and merges in the new node states.
 */
using System.Collections.Generic;
using GameKit;

public class RoadManager
{
    private UserCard userCard;

    private RoadBoard board;

    public RoadBoard Board
    {
        get
        {
            return this.board;
        }
    }

    private UserRoad userRoad;
    public UserRoad UserRoad
    {
        get
        {
            return this.userRoad;
        }
    }

    private UserJewel userJewel;

    /// <summary>
    /// Maps node ID to node and is filled in Initialize. An ID missing from this map makes
    /// GetNodeDetail return null and makes both release methods do nothing.
    /// </summary>
    private Dictionary<int, RoadNode> nodeMap;

    /// <summary>
    /// Reverses the child links: each child node ID maps to the IDs of every node that lists it as
    /// Child1Id or Child2Id.
    /// </summary>
    private Dictionary<int, List<int>> parentNodeIDMap;

    private Dictionary<int, RoadNodeState> nodeStateMap;

    /// <summary>
    /// Produce points are stored under this key in the map from GetRoadItemMap, in the same map as
    /// the jewel counts, so a node's cost map can charge them like any other item.
    /// </summary>
    public static readonly int ProducePointForRoadCostKey = 0;

    public void Initialize(RoadDetailResponse response, System.Action<UserCard, RoadBoard, UserRoad> onLoad)
    {
        this.userCard = response.UserCard;
        this.board = response.Road;
        this.userRoad = response.UserRoad;
        this.userJewel = response.UserJewel;

        this.nodeMap = new Dictionary<int, RoadNode>();
        this.parentNodeIDMap = new Dictionary<int, List<int>>();
        this.nodeStateMap = new Dictionary<int, RoadNodeState>();
        foreach (var node in board.NodeList)
        {
            var nodeID = node.ID;
            this.nodeMap.Add(nodeID, node);

            if (node.Child1Id != null)
            {
                this.addParent(nodeID, node.Child1Id.Value);
            }

            if (node.Child2Id != null)
            {
                this.addParent(nodeID, node.Child2Id.Value);
            }

            // Every node starts Unlocked, and only the user's road states below change that.
            this.nodeStateMap.Add(nodeID, RoadNodeState.Unlocked);
        }

        foreach (var nodeStateSet in this.userRoad.NodeStateMap)
        {
            // Saved states for IDs that are not on the board are skipped, so Initialize gives
            // states only to the board's nodes.
            if (!this.nodeStateMap.ContainsKey(nodeStateSet.Key))
            {
                continue;
            }

            this.nodeStateMap[nodeStateSet.Key] = nodeStateSet.Value;
        }

        onLoad(this.userCard, this.board, this.userRoad);
    }

    public RoadNodeDetail GetNodeDetail(int nodeID)
    {
        var detail = new RoadNodeDetail();
        // An unknown ID returns null instead of a partly filled detail.
        if (!this.nodeMap.ContainsKey(nodeID))
        {
            return null;
        }

        detail.node = nodeMap[nodeID];
        detail.state = nodeStateMap[nodeID];
        detail.isNextNode = this.isNextNode(nodeID);
        detail.isCostSufficient = this.isCostSufficient(nodeID);
        // A node is available only if all three checks hold. Coin release is not part of this
        // test.
        detail.available = detail.state == RoadNodeState.Unlocked && detail.isNextNode && detail.isCostSufficient;
        detail.roadItemMap = this.GetRoadItemMap();

        detail.userCoin = GameKit.Service<UserService>.SharedInstance.User.Coin;
        detail.userCard = this.userCard;

        return detail;
    }

    public List<int> GetCandidateNodeIDs()
    {
        var candidateNodeIDs = new List<int>();
        foreach (var nodeStateSet in this.nodeStateMap)
        {
            if (nodeStateSet.Value != RoadNodeState.Unlocked)
            {
                continue;
            }

            if (!this.isNextNode(nodeStateSet.Key))
            {
                continue;
            }

            candidateNodeIDs.Add(nodeStateSet.Key);
        }

        return candidateNodeIDs;
    }

    /// <summary>
    /// When any check fails, this returns without calling onComplete, so the caller gets no
    /// callback.
    /// </summary>
    public void ReleaseNode(int nodeID, System.Action<RoadUpdateResult> onComplete)
    {
        if (!this.nodeMap.ContainsKey(nodeID))
        {
            return;
        }

        if (this.nodeStateMap[nodeID] != RoadNodeState.Unlocked)
        {
            return;
        }

        if (!this.isNextNode(nodeID))
        {
            return;
        }

        if (!this.isCostSufficient(nodeID))
        {
            return;
        }

        this.ReleaseNodeCore(nodeID, false, onComplete);
    }

    /// <summary>
    /// Uses the same checks as ReleaseNode, except that the user's coins are compared with the
    /// node's CoinCost in place of the item cost check.
    /// </summary>
    public void CoinReleaseNode(int nodeID, System.Action<RoadUpdateResult> onComplete)
    {
        if (!this.nodeMap.ContainsKey(nodeID))
        {
            return;
        }

        if (this.nodeStateMap[nodeID] != RoadNodeState.Unlocked)
        {
            return;
        }

        if (!this.isNextNode(nodeID))
        {
            return;
        }

        if (!this.canReleaseByCoin(nodeID))
        {
            return;
        }

        this.ReleaseNodeCore(nodeID, true, onComplete);
    }

    private void ReleaseNodeCore(int nodeID, bool isUseCoin, System.Action<RoadUpdateResult> onComplete)
    {
        var request = new RoadReleaseRequest(this.userCard.CardId, nodeID, isUseCoin);
        // Local state changes only inside this callback, that is, after the server has answered.
        AppApplication.RootController.CommunicateServer(request, (_response) => {
            var response = (RoadReleaseResponse)_response;
            this.board = response.Road;
            this.userCard = response.UserCard;
            this.userRoad = response.UserRoad;
            this.userJewel = response.UserJewel;
            // Node states are merged rather than replaced: IDs missing from the response keep
            // their old state, and new IDs are added.
            foreach (var nodeStateSet in response.UserRoad.NodeStateMap)
            {
                this.nodeStateMap[nodeStateSet.Key] = nodeStateSet.Value;
            }

            var result = new RoadUpdateResult();
            result.userCard = response.UserCard;
            result.board = response.Road;
            result.userRoad = response.UserRoad;
            // Candidates are computed after the merge, so they already reflect the node that was
            // just released.
            result.candidateNodeIDs = this.GetCandidateNodeIDs();
            result.assetDictionary = response.AssetDictionary;
            if (response.ReleasedNodeId != null)
            {
                result.releasedNodeID = response.ReleasedNodeId;
            }
            result.releasedContent = response.ReleasedContent;
            onComplete(result);
            return;
        });
    }

    /// <summary>
    /// Adds the parent to the child's list, creating the list the first time that child is seen.
    /// </summary>
    private void addParent(int parentID, int childID)
    {
        if (!this.parentNodeIDMap.ContainsKey(childID))
        {
            this.parentNodeIDMap.Add(childID, new List<int>());
        }

        this.parentNodeIDMap[childID].Add(parentID);
    }

    /// <summary>
    /// A node with no recorded parent is always reachable. Otherwise it is reachable if at least
    /// one parent is Released. For example, with parents A Released and B Unlocked, TrueForAll(not
    /// Released) is false, and the negation gives true.
    /// </summary>
    private bool isNextNode(int nodeID)
    {
        if (this.parentNodeIDMap.ContainsKey(nodeID) && 0 < this.parentNodeIDMap[nodeID].Count)
        {
            return !this.parentNodeIDMap[nodeID].TrueForAll((int parentID) => {
                return this.nodeStateMap[parentID] != RoadNodeState.Released;
            });
        }

        return true;
    }

    /// <summary>
    /// Each entry in the node's JewelCostMap must not exceed the user's count, and an item the user
    /// lacks counts as 0. For example, a cost of {0: 100} with 80 produce points returns false. An
    /// empty cost map returns true.
    /// </summary>
    private bool isCostSufficient(int nodeID)
    {
        var itemMap = this.GetRoadItemMap();
        foreach (var itemSet in this.nodeMap[nodeID].JewelCostMap)
        {
            var count = itemMap.ContainsKey(itemSet.Key) ? itemMap[itemSet.Key] : 0;
            if (itemSet.Value <= count)
            {
                continue;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// The map is rebuilt on every call from the user's current produce points and this manager's
    /// jewel data, so it is never stale within one call.
    /// </summary>
    public Dictionary<int, int> GetRoadItemMap()
    {
        var userService = GameKit.Service<UserService>.SharedInstance;
        var itemMap = new Dictionary<int, int>();
        var user = userService.User;

        itemMap[ProducePointForRoadCostKey] = user.ProducePoint;

        foreach (var key in Jewel.RoadKeys)
        {
            // CountMap is keyed by the string form of the jewel key. A missing entry becomes 0, so
            // every road key is always present in the result.
            itemMap[key] = this.userJewel.CountMap.ContainsKey(key.ToString()) ? this.userJewel.CountMap[key.ToString()] : 0;
        }

        return itemMap;
    }

    /// <summary>
    /// A node without a CoinCost can never be released with coins. Otherwise the user's coins must
    /// be at least the cost, so an equal amount is enough.
    /// </summary>
    private bool canReleaseByCoin(int nodeID)
    {
        if (this.nodeMap[nodeID].CoinCost == null)
        {
            return false;
        }

        var user = GameKit.Service<UserService>.SharedInstance.User;

        return user.Coin >= this.nodeMap[nodeID].CoinCost.Value;
    }
}
