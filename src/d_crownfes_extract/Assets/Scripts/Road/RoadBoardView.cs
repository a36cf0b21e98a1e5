/*
 * Builds a scrollable road board of node and path views from a board definition and the user's
 * per-node states, and keeps a character icon on the last released node. Initialize creates views
 * only for visible nodes, links each to its visible children with path views, and sets each path's
 * look from its child node's state. UpdateBoard applies states from a later result, plays the
 * release on the newly released node and its incoming paths, and moves the icon. Begin scrolls
 * using the node position saved by Initialize, so Initialize must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using UniRx;

public class RoadBoardView : PlainView
{
	[SerializeField]
	private RoadNodeView nodePrefab;
	[SerializeField]
	private RoadPathView pathPrefab;
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private GameObject characterIcon;

	private Dictionary<int, RoadNodeView> nodeViewMap;
	private List<RoadPathView> pathViewList;
	private readonly Vector3 characterScale = new Vector3(0.35f, 0.35f, 1);
	private readonly Vector3 characterOffset = new Vector3(0, 30, 0);
	private Vector3 lastReleasedNodePosition;
	private MiniCharacterView characterView;
	private Action<int> onClickNode;

	public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Road/RoadBoardView"); } }

	public void Initialize(RoadBoard board, UserRoad userRoad, List<int> candidateNodeIDs, Action<int> onClickNode, UserCard userCard, Dictionary<string, Asset> assetDictionary)
	{
		nodeViewMap = new Dictionary<int, RoadNodeView>();
		pathViewList = new List<RoadPathView>();
		this.onClickNode = onClickNode;

		foreach(var node in board.NodeList)
		{
			// Nodes missing from the state map or Hidden get no view, so nodeViewMap holds only
			// visible nodes and every later lookup is limited to them.
			if(!userRoad.NodeStateMap.ContainsKey(node.ID) || userRoad.NodeStateMap[node.ID] == RoadNodeState.Hidden)
			{
				continue;
			}

			var nodeView = GameObjectUtil.CreateGameObject(nodePrefab.gameObject, scrollView.gameObject).GetComponent<RoadNodeView>();
			nodeView.Initialize(node, onClickNode);
			nodeViewMap.Add(node.ID, nodeView);

			// Setting State through the property makes the node view redraw for the user's state;
			// the view's Initialize leaves it Unlocked.
			nodeViewMap[node.ID].State = userRoad.NodeStateMap[node.ID];
		}

		foreach(var pair in nodeViewMap)
		{
			var nodeView = pair.Value;
			// A child id of null or 0 means no child, and a child without a view gets no path, so
			// every path has a view at both ends.
			if(nodeView.Node.Child1Id.HasValue && nodeView.Node.Child1Id != 0 && nodeViewMap.ContainsKey(nodeView.Node.Child1Id.Value))
			{
				CreatePath(nodeView, nodeView.Node.Child1Id.Value);
			}
			if(nodeView.Node.Child2Id.HasValue && nodeView.Node.Child2Id != 0 && nodeViewMap.ContainsKey(nodeView.Node.Child2Id.Value))
			{
				CreatePath(nodeView, nodeView.Node.Child2Id.Value);
			}
		}

		foreach(var path in pathViewList)
		{
			// A path takes its child node's state, e.g. a path leading into a Locked node is drawn
			// Locked.
			path.State = nodeViewMap[path.ChildNodeID].State;
		}

		SetCandidateNodes(candidateNodeIDs);
		// LastReleasedNodeId must have a view here and on the next line, or the dictionary lookup
		// throws KeyNotFoundException.
		SetCharacterPosition(userRoad.LastReleasedNodeId);

		lastReleasedNodePosition = nodeViewMap[userRoad.LastReleasedNodeId].transform.localPosition;

		var characterAssetBundle = new Dictionary<string, Asset>();
		// Only the card's mini character asset is handed to Ready; assetDictionary must contain
		// that code or the indexer throws.
		characterAssetBundle.Add(userCard.MiniCharacterAssetCode, assetDictionary[userCard.MiniCharacterAssetCode]);

		characterView = this.ParentController().AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.UILayerL2);
		GameObjectUtil.BelongToParentGameObject(characterView.SsMotionManager.gameObject, gameObject);

		characterView.SsMotionManager.Ready(characterAssetBundle, () =>
		{
			characterIcon.transform.localScale = characterScale;
			characterView.SsMotionManager.Show(userCard.MiniCharacterAssetCode, new Vector3(0,0,0), characterScale);
			characterView.PlayLoop(userCard.MiniCharacterAssetCode, MiniCharacterView.MotionType.Wait, 1, 0);
			// Once the asset is ready, the character is shown at the origin and bound to
			// characterIcon, so moving the icon in SetCharacterPosition moves the character.
			ComponentUtil.GetComponent<TransformBinder>(characterView.SsMotionManager.GetBaseObject(userCard.MiniCharacterAssetCode)).Bind(characterIcon);
		});
	}

	public void Begin()
	{
		scrollView.ResetPosition();
		// Shifting by the negative x of the last released node brings it toward the scroll origin;
		// RestrictWithinBounds then pulls the view back inside the scroll limits.
		scrollView.MoveRelative(new Vector3(-lastReleasedNodePosition.x, 0f, 0f));
		scrollView.RestrictWithinBounds(true);
	}

	private bool isPathReleased(RoadPathView pathView)
	{
		// True only when both ends of the path are Released.
		return nodeViewMap[pathView.ChildNodeID].State == RoadNodeState.Released && nodeViewMap[pathView.ParentNodeID].State == RoadNodeState.Released;
	}

	public void UpdateBoard(RoadUpdateResult result)
	{
		// Only nodes that already have a view are updated; a node that becomes visible after
		// Initialize gets no view here.
		foreach(var nodeID in nodeViewMap.Keys)
		{
			// Hidden or missing entries leave the view's current state unchanged.
			if(!result.userRoad.NodeStateMap.ContainsKey(nodeID) || result.userRoad.NodeStateMap[nodeID] == RoadNodeState.Hidden)
			{
				continue;
			}
			// The newly released node skips the setter so that Release below is the step that
			// marks it.
			if(result.releasedNodeID == nodeID)
			{
				continue;
			}
			nodeViewMap[nodeID].State = result.userRoad.NodeStateMap[nodeID];
		}

		if(result.releasedNodeID.HasValue)
		{
			nodeViewMap[result.releasedNodeID.Value].Release();
		}

		foreach(var pathView in pathViewList)
		{
			// A path into the newly released node is released only when its parent is Released
			// too; otherwise it keeps its old look, while all other paths follow their child's
			// state.
			if(result.releasedNodeID.HasValue && pathView.ChildNodeID == result.releasedNodeID.Value)
			{
				if(isPathReleased(pathView))
				{
					pathView.Release();
				}
			}
			else
			{
				pathView.State = nodeViewMap[pathView.ChildNodeID].State;
			}
		}

		SetCandidateNodes(result.candidateNodeIDs);
		SetCharacterPosition(result.userRoad.LastReleasedNodeId);
	}

	private void CreatePath(RoadNodeView parentNodeView, int childNodeID)
	{
		var childNodeView = nodeViewMap[childNodeID];
		var pathView = GameObjectUtil.CreateGameObject(pathPrefab.gameObject, scrollView.gameObject).GetComponent<RoadPathView>();
		pathView.Initialize(parentNodeView, childNodeView);
		pathViewList.Add(pathView);
	}

	private void SetCandidateNodes(List<int> nodeIDs)
	{
		foreach(var pair in nodeViewMap)
		{
			pair.Value.SetReleaseCandidateNode(nodeIDs.Contains(pair.Key));
		}
	}

	private void SetCharacterPosition(int nodeID)
	{
		// The icon sits 30 units above the node's local position.
		characterIcon.transform.localPosition = nodeViewMap[nodeID].transform.localPosition + characterOffset;
	}

	public RoadNodeView GetNodeView(int nodeID)
	{
		// Unknown or hidden ids yield null instead of throwing.
		if(!nodeViewMap.ContainsKey(nodeID))
		{
			return null;
		}
		return nodeViewMap[nodeID];
	}
}
