/*
 * Shows the still image for a story step and records whether that step changed the still.
 * BindEntityToView keeps the asset dictionary and entity and asks IsChangeStill whether the named
 * texture differs from the one on screen. Only then does it swap the texture and play a fade or a
 * fade-then-slide tween. IsChangeStill reuses the stored dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using Uween;

public class StoryStillViewModel : MonoBehaviour
{
	protected Dictionary<string, Asset> assetDictionary;

	[SerializeField]
	private UITexture still;
	protected StoryStill entity;
	public StoryStill Entity
	{
		get { return entity; }
	}

	private bool isChangedStillLastEnvironment;
	/// <summary>
	/// True only when the last bind showed a new still and the entity is not marked as a still with
	/// a message.
	/// </summary>
	public bool IsChangedStillLastEnvironment
	{
		get { return isChangedStillLastEnvironment; }
	}

	private void Awake()
	{
		NGUIExtensions.SetTexture(still, null);
	}

	// スチルにアセットから取り出したテクスチャをバインディングする
	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, StoryStill entity)
	{
		this.assetDictionary = assetDictionary;
		this.entity = entity;

		isChangedStillLastEnvironment = false;

		if (entity != null && !string.IsNullOrEmpty(entity.Still))
		{
			// The same still again leaves the image and its tweens untouched, and the flag stays
			// false.
			if (IsChangeStill(entity))
			{
				// X is reset to 0 because an earlier slide_left tween may have moved it.
				PositionUtil.LocalPositionAtX(still.gameObject, 0f);

				Texture2D texture = null;
				if (Asset.TryGetMainAsset<Texture2D>(assetDictionary.Asset(entity.Still), out texture))
				{
					UIUtil.TrySetTexture(still, texture);
					UIUtil.TryAdjustTextureSize(still, texture);

					still.gameObject.SetActive(true);
					if (string.IsNullOrEmpty(entity.StillAnimationName))
					{
						// With no animation name the alpha fades from 0 to 1 over 0.5 s. Names
						// other than slide_left show the texture with no tween.
						GameKit.TweenA.Add(still.gameObject, 0.5f, 1f).EaseOutInSine().From(0f);
					}
					else if (entity.StillAnimationName == "slide_left")
					{
						if (entity.StillWidth != 0 && entity.StillHeight != 0)
						{
							still.width = entity.StillWidth;
							still.height = entity.StillHeight;
						}
						GameKit.TweenA.Add(still.gameObject, 0.5f, 1f).EaseOutInSine().From(0f).Then(() =>
						{
							// The slide starts only after the fade ends and moves to
							// StillAnimationToX over StillAnimationDuration.
							TweenX.Add(still.gameObject, entity.StillAnimationDuration, entity.StillAnimationToX);
						});
					}

					isChangedStillLastEnvironment = (entity.StillWithMessage == false);
				}
				else
				{
					StoryDebugHelper.StillAssetNotFound(entity.Still);
				}
			}
		}
		else
		{
			NGUIExtensions.SetTexture(still, null);
		}
	}

	private bool IsChangeStill(StoryStill entity)
	{
		bool ret = false;

		if (entity != null && !string.IsNullOrEmpty(entity.Still))
		{
			// No texture on screen always counts as a change; otherwise the textures are compared
			// by name.
			if (still.mainTexture == null)
			{
				ret = true;
			}
			else
			{
				Texture2D texture = null;
				if (Asset.TryGetMainAsset<Texture2D>(assetDictionary.Asset(entity.Still), out texture))
				{
					if (!still.mainTexture.name.Equals(texture.name))
					{
						ret = true;
					}
				}
				else
				{
					StoryDebugHelper.StillAssetNotFound(entity.Still);
				}
			}
		}

		return ret;
	}
}
