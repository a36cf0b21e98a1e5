/*
 * Shows a story background texture looked up by asset code in a shared asset dictionary; Awake
 * clears the texture so the view starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class StoryBackgroundViewModel : MonoBehaviour
{

	[SerializeField]
	UITexture background;

	protected Dictionary<string, Asset> assetDictionary;
	protected string entity;

	public string Entity
	{
		get
		{
			return entity;
		}
	}

	void Awake()
	{
		background.SetTexture(null);
	}



	public void BindEntityToView(Dictionary<string, Asset> assetDictionary, string backgroundAssetCode)
	{		
		this.assetDictionary = assetDictionary;
		this.entity = backgroundAssetCode;
		
		// A null code stores the binding but keeps the current texture; a missing asset is
		// reported and the previous texture stays.
		if (backgroundAssetCode != null) 
		{
			Texture2D background2D = null;
			if(Asset.TryGetMainAsset<Texture2D>(assetDictionary.Asset(backgroundAssetCode), out background2D))
			{
				this.background.TrySetTexture( background2D );
			}
			else
			{
				StoryDebugHelper.BackgroundAssetNotFound(backgroundAssetCode);
			}
		}
	}
}
