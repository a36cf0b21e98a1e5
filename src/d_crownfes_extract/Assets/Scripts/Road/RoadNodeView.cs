/*
 * One node on the road board: it positions itself from the node's depth and lane, chooses its
 * sprite variant, shows labels and overlays for its state, and forwards taps as node ids. The
 * State setter redraws through UpdateView, while Release only marks the node released and shows
 * its mark. Node id 0 is special: it is always Released, ignores taps and shows no released mark.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RoadNodeView : MonoBehaviour
{
	/// <summary>
	/// Maps a node's Position (lanes 1 to 5) to its local y, with lane 3 at 0; any other Position
	/// makes Initialize throw.
	/// </summary>
	public static readonly Dictionary<int, float> NodePositions = new Dictionary<int, float>()
	{
		{1, 210f },
		{2, 114f },
		{3, 0f },
		{4, -114f },
		{5, -210f },
	};

	/// <summary>
	/// Horizontal spacing per depth, e.g. depth 3 gives x = 240.
	/// </summary>
	public static readonly float NodeDepthInterval = 80f;

	[SerializeField]
	private UILabel parameterLabel;

	[SerializeField]
	private UISprite releasedSprite;

	[SerializeField]
	private UISprite lockedSprite;

	[SerializeField]
	private UILabel requiredLevelLabel;

	private UISprite sprite;

	private Action<int> onClick;

	private RoadNode node;
	public RoadNode Node { get { return node; } }

	private RoadNodeState state;
	public RoadNodeState State
	{
		get
		{
			return state;
		}
		set
		{
			state = value;
			// Node 0 is forced to Released whatever is assigned.
			if(node.ID == 0)
			{
				state = RoadNodeState.Released;
			}
			UpdateView();
		}
	}

	private bool small;

	private static GameObject effectPrefab;
	private static GameObject effectLayer;

	public void Initialize(RoadNode node, Action<int> onClick)
	{
		this.sprite = gameObject.GetComponent<UISprite>();
		this.node = node;
		this.onClick = onClick;

		transform.localPosition = new Vector3(node.Depth * NodeDepthInterval, NodePositions[node.Position], 0f);

		// The field is set directly so the setter's redraw does not run; UpdateView is called once
		// below.
		state = RoadNodeState.Unlocked;
		// Small nodes use the sprite name with "_s" appended.
		small = node.IsSmall();

		UpdateView();

		var touchEventListener = TouchEventListener.Get(gameObject);
		touchEventListener.onClick += (_gameObject, _position) =>
		{
			// Taps on node 0 are ignored.
			if((object)onClick != null && node.ID != 0)
			{
				onClick(node.ID);
			}
		};
	}

	private void UpdateView()
	{
		// Each redraw first makes the node visible with both overlays off, then turns on only what
		// the state needs.
		gameObject.SetActive(true);
		lockedSprite.SetActive(false);
		releasedSprite.SetActive(false);
		if(small)
		{
			sprite.spriteName = node.SpriteName + "_s";
		}
		else
		{
			sprite.spriteName = node.SpriteName;
		}

		// Matches the node and locked overlay to the atlas sprite's size when the sprite is found.
		var atlasSprite = sprite.GetAtlasSprite();
		if(atlasSprite != null)
		{
			sprite.width = atlasSprite.width;
			sprite.height = atlasSprite.height;
			lockedSprite.width = atlasSprite.width;
			lockedSprite.height = atlasSprite.height;
		}

		var boxCollider = GetComponent<BoxCollider>();
		if(boxCollider != null)
		{
			// The collider is turned off for Released nodes.
			boxCollider.enabled = State != RoadNodeState.Released;
		}

		if(node.HasParameter())
		{
			// Formats with grouping, e.g. Value 1500 shows "+1,500".
			parameterLabel.SetText(string.Format("+{0:#,0}", node.Value));
			parameterLabel.gameObject.SetActive(true);
		}
		else
		{
			parameterLabel.gameObject.SetActive(false);
		}

		// A required level of 0 is treated as none.
		if(node.RequiredLevel.HasValue && node.RequiredLevel.Value != 0)
		{
			requiredLevelLabel.SetText(string.Format(AppLocalization.Dictionary.RoadRequiredLevel, node.RequiredLevel.Value));
			requiredLevelLabel.gameObject.SetActive(true);
		}
		else
		{
			requiredLevelLabel.gameObject.SetActive(false);
		}

		switch(state)
		{
			case RoadNodeState.Hidden:
				gameObject.SetActive(false);
				break;

			case RoadNodeState.Locked:
				lockedSprite.SetActive(true);
				break;

			case RoadNodeState.Unlocked:
				break;

			case RoadNodeState.Released:
				releasedSprite.SetActive(node.ID != 0);
				break;
		}
	}

	public void SetReleaseCandidateNode(bool active)
	{
		var iconEffectFunction = gameObject.GetComponent<RoadIconEffectFunction>();
		// The node's GameObject must carry a RoadIconEffectFunction; candidates get it enabled,
		// all others disabled.
		iconEffectFunction.enabled = active;
	}

	public void Release()
	{
		// Node 0 is left as is; other nodes get the Released state and mark without a full
		// UpdateView.
		if(node.ID != 0)
		{
			state = RoadNodeState.Released;
			releasedSprite.gameObject.SetActive(true);
		}
	}
}
