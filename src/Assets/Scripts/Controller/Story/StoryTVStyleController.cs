/*
 * Story player driven by its owner. onAppear forwards each message-window start to OnStartMessage
 * and then calls OnReadyToPlayStory. The owner starts reading with PlayStory, which does nothing
 * when no story is set.
 */
using System;

using GameKit;
using UnityEngine;
using Live2DViewerAction = GameKit.Live2DViewerAction;

public class StoryTVStyleController : StoryController
{
    public static string PrefabDirPath{ get { return "Prefabs/Story"; } }
    public static string PrefabName { get { return "StoryTVStyleController"; } }

    public Action OnReadyToPlayStory { get; set; }

    /// <summary>
    /// メッセージウィンドウのUpdateStartタイミングで呼ばれる
    /// </summary>
    public Action<StoryMessage> OnStartMessage { get; set; }

    public override void onAppear()
    {
        // The wrapper checks OnStartMessage on every message, so the owner can set or replace it
        // after onAppear.
        messageWindow.OnStart = (StoryMessage _message) => {
            if(OnStartMessage != null)
            {
                OnStartMessage(_message);
            }
        };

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
