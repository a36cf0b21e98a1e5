/*
 * Posts the release of one node on a road, sending the road id, the node id and a coin flag. The
 * road id also fills the path.
 */
using System.Collections.Generic;

public class RoadReleaseRequest : ServerRequest
{
	private int ID, nodeID;
	private bool useCoin;

	/// <summary>
	/// useCoin is false when the caller omits it.
	/// </summary>
	public RoadReleaseRequest(int ID, int nodeID, bool useCoin = false )
	{
		this.ID = ID;
		this.nodeID = nodeID;
		this.useCoin = useCoin;
	}

	public override MethodType MethodType {
		get {
			return MethodType.POST;
		}
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("user/roads/{0}/release", ID);
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// useCoin is sent as lowercase text, so true becomes "true" rather than "True".
		return new Dictionary<string, object> {
			{ ValueKey.ID, ID },
			{ ValueKey.NodeID, nodeID },
			{ ValueKey.UseCoin, useCoin.ToString().ToLower() }
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new RoadReleaseResponse();
	}

	private class ValueKey
	{
		public static readonly string ID = "id";
		public static readonly string NodeID = "node_id";
        public static readonly string UseCoin = "use_coin";
	}
}
