/*
 * Loads a road board and the user's progress on it, then prepends a generated start node. Callers
 * therefore see the start node first in NodeList with state Released.
 */
using System.Collections;
using System.Collections.Generic;

public class RoadDetailResponse : ServerResponse
{
	#region property

	public RoadBoard Road { get; private set; }
	public UserCard UserCard { get; private set; }
	public UserRoad UserRoad { get; private set; }
	public UserJewel UserJewel { get; private set; }

	#endregion

	#region initialize

	#region key

	class ValueKey
	{
		public static readonly string Road = "road";
		public static readonly string UserCard = "user_card";
		public static readonly string UserRoad = "user_road";
		public static readonly string UserJewel = "user_jewel";
	}

	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.Road = dictionary.ConvertToEntity<RoadBoard>(ValueKey.Road);
		this.UserRoad = dictionary.ConvertToEntity<UserRoad>(ValueKey.UserRoad);

		// Road and UserRoad must be converted before this point. The start node goes in at index
		// 0, and its state is set to Released before the card and jewel are read.
		var startNode = RoadNode.CreateStartNode();
		this.Road.NodeList.Insert(0, startNode);
		this.UserRoad.NodeStateMap[startNode.ID] = RoadNodeState.Released;

		this.UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.UserCard);
		this.UserJewel = dictionary.ConvertToEntity<UserJewel>(ValueKey.UserJewel);
	}

	#endregion
}
