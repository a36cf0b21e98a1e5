/*
 * Renders a story scene's background and still image, and assigning StoryEnvironment rebinds both.
 * The background changes only when the environment has one. The still is replaced and animated
 * only when its texture name differs from the one shown. An environment without a still clears it.
 */
using UnityEngine;
using GameKit;

public class StoryEnvironmentViewModel : EntityViewModel
{
	bool isChangedStillLastEnvironment = false; // 一つ前の背景の時、静止画が変わったらtrue

	public bool IsChangedStillLastEnvironment
	{
		get { return isChangedStillLastEnvironment; }
	}

	[SerializeField]
	UITexture background;
	[SerializeField]
	UITexture still;

	StoryEnvironment storyEnvironment;
	public StoryEnvironment StoryEnvironment
	{
		get 
		{
			return storyEnvironment; 
		}
		set
		{
			storyEnvironment = value;
			BindDataToView();
		}
	}

	void Awake()
	{
		background.SetTexture(null);
		still.SetTexture(null);
	}


	protected override void BindDataToView ()
	{
		if (storyEnvironment != null && storyEnvironment.HasBackground())
		{
			background.SetTextureFromAsset(AssetDictionary, storyEnvironment.Background);
		}
		// Cleared on every bind, so the flag describes only the still this environment showed, and
		// only when that still has no message.
		isChangedStillLastEnvironment = false;
		if (storyEnvironment != null && storyEnvironment.HasStill())
		{
			if(IsChangeStill(storyEnvironment))
			{
				// A changed still restarts at x 0 so a previous slide_left offset does not carry
				// over.
				still.gameObject.LocalPositionAtX(0.0f);
				var texture = AssetDictionary[storyEnvironment.Still].GetMainAsset<Texture2D>();
				still.TrySetTexture(texture);
				still.TryAdjustTextureSize(texture);
				still.gameObject.SetActive(true);

				// With no animation name it plays a sine-eased TweenA from 0. slide_left first
				// sizes the still to StillWidth and StillHeight when both are nonzero, then after
				// that tween runs TweenX to StillAnimationToX over StillAnimationDuration. Any
				// other name shows the still with no tween.
				if(string.IsNullOrEmpty(storyEnvironment.StillAnimationName))
				{
					Sine.EaseOutInSine(TweenA.Add(still.gameObject, 0.5f, 1.0f)).From(0.0f);
				}
				else if(storyEnvironment.StillAnimationName == "slide_left")
				{
					// sheet.jsonのwidthで表示してみる
					if(storyEnvironment.StillWidth != 0 && storyEnvironment.StillHeight != 0)
					{
						still.width  = storyEnvironment.StillWidth;
						still.height = storyEnvironment.StillHeight;
					}
					Sine.EaseOutInSine(TweenA.Add(still.gameObject, 0.5f, 1.0f)).From(0.0f).Then(() => 
					{
						TweenX.Add(still.gameObject, storyEnvironment.StillAnimationDuration, storyEnvironment.StillAnimationToX);
					});
				}

				isChangedStillLastEnvironment = !storyEnvironment.StillWithMessage;
			}
		}
		else
		{
			still.SetTexture(null);
		}
	}

	/// <summary>
	/// Compares by texture name, so a different asset with the same name counts as unchanged; an
	/// empty still counts as changed.
	/// </summary>
	bool IsChangeStill(StoryEnvironment storyEnvironment)
	{
		var result = false;
		if(storyEnvironment != null && storyEnvironment.HasStill())
		{
			if(still.mainTexture == null)
			{
				result = true;

			}
			else
			{
				var texture = AssetDictionary[storyEnvironment.Still].GetMainAsset<Texture2D>();
				if(!still.mainTexture.name.Equals(texture.name))
				{
					result = true;
				}
			}
		}	
		return result;

	}
}
