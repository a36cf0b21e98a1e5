/*
 * Builds a paged scroll view of campaign banners from the home screen response, and the left and
 * right buttons step between its pages. HomeViewResponse must be set before initialize runs,
 * because the setup reads its campaigns and its asset dictionary. Each banner takes its texture
 * from that dictionary and gets a tap handler that logs the campaign name and opens a dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using brameren;
using brameren.Localization;
using brameren.Localization.Editor;
using brameren.Localization.Resources;
using brameren.Context;
using GameKit;
using miniikura.Schema.Server;

public class MyPageCampaign : UIElement
{
    [SerializeField] private GKUIScrollView mScrollView;

    public MyPageResponse HomeViewResponse { get; set; }

    protected override void initialize ()
    {
       // If HomeViewResponse is still null here, reading Campaigns throws.
       this.SetUpCampaignScrollView();
    }

    public void SetUpCampaignScrollView()
    {
        var prefab = this.mScrollView.ScrollViewItemPrefab;
        var items = new List<ScrollViewItem>();
        var campaigns = HomeViewResponse.Campaigns;
        var targetImageMap = this.HomeViewResponse.AssetDictionary;
        foreach ( var campaign in campaigns )
        {
            var campaignObj = GameObjectUtil.CreateGameObject( prefab, base.gameObject );
            var scrollViewItem = campaignObj.GetComponent<CampaignScrollViewItem>();
            // The thumbnail code must be a key of the asset dictionary, or the indexer throws
            // KeyNotFoundException. MainAsset is then cast to Texture.
            var itemImage = (Texture)targetImageMap [ campaign.ThumbnailAssetCode ].MainAsset;
            scrollViewItem.ItemTexture.mainTexture = itemImage;
            // buttonKey is declared inside the loop, so each tap handler captures its own
            // campaign's name.
            var buttonKey = String.Copy( campaign.Name );
            LogUtil.DebugLog( "button No is : " + buttonKey );
            // Assigning a new list replaces any onClick handlers the prefab's button already had.
            scrollViewItem.ItemButton.onClick = new List<EventDelegate>{
                new EventDelegate(
                    () =>
                    {
                        LogUtil.DebugLog( "tapped button No is : " + buttonKey );
                        this.ParentController().ShowDialogView( "test" );
                    } )
            };
            items.Add( scrollViewItem );
        }
        this.mScrollView.Initialize( items, 10 );
    }

    // NGUI の押下Methodはpublicにする
    public void OnClickLeftButton()
    {
        this.mScrollView.PagingPrevious();
    }

    public void OnClickRightButton()
    {
        this.mScrollView.PagingNext();
    }
}
