/*
 * Starts a story by reading its settings from a ControllerParameter, picking a StoryController
 * type by view type, and adding that controller through AppApplication. The created controller and
 * a black cover view are kept in fields, and each finished story is recorded in readedStories. For
 * the normal view with IsRemoveOnFinish set, finishing one story can chain into the next. It does
 * this by writing the next story and the seamless flag into the caller's parameter object and
 * calling Begin again with that same object, so the caller's parameter changes in place. For
 * normal stories, the voice choice may be asked first in a modal dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ストーリー表示を行うクラス
/// ※表示中にコントローラが切り替わる場合があります
/// </summary>
public class StoryViewer
{

    // データセット済かどうかをキーに渡す
    public class ParameterKey
    {
        public static readonly string StoryViewType = typeof(StoryViewType).Name;
        public static readonly string Story = typeof(Story).Name;
        public static readonly string QuestEvent = typeof(QuestEvent).Name;
        public static readonly string Assets = "Assets";
        public static readonly string IsDataSet = "IsDataSet";
        public static readonly string IsRemoveOnFinish = "IsRemoveOnFinish";
        public static readonly string IsReaded = "IsReaded";
        public static readonly string Stories = "Stories";
        public static readonly string IsWithoutVoice = "IsWithoutVoice";
        public static readonly string IsReadSeamless = "IsReadSeamless";
    }

    /// <summary>
    /// Controller of the story now shown. The completion closures read this field when they run, so
    /// it must still point at their controller at that moment; the chaining paths remove it before
    /// Begin replaces it.
    /// </summary>
    StoryController childController;
    
    /// <summary>
    /// Created at most once per viewer because of the null check, kept open while stories chain,
    /// and closed when the chain ends or the voice dialog is cancelled.
    /// </summary>
    BlackCoverView blackCoverView;
    
    /// <summary>
    /// Begin's switch treats QuestEvent, and any value not listed, as the conversation view.
    /// </summary>
    public enum StoryViewType
    {
        Normal = 0,
        Overlay = 1,
        QuestEvent = 2,
		Tutorial = 3
    }
    /// <summary>
    /// One entry per completed story, in order; a chained run adds one per story in the chain.
    /// </summary>
    private List<Story> readedStories;

    public List<Story> ReadedStories
    {
        get
        {
            return readedStories;
        }
    }

    public StoryViewer()
    {
        readedStories = new List<Story>();
    }

    /// <summary>
    /// Starts without network retry. ReadedStories on the returned viewer fills as stories finish.
    /// </summary>
    public static StoryViewer View(GameKit.ControllerParameter parameter, Action completion)
    {
        StoryViewer viewer = new StoryViewer();
        viewer.Begin(parameter, false, completion);
        return viewer;
    }
    public static StoryViewer View(GameKit.ControllerParameter parameter, bool isRetryOnNetworkError, Action completion)
    {
        StoryViewer viewer = new StoryViewer();
        viewer.Begin(parameter, isRetryOnNetworkError, completion);
        return viewer;
    }

    // ViewerにStoryを表示させる
    public void Begin(GameKit.ControllerParameter parameter, bool isRetryOnNetworkError, Action completion)
    {
        StoryViewType viewType = parameter.GetValue<StoryViewType>(ParameterKey.StoryViewType);
        Story story = parameter.GetValue<Story>(ParameterKey.Story);
        QuestEvent questEvent = parameter.GetValue<QuestEvent>(ParameterKey.QuestEvent);
        // アセットは必ず渡して欲しい
        Dictionary<string, Asset> assets = parameter.GetValue<Dictionary<string, Asset>>(ParameterKey.Assets);
        bool isDataSet = parameter.GetValue<bool>(ParameterKey.IsDataSet);
        bool isRemoveOnFinish = parameter.GetValue<bool>(ParameterKey.IsRemoveOnFinish);
        bool isReaded = parameter.GetValue<bool>(ParameterKey.IsReaded);
        List<Story> stories = parameter.GetValue<List<Story>>(ParameterKey.Stories);
        // Nullable, so that an answer not yet given differs from one that chose voice. Null leads
        // to the voice dialog below, and a value skips the dialog.
        bool? isWithoutVoice = parameter.GetValue<bool?>(ParameterKey.IsWithoutVoice);
        bool isReadSeamless = parameter.GetValue<bool>(ParameterKey.IsReadSeamless);

        // The story controller gets its own new parameter, while the caller's parameter is kept
        // for chaining.
        GameKit.ControllerParameter storyControllerParameter = new GameKit.ControllerParameter();
        storyControllerParameter[StoryController.ParameterKey.Assets] = assets;
        storyControllerParameter[StoryController.ParameterKey.IsDataSet] = isDataSet;

        // 次のストーリー
        Story nextStory = null;

        // The next story is looked up only for the normal view, by matching NextStoryId against
        // the Ids in Stories. For example, NextStoryId 12 with a list holding Id 12 picks that
        // story. No match leaves nextStory null, which turns chaining off.
        if (viewType == StoryViewType.Normal && stories != null)
        {
            nextStory = stories.Find(_story => _story.Id == story.NextStoryId);
        }

        // コントローラに渡すパラメータ
        string controllerName = string.Empty;
        switch (viewType)
        {
            // 通常のコントローラの場合
            case StoryViewType.Normal:
                {
                    controllerName = typeof(StoryNormalStyleController).Name;
                    // Skipping is offered only for stories already read.
                    storyControllerParameter[StoryNormalStyleController.ParameterKey.Skippable] = isReaded;

                    if (nextStory != null)
                    {
                        // The seamless option is offered only when a next story exists.
                        storyControllerParameter[StoryNormalStyleController.ParameterKey.ReadSeamlessAvailable] = true;
                    }

                    // Carries the seamless choice of the previous story into this one, so a chain
                    // started in seamless mode stays in it.
                    if (isReadSeamless)
                    {
                        storyControllerParameter[StoryNormalStyleController.ParameterKey.IsReadSeamless] = true;
                    }
                    break;
                }
            // オーバーレイコントローラの場合
            case StoryViewType.Overlay:
                {
                    controllerName = typeof(StoryOverLayStyleController).Name;
                    break;
                }
			// チュートリアル用コントローラの場合
			case StoryViewType.Tutorial:
				{
					controllerName = typeof(StoryTutorialStyleController).Name;
					break;
				}
            // 会話パートの場合
            default: 
                {
                    controllerName = typeof(StoryCharacterCommunicationController).Name;
                    // A conversation part gets a new Story holding only the quest event's
                    // paragraphs, so questEvent must be set for this view type.
                    story = new Story();
                    story.Paragraphs = questEvent.Paragraphs;
                    break;
                }
        }
        storyControllerParameter.Add(StoryController.ParameterKey.Story, story);

        // Deferred so that the voice dialog below can set IsWithoutVoice in
        // storyControllerParameter before the controller is created.
        Action readAction = () =>
        {
            // コントローラを作る
            AppApplication.AddController(controllerName, storyControllerParameter, (GameKit.IController _controller) =>
            {
                if (viewType == StoryViewType.Normal && isRemoveOnFinish && blackCoverView == null)
                {
                    blackCoverView = AppApplication.RootController.PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.MiddleLayer);
                }

                childController = _controller as StoryController;

                // readedStories is updated first, so the entry exists before completion runs or
                // the next Begin starts.
                childController.completion = () =>
                {
                    readedStories.Add(story);

                    if (isRemoveOnFinish)
                    {
                        // Chaining needs a next story and a story that was not skipped. The casts
                        // hold because nextStory is only set for the normal view, which uses the
                        // normal-style controller.
                        if (nextStory != null && !((childController as StoryNormalStyleController).IsSkipped))
                        {
                            // シームレス自動再生
                            isReadSeamless = (childController as StoryNormalStyleController).IsReadSeamless;

                            // Written into the caller's parameter so that the next Begin reads it
                            // through IsReadSeamless.
                            parameter[ParameterKey.IsReadSeamless] = isReadSeamless;

                            if (isReadSeamless)
                            {
                                // The old controller is removed before the next Begin adds a new
                                // one; the cover stays open across the switch.
                                AppApplication.RemoveController(childController);

                                parameter[ParameterKey.Story] = nextStory;

                                Begin(parameter, isRetryOnNetworkError, completion);
                            }
                            else
                            {
                                // Without seamless mode the player is asked. Yes chains exactly
                                // like the seamless path, and no ends the chain.
                                StoryReadNextStoryView readNextView = childController.PresentModalView<StoryReadNextStoryView>(StoryReadNextStoryView.Prefab, false, true);
                                readNextView.Initialize(nextStory, (bool _isReadNextStory) =>
                                {
                                    if (_isReadNextStory)
                                    {
                                        AppApplication.RemoveController(childController);

                                        parameter[ParameterKey.Story] = nextStory;

                                        Begin(parameter, isRetryOnNetworkError, completion);
                                    }
                                    else
                                    {
                                        // The chain ends in this order: completion, then closing
                                        // the cover, then removing the controller.
                                        if (completion != null)
                                        {
                                            completion();
                                        }

                                        if (blackCoverView != null)
                                        {
                                            blackCoverView.Close();
                                        }

                                        AppApplication.RemoveController(childController);
                                    }
                                });
                            }
                        }
                        else
                        {
                            if (completion != null)
                            {
                                completion();
                            }

                            if (blackCoverView != null)
                            {
                                blackCoverView.Close();
                            }

                            AppApplication.RemoveController(childController);
                        }
                    }
                    else
                    {
                        // Completion runs first, and the controller is then left in place but made
                        // untouchable.
                        if (completion != null)
                        {
                            completion();
                        }

                        // ストーリーの上に別のビューを表示したいことがあるのでコントローラはそのまま破棄しません
                        childController.SetTouchable(false);
                    }
                };

                childController.StartConnectTimeout();
            }, isRetryOnNetworkError);
        };
        switch (viewType)
        {
            case StoryViewType.Normal:
            {
                // Only normal stories flagged SelectableDownloadVoice offer playing without voice;
                // all other stories start at once.
                if(story.SelectableDownloadVoice)
                {
                    if (isWithoutVoice != null)
                    {
                        storyControllerParameter[StoryController.ParameterKey.IsWithoutVoice] = isWithoutVoice.Value;
                        readAction();
                    } else
                    {
                        // The first callback receives the player's choice and starts the story.
                        // The second ends without playing, yet it still runs completion and closes
                        // any cover.
                        StorySelectDownloadVoiceView dialog = AppApplication.RootController.PresentModalView<StorySelectDownloadVoiceView>(StorySelectDownloadVoiceView.Prefab, true, true);
                        dialog.Initialize((bool _isWithVoice) =>
                        {
                            if (!_isWithVoice)
                            {
                                storyControllerParameter[StoryController.ParameterKey.IsWithoutVoice] = true;
                            }
                            // 再生後は次話遷移で使用するため保存しておく
                            parameter[ParameterKey.IsWithoutVoice] = !_isWithVoice;
                            readAction();
                        }, () =>
                        {
                            if (completion != null)
                            {
                                completion();
                            }

                            if (blackCoverView != null)
                            {
                                blackCoverView.Close();
                            }
                        });
                    }
                }
                else
                {
                    readAction();
                }
                break;
            }
            default:
            {
                readAction();
                break;
            }
        }
    }
}
