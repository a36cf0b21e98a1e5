/*
 * Draws the road segment that links a parent node view to a child node view. Initialize caches
 * both views and the UISprite, copies the child's state and draws the segment. After that, the
 * State setter and Release redraw through UpdateView. UpdateView uses a straight tiled sprite when
 * both nodes share a Position value; otherwise it uses a top or under curve sprite placed relative
 * to both node transforms.
 */
using UnityEngine;

public class RoadPathView : MonoBehaviour
{
	private static readonly float CurveOffsetX = 14.5f;
	private static readonly float CurveOffsetY = 15.5f;
	
	private UISprite sprite;

	private RoadNodeView parentNodeView;
	private RoadNodeView childNodeView;

	/// <summary>
	/// Drives both the sprite suffix and visibility; Hidden deactivates the whole GameObject.
	/// </summary>
	private RoadNodeState state;

	public int ParentNodeID { get; private set; }

	public int ChildNodeID { get; private set; }

	public RoadNodeState State
	{
		get
		{
			return this.state;
		}
		set
		{
			this.state = value;
			UpdateView();
		}
	}
	
	/// <summary>
	/// Must run before State or Release, since UpdateView reads the sprite and both node views.
	/// </summary>
	public void Initialize(RoadNodeView parent, RoadNodeView child)
	{
		sprite = gameObject.GetComponent<UISprite>();
		parentNodeView = parent;
		childNodeView = child;
		
		ParentNodeID = parentNodeView.Node.ID;
		ChildNodeID = childNodeView.Node.ID;
		
		state = child.State;
		
		UpdateView();
	}

	public void Release()
	{
		state = RoadNodeState.Released;
		UpdateView();
	}

	/// <summary>
	/// Hidden, Locked and any unlisted state map to lock, Unlocked to blank and Released to active,
	/// giving names such as img_road_side_active.
	/// </summary>
	private string GetSpriteStateSuffix()
	{
		switch(state)
		{
		case RoadNodeState.Hidden:
			return "lock";
		case RoadNodeState.Locked:
			return "lock";
		case RoadNodeState.Unlocked:
			return "blank";
		case RoadNodeState.Released:
			return "active";
		}
		
		return "lock";
	}
	
	private void UpdateView()
	{
		gameObject.SetActive(state != RoadNodeState.Hidden);
		
		// Same Position gives a horizontal tiled strip anchored at its left edge on the parent, as
		// wide as the x distance: parent x 100 and child x 250 give 150, truncated to int.
		// Position 3 takes the main sprite and any other value the side sprite.
		if(parentNodeView.Node.Position == childNodeView.Node.Position)
		{
			if(parentNodeView.Node.Position == 3)
				sprite.spriteName = string.Format("img_road_main_{0}", GetSpriteStateSuffix());
			else
				sprite.spriteName = string.Format("img_road_side_{0}", GetSpriteStateSuffix());
				
				
			UISpriteData data = sprite.GetAtlasSprite();
			if(data != null)
				sprite.height = data.height;
			
			sprite.pivot = UIWidget.Pivot.Left;
			sprite.type = UIBasicSprite.Type.Tiled;
			sprite.width = (int)(childNodeView. transform.localPosition.x - parentNodeView.transform.localPosition.x);

			transform.localPosition = parentNodeView.transform.localPosition;
		}
		else if( parentNodeView.Node.Position > childNodeView.Node.Position )
		{
			// Parent Position above the child's: a top-left pivoted curve at its atlas size,
			// placed CurveOffsetX left of the parent and CurveOffsetY above the child.
			sprite.spriteName = string.Format("img_road_topcurve_{0}", GetSpriteStateSuffix());
			sprite.pivot = UIWidget.Pivot.TopLeft;
			UISpriteData data = sprite.GetAtlasSprite();
			if(data != null)
			{
				sprite.width  = data.width;
				sprite.height = data.height;
			}
			
			transform.localPosition = new Vector3(parentNodeView.transform.localPosition.x - CurveOffsetX, 
				childNodeView.transform.localPosition.y + CurveOffsetY);
		}
		else
		{
			// Parent Position below the child's: a bottom-left pivoted curve placed CurveOffsetY
			// below the child's y.
			sprite.spriteName = string.Format("img_road_undercurve_{0}", GetSpriteStateSuffix());
			sprite.pivot = UIWidget.Pivot.BottomLeft;
			UISpriteData data = sprite.GetAtlasSprite();
			if(data != null)
			{
				sprite.width  = data.width;
				sprite.height = data.height;
			}
			
			transform.localPosition = new Vector3(parentNodeView.transform.localPosition.x - CurveOffsetX, 
				childNodeView.transform.localPosition.y - CurveOffsetY);
		}
	}
}
