/*
 * Story player whose onAppear only calls OnReadyToPlayStory, leaving the owner to start playback
 * with PlayStory, which reads the story's paragraphs only when a story is set.
 */
using System;
using UnityEngine;

using GameKit;
using Live2DViewerAction = GameKit.Live2DViewerAction;

public class StoryLoginStyleController : StoryController
{
    public static string PrefabDirPath{ get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryLoginStyleController"; } }

    public Action OnReadyToPlayStory { get; set; }

    public override void onAppear()
    {
        if (OnReadyToPlayStory != null)
        {
            OnReadyToPlayStory();
        }
    }
        
    ///<summary>
    ///ストーリー再生開始
    /// </summary>
    public void PlayStory()
    {
        if (story != null)
        {
            ReadParagraph(story.Paragraphs);
            return;
        }
    }
}
