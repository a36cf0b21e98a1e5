/*
 * Plays a story scene one paragraph at a time. onWillAppear gets the story and its asset
 * dictionary in one of three ways: from a bundled JSON resource, directly from the controller
 * parameter, or from a server read request. The local and server branches then preload shared
 * assets, and every branch initializes the character helper before reporting the transition
 * complete. onAppear gives the paragraphs to a ScenarioReader and shows the first one. After that,
 * each tap, fast-forward tick or previous press moves the reader and calls ShowParagraph, which
 * applies the background, still, BGM and screen effect, then places characters and starts sound,
 * motion and text. The still view model's IsChangedStillLastEnvironment flag is shared state:
 * while it is set, the UI is hidden, characters and messages are skipped, and the next tap
 * re-shows the current paragraph instead of advancing.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UniRx;
using UnityEngine;

public class StoryController :
    AppPrefabController
{
    /// <summary>
    /// Keys that onWillAppear reads from the ControllerParameter. The Story key is the type name of
    /// Story rather than a literal.
    /// </summary>
    public class ParameterKey
    {
        public static readonly string Story = typeof(Story).Name;
        public static readonly string Assets = "Assets";
        public static readonly string IsDataSet = "IsDataSet";
        public static readonly string IsWithoutVoice = "WithoutVoice";
    }

    [SerializeField]
    protected StoryCharacterHelper characterHelper;
    [SerializeField]
    private StoryBackgroundViewModel backgroundViewModel;
    [SerializeField]
    private StoryStillViewModel stillViewModel;
    [SerializeField]
    protected StoryMessageWindow messageWindow;
    [SerializeField]
    protected UIButton previousButton;
    [SerializeField]
    protected UIButton fastForwardingButton;
    [SerializeField]
    private ScreenEffectView screenEffectViewPrefab;
    [SerializeField]
    protected GKUILayer TouchLayer;
    [SerializeField]
    private GKUILayer InterfaceLayer;
    [SerializeField]
    private GKUILayer backgroundEffectLayer;
    [SerializeField]
    private GKUILayer screenEffectLayer;

    /// <summary>
    /// Fetched in ReadParagraph. OnClickNext, OnClickPrevious, UpdatePagingButtonStatus and the
    /// Find methods all dereference it, so they only work once onAppear has run.
    /// </summary>
    private ScenarioReader scenarioReader;
    protected ControllerParameter controllerParameter;

    protected bool isWithoutVoice = false;
    /// <summary>
    /// Returns the assets field itself, so a caller sees the dictionary currently held, including
    /// entries merged in by PreloadAssetOnWillAppear.
    /// </summary>
    public Dictionary<string, Asset> AssetDictionary { get { return assets; } }
    protected Story story;
    protected Dictionary<string, Asset> assets;

    public Story Story { get { return story; } }
    public bool IsWithoutVoice { get { return isWithoutVoice; } }
    /// <summary>
    /// Story-finished callback, invoked by EndStory. It is separate from the transition completion
    /// passed to onWillAppear and Initialize.
    /// </summary>
    public Action completion { get; set; }

    protected ScreenEffectView screenEffectView;

    /// <summary>
    /// Asks the preload service for the Story preload list, merges the loaded assets into assets,
    /// and only then calls Initialize with the same transition completion. That completion is also
    /// handed to the service as its last argument.
    /// </summary>
    public virtual void PreloadAssetOnWillAppear(Action<IControllerTransitionStatus> completion)
    {
        Service<PreloadAssetService>
            .SharedInstance
            .SwitchOnWillAppear(PreloadAssetCodeLists.Story,
                                (_loadedAssets) =>
                                {
                                    // The merge must happen before Initialize, because
                                    // characterHelper.Initialize receives this dictionary.
                                    DictionaryExtentions.Merge(assets, _loadedAssets);
                                    Initialize(completion);
                                },
                                completion);
    }

    public override void onWillAppear(
        ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        this.controllerParameter = controllerParameter;
        // The three branches below differ only in where story and assets come from; local and
        // server stories also go through the preload step, while pre-supplied data goes straight
        // to Initialize.
        var currentstory = controllerParameter.GetValue<Story>(ParameterKey.Story);
        var currentAssetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.Assets);
        var isDataSet = controllerParameter.GetValue<bool>(ParameterKey.IsDataSet);
        isWithoutVoice = controllerParameter.GetValue<bool>(ParameterKey.IsWithoutVoice);
        if (currentstory.IsFromLocal)
        {
            // Stories flagged IsFromLocal are read from resources even when IsDataSet is also
            // true, because this check comes first.
            LoadLocalStoryDetail(currentstory, (response) =>
            {
                story = response.Story;
                assets = response.AssetDictionary;

                PreloadAssetOnWillAppear(completion);
            });
        }
        else if (isDataSet)
        {
            // The caller already supplied the story and its assets, so no request and no preload
            // are made.
            story = currentstory;
            assets = currentAssetDictionary;
            Initialize(completion);
        }
        else
        {
            // The voice flag read above is sent with the request.
            var request = new StoryReadRequest(currentstory.Id, isWithoutVoice);
            CommunicateServerOnWillAppear(request, (_response) =>
            {
                var response = (StoryReadResponse)_response;
                story = response.Story;
                assets = response.AssetDictionary;

                PreloadAssetOnWillAppear(completion);
            }, completion);
        }
    }

    public override void onAppear()
    {
        // Showing the first paragraph waits until the view appears, even though Initialize has
        // already run during onWillAppear.
        ReadParagraph(story.Paragraphs);
    }

    public override void OnDisappear()
    {
        // Only the Voice audio layer is stopped here; BGM started by SetBGM is left to other code.
        Service<AudioPlayService>.SharedInstance.Stop(AudioPlayService.AudioLayerType.Voice);
    }

    /// <summary>
    /// Wires input, creates the optional screen effect view, and reports the transition complete
    /// only after the character helper finishes initializing and shows its characters. The touch
    /// handler is attached with +=, while the fast-forward handler replaces onPress.
    /// </summary>
    protected virtual void Initialize(Action<IControllerTransitionStatus> completion)
    {
        var listener = ComponentUtil.GetComponent<TouchEventListener>(TouchLayer.gameObject);
        listener.onClick += OnTouchListener;
        if (fastForwardingButton != null)
        {
            var fastListener = ComponentUtil.GetComponent<TouchEventListener>(fastForwardingButton.gameObject);
            fastListener.onPress = OnPressFastForwarding;
        }

        if (screenEffectViewPrefab != null)
        {
            // The view is instantiated as a child of this controller. Without a prefab it stays
            // null, and SetScreenEffect then does nothing.
            screenEffectView = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
        }

        characterHelper.Initialize(story, assets, () =>
        {
            characterHelper.ShowCharacters();
            completion.Invoke(ControllerTransitionStatus.Completed);
        });
    }

    /// <summary>
    /// Re-fetches the ScenarioReader component on each call and restarts it with the given list.
    /// OnClickNext shows the first paragraph before the touch layer is enabled, so a tap cannot
    /// arrive before the reader is set up.
    /// </summary>
    public void ReadParagraph(List<Paragraph> paragraphs)
    {
        scenarioReader = ComponentUtil.GetComponent<ScenarioReader>(gameObject);
        scenarioReader.Initialize(paragraphs);
        OnClickNext();
        SetTouchable(true);
    }

    /// <summary>
    /// Both buttons are hidden first, then shown only when the reader allows that direction. At the
    /// last paragraph, any running fast-forward is also stopped.
    /// </summary>
    private void UpdatePagingButtonStatus()
    {
        previousButton.TrySetActive(false);
        fastForwardingButton.TrySetActive(false);

        if (scenarioReader.HasPrevious())
        {
            previousButton.TrySetActive(true);
        }
        if (scenarioReader.HasNext())
        {
            fastForwardingButton.TrySetActive(true);
        }
        else
        {
            SetFastForwarding(false);
        }
    }

    /// <summary>
    /// 再開時のタイムアウト (アプリ再起動までの時間) をストーリーの値にする
    /// </summary>
    public void StartConnectTimeout()
    {
        AppApplication.ApplicationTimeoutInterval = ControllerTimeoutInterval;
    }

    public void SetTouchable(bool value)
    {
        // Deactivating the layer's GameObject is what blocks taps from reaching OnTouchListener.
        TouchLayer.gameObject.SetActive(value);
    }

    public virtual void ShowUI()
    {
        messageWindow.TrySetActive(true);
    }

    public virtual void HideUI()
    {
        messageWindow.TrySetActive(false);
    }

    /// <summary>
    /// Steps back one paragraph. A paragraph with a still is skipped by recursing while earlier
    /// paragraphs remain, so the scene shown is the nearest earlier paragraph without a still, or
    /// the first paragraph if none exists. If the reader returns null, only the buttons are
    /// refreshed.
    /// </summary>
    public void OnClickPrevious()
    {
        var previousParagraph = scenarioReader.MovePreviousParagraph();
        if (previousParagraph != null)
        {
            StoryParagraph paragraph = (StoryParagraph)(previousParagraph);
            if (paragraph.Still == null)
            {
                // The scene is rebuilt from the latest non-empty value of each field in the
                // paragraphs the reader reports as previous. This means a field that the paragraph
                // leaves empty still shows what was last set.
                var lastBackground = FindLastBackground();
                var lastBgm = FindLastBGM();
                var lastCharaPositions = FindLastCharaPositions();
                var lastScreenEffect = FindLastScreenEffect();
                // Motions are looked up only for characters named in the restored positions; if no
                // positions were found, motions stay null.
                Dictionary<string, StoryCharaMotion> lastCharaMotions = null;
                if (lastCharaPositions != null)
                {
                    lastCharaMotions = FindLastCharaMotions(new List<string>(lastCharaPositions.Keys));
                }

                // Still is null on this branch, and true makes the message appear fully at once
                // instead of being captioned.
                ShowParagraph(lastBackground, paragraph.Still, lastBgm,
                              lastCharaPositions, lastCharaMotions,
                              paragraph.Message, lastScreenEffect, true);
            }
            else
            {
                if (scenarioReader.HasPrevious())
                {
                    // The recursive call refreshes the paging buttons itself, so return avoids
                    // doing it twice.
                    OnClickPrevious();
                    return;
                }
                else
                {
                    ShowParagraph(paragraph.Background, paragraph.Still, paragraph.Bgm,
                                  paragraph.CharaPositions, paragraph.CharaMotions,
                                  paragraph.Message, paragraph.ScreenEffect, true);
                }
            }
        }
        UpdatePagingButtonStatus();
    }

    public void OnClickNext()
    {
        // A tap while text is still captioning completes the text instead of advancing.
        // Fast-forwarding therefore spends one tick finishing the text and a second tick moving
        // on.
        if (messageWindow.IsCaptioning())
        {
            messageWindow.ShowAll();
        }
        else
        {
            StoryParagraph paragraph = null;

            // After a still has taken over the screen, the next tap restores the UI and shows the
            // current paragraph again rather than moving past it.
            if (stillViewModel.IsChangedStillLastEnvironment)
            {
                ShowUI();
                paragraph = (StoryParagraph)scenarioReader.GetCurrentParagraph();
            }
            else
            {
                paragraph = (StoryParagraph)(scenarioReader.MoveNextParagraph());
            }

            // A null result means the reader has no further paragraph, which ends the story.
            if (paragraph != null)
            {
                ShowParagraph(paragraph.Background, paragraph.Still, paragraph.Bgm,
                              paragraph.CharaPositions, paragraph.CharaMotions,
                              paragraph.Message, paragraph.ScreenEffect, false);
            }
            else
            {//ストーリーを終了
                EndStory();
            }
        }
        UpdatePagingButtonStatus();
    }

    public void OnTouchListener(GameObject go, Vector2 pos)
    {
        OnClickNext();
    }
    /// <summary>
    /// The button's press state is passed straight through, so fast-forwarding runs while the
    /// listener reports the button pressed and stops when it reports false.
    /// </summary>
    public void OnPressFastForwarding(GameObject go, Vector2 position, bool state)
    {
        SetFastForwarding(state);
    }

    /// <summary>
    /// The as cast also yields null for a paragraph that is not a StoryParagraph.
    /// </summary>
    public StoryParagraph GetCurrentParagraph()
    {
        var paragraph = scenarioReader.GetCurrentParagraph();
        if (paragraph == null)
        {
            return null;
        }
        return paragraph as StoryParagraph;
    }

    /// <summary>
    /// SetStill runs before the flag check because binding the still is what sets
    /// IsChangedStillLastEnvironment. When the flag is set, characters and the message are not
    /// touched for this paragraph.
    /// </summary>
    void ShowParagraph(string background, StoryStill still, string bgm,
                       Dictionary<string, StoryCharaPosition> charaPositions, Dictionary<string, StoryCharaMotion> charaMotions,
                       StoryMessage storyMessage, string screenEffect, bool showAllImmediately)
    {
        SetBackground(background);
        SetStill(still);
        SetBGM(bgm);
        SetScreenEffect(screenEffect);
        if (stillViewModel.IsChangedStillLastEnvironment == false)
        {
            characterHelper.SetCharaPositions(
                charaPositions, () =>
                {
                    // The message setup waits for the character helper to finish positioning
                    // characters.
                    SetMessageWindow(charaMotions, storyMessage, showAllImmediately);
                });
        }
    }

    void SetMessageWindow(Dictionary<string, StoryCharaMotion> charaMotions,
                          StoryMessage storyMessage, bool showAllImmediately)
    {
        // Of the three callbacks given to the window, only the last does anything: it tells the
        // character helper the paragraph has ended.
        characterHelper.InitializeParagraph();

        messageWindow.Initialize(storyMessage, () =>
        {
        }, (message) =>
        {
        }, () =>
        {
            characterHelper.EndParagraph();
        }, 0.03f);

        // With a positive MotionDelay, sound starts at once while motion and text start after the
        // wait. For example, a delay of 1 plays the voice and starts the text one wait-unit later.
        // When showAllImmediately is true, the delay is ignored.
        if (storyMessage.MotionDelay > 0 && showAllImmediately == false)
        {//SoundとモーションとメッセージをDelayさせて開始
            ActionChainManager acm = ActionChainManager.Create(this.gameObject);
            acm.Add(
                () =>
                {
                    characterHelper.StartSound(storyMessage);
                });
            acm.Wait(storyMessage.MotionDelay);

            acm.Add(
               () =>
               {
                   characterHelper.SetMotion(charaMotions);
                   characterHelper.StartParagraph(storyMessage);
                   messageWindow.StartText();
               });
            acm.Execute();
        }
        else
        {//SoundとモーションとメッセージをDelayさせずに開始
            characterHelper.StartSound(storyMessage);
            characterHelper.SetMotion(charaMotions);
            characterHelper.StartParagraph(storyMessage);
            messageWindow.StartText();
        }

        // StartText has already been called on the immediate path, so ShowAll finishes the text
        // that just started.
        if (showAllImmediately == true)
        {
            messageWindow.ShowAll();
        }
    }

    /// <summary>
    /// Reconfigures the interval component on the button at every call. While Doing is true, it
    /// calls OnClickNext every 0.2 interval units, which is the same path as a tap.
    /// </summary>
    void SetFastForwarding(bool value)
    {
        if (fastForwardingButton != null)
        {
            var callBackPerInterval = ComponentUtil.GetComponent<CallBackPerInterval>(fastForwardingButton.gameObject);
            callBackPerInterval.Interval = 0.2f;
            callBackPerInterval.Callback = OnClickNext;
            callBackPerInterval.Doing = value;
        }
    }

    /// <summary>
    /// Walks every previous paragraph in order and keeps overwriting, so the latest non-empty
    /// background wins. The result is null if none is set.
    /// </summary>
    protected string FindLastBackground()
    {
        string background = null;
        var paragraphs = scenarioReader.GetAllPreviousParagraphs();
        paragraphs.ForEach((_paragraph) =>
        {
            StoryParagraph paragraph = _paragraph as StoryParagraph;
            if (string.IsNullOrEmpty(paragraph.Background) == false)
            {
                background = paragraph.Background;
            }
        });
        return background;
    }

    /// <summary>
    /// Same last-non-empty scan as FindLastBackground. A null result makes SetBGM leave the music
    /// unchanged.
    /// </summary>
    protected string FindLastBGM()
    {
        string bgm = null;
        var paragraphs = scenarioReader.GetAllPreviousParagraphs();
        paragraphs.ForEach((_paragraph) =>
        {
            StoryParagraph paragraph = _paragraph as StoryParagraph;
            if (string.IsNullOrEmpty(paragraph.Bgm) == false)
            {
                bgm = paragraph.Bgm;
            }
        });
        return bgm;
    }

    protected string FindLastScreenEffect()
    {
        // Starts from the None key, so going back past all effects resets the screen effect
        // instead of keeping the current one.
        string effect = ScreenEffectView.ScreenEffectKey.None;
        var paragraphs = scenarioReader.GetAllPreviousParagraphs();
        paragraphs.ForEach((_paragraph) =>
        {
            StoryParagraph paragraph = _paragraph as StoryParagraph;
            if (string.IsNullOrEmpty(paragraph.ScreenEffect) == false)
            {
                effect = paragraph.ScreenEffect;
            }
        });
        return effect;
    }

    /// <summary>
    /// Only null counts as "no change" here. A paragraph with an empty position dictionary still
    /// replaces earlier positions.
    /// </summary>
    protected Dictionary<string, StoryCharaPosition> FindLastCharaPositions()
    {
        Dictionary<string, StoryCharaPosition> charaPositions = null;
        var paragraphs = scenarioReader.GetAllPreviousParagraphs();
        paragraphs.ForEach((_paragraph) =>
        {
            StoryParagraph paragraph = _paragraph as StoryParagraph;
            if (paragraph.CharaPositions != null)
            {
                charaPositions = paragraph.CharaPositions;
            }
        });
        return charaPositions;
    }

    /// <summary>
    /// For each requested character, later paragraphs overwrite earlier ones; Remove followed by
    /// Add acts as a replace. For example, motions {a:m1} then {a:m2, b:m3} with keys [a] give
    /// {a:m2}. Characters that never had a motion are left out.
    /// </summary>
    protected Dictionary<string, StoryCharaMotion> FindLastCharaMotions(List<string> charaKeys)
    {
        var charaMotions = new Dictionary<string, StoryCharaMotion>();
        var paragraphs = scenarioReader.GetAllPreviousParagraphs();
        paragraphs.ForEach((_paragraph) =>
        {
            StoryParagraph paragraph = _paragraph as StoryParagraph;
            if (paragraph.CharaMotions != null)
            {
                charaKeys.ForEach((_charaKey) =>
                {
                    StoryCharaMotion charaMotion = null;
                    if (paragraph.CharaMotions.TryGetValue(_charaKey, out charaMotion))
                    {
                        charaMotions.Remove(_charaKey);
                        charaMotions.Add(_charaKey, charaMotion);
                    }
                });
            }
        });
        return charaMotions;
    }

    void SetBackground(string background)
    {
        backgroundViewModel.BindEntityToView(assets, background);
    }

    void SetStill(StoryStill still)
    {
        // When binding marks the still as changed, fast-forwarding stops and the message window is
        // hidden. The still then stays alone on screen until the next tap restores the UI.
        stillViewModel.BindEntityToView(assets, still);
        if (stillViewModel.IsChangedStillLastEnvironment)
        {
            SetFastForwarding(false);
            HideUI();
        }
    }

    void SetBGM(string bgm)
    {
        // A null or empty BGM code leaves whatever is already playing untouched.
        if (string.IsNullOrEmpty(bgm) == false)
        {
            Service<AudioPlayService>
                .SharedInstance
                .PlayLoop(this.name, bgm, AudioPlayService.AudioLayerType.BGM, true, 1f, 0f);

            // Playback is requested before the existence check, so a missing asset code is only
            // reported to the debug helper.
            if (!SingletonInstance<AudioAssetStore>.SharedInstance.ContainsAssetCode(bgm))
            {
                StoryDebugHelper.BGMAssetNotFound(bgm);
            }
        }
    }

    void SetScreenEffect(string screenEffect)
    {
        // The effect needs both layer depths, so nothing is applied unless the view and both
        // layers exist.
        if (screenEffectView != null && screenEffectLayer != null && backgroundEffectLayer != null)
        {
            screenEffectView.SetEffect(
                screenEffect, screenEffectLayer.LayerDepth, backgroundEffectLayer.LayerDepth, false);
        }
    }

    /// <summary>
    /// Stops the interval callback first so it cannot keep calling OnClickNext after the story
    /// ends. completion may be unset.
    /// </summary>
    protected virtual void EndStory()
    {
        SetFastForwarding(false);

        if (completion != null)
        {
            completion.Invoke();
        }
    }

    /// <summary>
    /// Builds a resource path from story type and id; for example, a tutorial story with id 3 reads
    /// "Texts/Story/Scenario/story_tutorial_3.json". The callback runs only after the parsed
    /// response's asset dictionary has been loaded by ResourceLoader.
    /// </summary>
    void LoadLocalStoryDetail(Story story, Action<StoryDetailResponse> completion)
    {
        var path = "";
        if (story.Type == global::Story.StoryType.Tutorial)
        {
            path = "Texts/Story/Scenario/story_tutorial_" + story.Id.ToString() + ".json";
        }
        else
        {
            path = "Texts/Story/Scenario/story_local_" + story.Id.ToString() + ".json";
        }

        var json = Resources.Load<TextAsset>(path).text;
        var serializer = new GKJsonSerializer();
        serializer.Deserialize(json, (_dictionary) =>
        {
            var response = new StoryDetailResponse();
            response.Initialize(_dictionary);
            var resourceLoader = new ResourceLoader();
            resourceLoader.Load(response.AssetDictionary, (_loader) =>
            {
                completion.Invoke(response);
            });
        });
    }

    /// <summary>
    /// Completes the current text like a tap would, but never advances to the next paragraph.
    /// </summary>
    public void ShowAllMessage()
    {
        if (messageWindow.IsCaptioning())
        {
            messageWindow.ShowAll();
        }
    }

    /// <summary>
    /// A paragraph counts as complete only when the text has fully appeared and the character
    /// helper reports no sound playing.
    /// </summary>
    public bool IsParagraphComplete()
    {
        return messageWindow.IsCaptioning() == false &&
               characterHelper.IsSoundPlaying() == false;
    }

    public bool IsChangedStillCurrentParagraph()
    {
        return stillViewModel.IsChangedStillLastEnvironment;
    }
}
