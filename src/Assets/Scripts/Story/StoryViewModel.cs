/*
 * After base binding, sets the story-type tag sprite from the entity's Type when the sprite is
 * assigned.
 */
using GameKit;
using UnityEngine;

public class StoryViewModel : StoryViewModelBase
{
    [SerializeField]
    private UISprite storyTypeSprite;

    protected override void AfterBindEntityToView()
    {
        // ストーリータイプバーの設定
        if (storyTypeSprite != null)
        {
            storyTypeSprite.spriteName = StoryTypeSpriteName(Entity.Type);
        }

    }

    /// <summary>
    /// Main, Event, Character and Gacha each map to their own tag sprite; any other type returns
    /// string.Empty.
    /// </summary>
    string StoryTypeSpriteName(Story.StoryType type)
    {
        var storyTypeSpriteName = string.Empty;
        
        switch (type)
        {
            case Story.StoryType.Main:
                storyTypeSpriteName = "img_tag_story_main";
                break;
            case Story.StoryType.Event:
                storyTypeSpriteName = "img_tag_story_event";
                break;
            case Story.StoryType.Character:
                storyTypeSpriteName = "img_tag_story_character";
                break;
            case Story.StoryType.Gacha:
                storyTypeSpriteName = "img_tag_story_gacha";
                break;
        }

        return storyTypeSpriteName;
    }
}
