/*
 * Maps the result of releasing a road node: the board, card, user road progress, jewel, released
 * content and the optional id of the released node.
 */
using System.Collections;
using System.Collections.Generic;

public class RoadReleaseResponse : ServerResponse
{
	#region property

	public RoadBoard Road { get; private set; }
	public UserCard UserCard { get; private set; }
	public UserRoad UserRoad { get; private set; }
	/// <summary>
	/// Nullable; it is null when the response lacks released_node_id.
	/// </summary>
	public int? ReleasedNodeId { get; private set; }
	public UserJewel UserJewel { get; private set; }
	public Content ReleasedContent { get; private set; }

	#endregion

	#region initialize

	#region key

	class ValueKey
	{
		public static readonly string Road = "road";
		public static readonly string UserCard = "user_card";
		public static readonly string UserRoad = "user_road";
		public static readonly string ReleasedNodeId = "released_node_id";
		public static readonly string UserJewel = "user_jewel";
		public static readonly string ReleasedContent = "released_content";
	}

	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.Road = dictionary.ConvertToEntity<RoadBoard>(ValueKey.Road);
		this.UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
		this.UserRoad = dictionary.ConvertToEntity<UserRoad>(ValueKey.UserRoad);
		this.UserJewel = dictionary.ConvertToEntity<UserJewel>(ValueKey.UserJewel);
		// IsContains guards the read, so an absent key gives null while a value of 5 gives 5.
		// Unlike RoadDetailResponse, no start node is inserted here.
		this.ReleasedNodeId = dictionary.IsContains(ValueKey.ReleasedNodeId) ? dictionary.Value<int>(ValueKey.ReleasedNodeId) : (int?)null;
		this.ReleasedContent = dictionary.ConvertToEntity<Content>(ValueKey.ReleasedContent);
	}

	#endregion
}
