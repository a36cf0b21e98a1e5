/*
 * Lists a character's stories by category and lets the player unlock them with release tickets.
 * SetResponse splits the server response into per-category lists, and UpdateView rebuilds the
 * story list view for the current storyType from those lists. onWillAppear fetches the data and
 * builds the view before the transition completes. onAppear wires the category navigation, whose
 * callbacks change storyType and rebuild the view, then selects the character category. Releasing
 * a story, or a reload requested by the list view, fetches the whole list again and repeats
 * SetResponse and UpdateView.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterStoryListController : AppPrefabController
{
    [SerializeField]
private CharacterViewModel  characterViewModel;
[SerializeField]
private StoryChapterListNavigationMenu  navigation;
[SerializeField]
private Header  header;
[SerializeField]
private UILabel  storyReleaseTicketCount;

    private StoryListView listView;

    private Character character;
    /// <summary>
    /// Stories grouped by type; SetResponse creates an entry for every StoryType value, even when
    /// that type has no stories.
    /// </summary>
    private Dictionary<Story.StoryType, List<Story>> storyMapAsType;
    private Dictionary<Story.StoryType, List<int>> storyIdMapAsType;
    /// <summary>
    /// Ids of unread stories per type, always a subset of the matching storyIdMapAsType list.
    /// </summary>
    private Dictionary<Story.StoryType, List<int>> unreadStoryIdMapAsType;
    private Dictionary<string, Asset> assets;
    private List<UserReleasedStory> releasedStories;
    /// <summary>
    /// Ticket count shown in storyReleaseTicketCount; the list view also updates it after a ticket
    /// is spent.
    /// </summary>
    private int releaseTicketsCount;

    /// <summary>
    /// The category currently shown; the navigation callbacks set it and UpdateView reads it.
    /// </summary>
    private Story.StoryType storyType;

    public static string PrefabDirPath { get { return "Prefabs/Character"; } }
    public static string PrefabName { get { return "CharacterStoryListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // 遷移元からパラメータを取得
        var characterId = controllerParameter.GetValue<int>(CharacterDetailController.ParameterKey.CharacterId);

        // create request object.
        var request = CreateRequest(characterId);

        // api call.
        CommunicateServerOnWillAppear(request, _response =>
        {
            SetResponse(_response);
            UpdateView();
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        characterViewModel.BindEntityToView(assets, character);
        header.SetParentTitle(SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(character.Id));

        // The first four callbacks each pick a category and rebuild the list. The fifth leaves for
        // the still gallery, carrying this character's id and an attached return action.
        navigation.Initialize(() =>
        {
            // カテゴリ：本編選択
            storyType = Story.StoryType.Main;
            UpdateView();
        }, () => {
            // カテゴリ：イベント選択
            storyType = Story.StoryType.Event;
            UpdateView();
        }, () => {
            // カテゴリ：好感度ストーリー選択
            storyType = Story.StoryType.Character;
            UpdateView();
        }, () => {
            // カテゴリ：ガシャ選択
            storyType = Story.StoryType.Gacha;
            UpdateView();
        }, () => {
            // イラストギャラリーへ
            // 遷移用パラメータ生成
            var parameter = CreateControllerParameterAddedReturnAction();
            // キャラクターID
            parameter.Add(CharacterStillListController.ParameterKey.CharacterId, character.Id);

            // イラストギャラリーへ
            AppApplication.SwitchController<CharacterStillListController>(parameter);
        },
        Story.StoryType.Character);

        // Selects the character category once at start-up, matching the initial type passed above.
        navigation.OnClickCharacter();
    }

    private ServerRequest CreateRequest(int characterId)
    {
        // Asks for all stories of the character; the same request is built again on each reload.
        return new StoryListRequest
        {
            // パラメータ : characterId
            SearchType = Story.SearchType.All,
            CharacterId = characterId,
        };
    }

    private void SetResponse(ServerResponse _response)
    {
        var response = _response as StoryListResponse;
        releaseTicketsCount = response.StoryReleaseTicketsCount;
        assets = response.AssetDictionary;

        // Story.StoryTypeの値ごとにリストを初期化
        storyMapAsType = new Dictionary<Story.StoryType, List<Story>>();
        storyIdMapAsType = new Dictionary<Story.StoryType, List<int>>();
        unreadStoryIdMapAsType = new Dictionary<Story.StoryType, List<int>>();
        foreach (Story.StoryType val in Enum.GetValues(typeof(Story.StoryType)))
        {
            // ※必ずStory.StoryTypeの値の数分用意されていること※
            storyMapAsType.Add(val, new List<Story>());
            storyIdMapAsType.Add(val, new List<int>());
            unreadStoryIdMapAsType.Add(val, new List<int>());
        }

        // タイプごとにストーリーを振り分け
        response.Stories.ForEach(_story =>
        {
            storyMapAsType[_story.Type].Add(_story);
            storyIdMapAsType[_story.Type].Add(_story.Id);
            if (response.UnreadStoryIds.Contains(_story.Id))
            {
                unreadStoryIdMapAsType[_story.Type].Add(_story.Id);
            }
        });

        // 解放済みストーリー
        releasedStories = response.UserReleasedStories;

        // ストーリー画面に表示するために、キャラクター情報を取得
        character = response.Character;
    }

    private void UpdateView()
    {
        // ストーリー解放チケット枚数
        UIUtil.TrySetText(storyReleaseTicketCount, releaseTicketsCount);

        // 表示されているリストを削除
        if (this.listView != null)
        {
            // Closes the previous list view before adding a new one, so each rebuild leaves a
            // single list view on the layer.
            this.listView.Close();
        }

        this.listView = this.AddView<StoryListView>(StoryListView.Prefab, LayerDefine.LayerDepth.UILayerL4);

        var headerText = string.Empty; // ヘッダ部のとなりに表示する文言
        switch (storyType)
        {
            case Story.StoryType.Main:
                headerText = string.Format("{0} {1}", SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(character.Id), AppLocalization.Dictionary.StoryMainChapter);
                listView.Initialize(StoryListView.UnReleaseViewType.Nothing, false,
                    headerText, storyIdMapAsType[storyType], unreadStoryIdMapAsType[storyType], storyMapAsType[Story.StoryType.Main].Count, storyMapAsType[storyType],
                    releasedStories, null, releaseTicketsCount, true, true, 0);
                break;
            case Story.StoryType.Event:
                headerText = string.Format("{0} {1}", SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(character.Id), AppLocalization.Dictionary.StoryEventChapter);
                listView.Initialize(StoryListView.UnReleaseViewType.Nothing, false,
                    headerText, storyIdMapAsType[storyType], unreadStoryIdMapAsType[storyType], storyMapAsType[Story.StoryType.Event].Count, storyMapAsType[storyType],
                    releasedStories, null, releaseTicketsCount, true, true, 0);
                break;
            case Story.StoryType.Character:
                headerText = string.Format("{0} {1}", SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(character.Id), AppLocalization.Dictionary.StoryCharacterChaper);
                // Only the character category uses the Locked view type for unreleased stories;
                // the other three use Nothing, and every other argument is built the same way.
                listView.Initialize(StoryListView.UnReleaseViewType.Locked, false,
                    headerText, storyIdMapAsType[storyType], unreadStoryIdMapAsType[storyType], storyMapAsType[Story.StoryType.Character].Count, storyMapAsType[storyType],
                    releasedStories, null, releaseTicketsCount, true, true, 0);
                break;
            case Story.StoryType.Gacha:
                headerText = string.Format("{0} {1}", SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(character.Id), AppLocalization.Dictionary.StoryGachaChapter);
                listView.Initialize(StoryListView.UnReleaseViewType.Nothing, false,
                    headerText, storyIdMapAsType[storyType], unreadStoryIdMapAsType[storyType], storyMapAsType[Story.StoryType.Gacha].Count, storyMapAsType[storyType],
                    releasedStories, null, releaseTicketsCount, true, true, 0);
                break;
            default:
                // ここには来ない
                break;
        }

        // The callbacks are set on each new list view after Initialize, since the old view and its
        // callbacks were closed above.
        listView.OnReleaseStory = (_story) =>
        {
            // 解放ボタンをタップしたストーリーの開封処理
            OnReleaseStory(_story);
        };

        // Keeps this controller's count and its label in step with tickets spent inside the list
        // view.
        listView.OnChangeReleaseTicketsCount = (_releaseTicketsCount) =>
        {
            releaseTicketsCount = _releaseTicketsCount;
            UIUtil.TrySetText(storyReleaseTicketCount, releaseTicketsCount);
        };

        listView.OnReload = () =>
        {
            Reload();
        };
    }

    /// <summary>
    /// Fetches again with the current character's id and rebuilds the view; the optional completion
    /// runs only after the rebuild.
    /// </summary>
    private void Reload(Action completion = null)
    {
        // create request object.
        var request = CreateRequest(character.Id);

        // api call.
        CommunicateServer(request, _response =>
        {
            SetResponse(_response);
            UpdateView();

            if (completion != null)
            {
                completion();
            }
        });

    }

    private void OnReleaseStory(Story story)
    {
        var request = new StoryReleaseRequest(story.Id);
        CommunicateServer(request, _response => {

            // 正常終了時はリストを再読込して解放演出を表示
            if (_response.AppStatusCode == AppStatus.Code.OK)
            {
                Reload(() =>
                {
                    var unlockStoryView = this.ParentController().PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
                    unlockStoryView.SetMainStory(story.Chapter, story, true);
                    unlockStoryView.PlayAnimation();
                });
            }
        });
    }
}
