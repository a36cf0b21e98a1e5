/*
 * Shows one reward Content as an icon plus labels, choosing what to show by its content type.
 * BindEntityToView first hides both the sprite and the texture and resets the sprite scale. It
 * then shows exactly the visual that the type's case enables and sets the name and description
 * labels. LoadLazyAssets and UnloadLazyAssets use the stored entity and dictionary from the last
 * bind, so they must follow a bind and should be called in matching pairs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class ContentViewModel : MonoBehaviour
{
    /// <summary>
    /// May be null after the one-argument bind; the Card and Bgm cases then leave the texture
    /// hidden.
    /// </summary>
    protected Dictionary<string, Asset> assetDictionary;

    protected Content entity;
    public Content Entity => entity;

    [SerializeField]
    protected UISprite ContentTypeSprite;
    [SerializeField]
    protected UITexture ContentTexture;
    [SerializeField]
    protected UILabel ContentTypeName;
    [SerializeField]
    protected int ContentsCount;
    [SerializeField]
    protected UILabel ContentTypeNameAndCount;
    [SerializeField]
    protected UILabel Description;

    /*
     *  INITIALIZATION
     */
    public void BindEntityToView(Dictionary<string, Asset> assetDictionary, Content entity)
    {
        this.assetDictionary = assetDictionary;
        this.entity = entity;

        // Both visuals start hidden so that a view reused for a different type never keeps the
        // previous icon visible.
        UIUtil.TrySetActive(ContentTypeSprite, false);
        UIUtil.TrySetActive(ContentTexture, false);
        // Default name; most icon cases below overwrite it with ContentUtil.GetContentName, while
        // Voice, Costume, Background, Story, EventPoint and ElectionTicket keep this raw name.
        UIUtil.TrySetText(ContentTypeName, entity.Name);
        // With no sprite assigned the whole switch is skipped, so even the Card and Bgm textures
        // and descriptions are not set.
        if (ContentTypeSprite != null)
        {
            // Coin, ProducePoint and Jewel shrink or stretch the sprite, so the scale is reset
            // before each bind; otherwise a reused view would keep the old size.
            ContentTypeSprite.transform.localScale = Vector3.one;
            // A type with no case here leaves both visuals hidden and keeps the raw name.
            switch (entity.ContentType)
            {
                case Content.Type.Coin:
                    ContentTypeSprite.spriteName = "icon_dia";
                    ContentTypeSprite.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    UIUtil.TrySetText(ContentTypeName, ContentUtil.GetContentName(entity));
                    break;
                case Content.Type.Card:
                    UIUtil.TrySetText(ContentTypeName, ContentUtil.GetContentName(entity));
                    // Card art is a texture looked up by asset code, so it is shown only when a
                    // dictionary was supplied.
                    if (assetDictionary != null)
                    {
                        UIUtil.TrySetTexture(ContentTexture, assetDictionary, entity.Card.IconAssetCode);
                        UIUtil.TrySetActive(ContentTexture, true);
                    }
                    break;
                case Content.Type.Item:
                    // Item icons come from the item's own sprite name rather than a fixed one.
                    ContentTypeSprite.spriteName = entity.Item.SpriteName;
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    UIUtil.TrySetText(ContentTypeName, ContentUtil.GetContentName(entity));
                    break;
                case Content.Type.ProducePoint:
                    ContentTypeSprite.spriteName = "icon_pp";
                    ContentTypeSprite.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    UIUtil.TrySetText(ContentTypeName, ContentUtil.GetContentName(entity));
                    break;
                case Content.Type.Voice:
                    ContentTypeSprite.spriteName = "icon_road_voice";
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    break;
                case Content.Type.Costume:
                    ContentTypeSprite.spriteName = "icon_road_costumerelease";
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    break;
                case Content.Type.Background:
                    ContentTypeSprite.spriteName = "icon_road_background";
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    // Background is the only sprite case that also fills the description label.
                    UIUtil.TrySetText(Description, entity.Background.Description);
                    break;
                case Content.Type.Story:
                    ContentTypeSprite.spriteName = "icon_road_storyrelease";
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    break;
                case Content.Type.Jewel:
                   // Picks the sprite by jewel type through the Jewel.SpriteNames table.
                   ContentTypeSprite.spriteName = Jewel.SpriteNames[entity.Jewel.TypeID];
                   // Width divided by height of the atlas sprite; for example a 60 by 40 sprite
                   // gives 1.5.
                   float aspectRatio = (float)ContentTypeSprite.GetAtlasSprite().width / (float)ContentTypeSprite.GetAtlasSprite().height;
                   // Only x is stretched, so the icon keeps the sprite's proportions at the view's
                   // normal height; with 1.5 the icon is half again as wide as tall.
                   ContentTypeSprite.transform.localScale = new Vector3(aspectRatio, 1f, 1f);
                   UIUtil.TrySetActive(ContentTypeSprite, true);
                   UIUtil.TrySetText(ContentTypeName, ContentUtil.GetContentName(entity));
                   break;
                case Content.Type.EventPoint:
                    ContentTypeSprite.spriteName = "icon_ep";
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    break;
                case Content.Type.ElectionTicket:
                    ContentTypeSprite.spriteName = "icon_election_ticket";
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    break;
                case Content.Type.Bgm:
                    UIUtil.TrySetText(ContentTypeName, ContentUtil.GetContentName(entity));
                    // Without a dictionary a Bgm shows neither its icon nor its description, only
                    // the name.
                    if (assetDictionary != null)
                    {
                        UIUtil.TrySetTexture(this.ContentTexture, assetDictionary, entity.Bgm.IconAssetCode);
                        UIUtil.TrySetActive(this.ContentTexture, true);
                        UIUtil.TrySetText(Description, entity.Bgm.Description);
                    }
                    break;
                case Content.Type.ExtraMaxCardsCount:
                    ContentTypeSprite.spriteName = "icon_cardup";
                    UIUtil.TrySetActive(ContentTypeSprite, true);
                    UIUtil.TrySetText(ContentTypeName, ContentUtil.GetContentName(entity));
                    break;
            }
        }
        // Written for every type, including when the sprite is missing and the switch was skipped.
        UIUtil.TrySetText(ContentTypeNameAndCount, ContentUtil.GetContentName(entity));

        this.AfterBindEntityToView();
    }

    public void BindEntityToView(Content entity)
    {
        this.BindEntityToView(null, entity);
    }

    protected virtual void AfterBindEntityToView() { }

    /*
     *  LAZY LOADING
     */
    public void LoadLazyAssets()
    {
        // Only Bgm content has a lazily loaded texture; other types do nothing here. Throws if
        // called before any bind, since entity is then null.
        switch(this.entity.ContentType)
        {
            case Content.Type.Bgm:
                UIUtil.TrySetTextureLazy(this.ContentTexture, this.assetDictionary, this.entity.Bgm.IconAssetCode);
                break;
        }
    }

    public void UnloadLazyAssets()
    {
        switch(this.entity.ContentType)
        {
            case Content.Type.Bgm:
                // Mirrors LoadLazyAssets with the same texture, dictionary and asset code so the
                // loaded texture is released.
                UIUtil.TryUnSetTextureLazy(this.ContentTexture, this.assetDictionary, this.entity.Bgm.IconAssetCode);
                break;
        }
    }
}
