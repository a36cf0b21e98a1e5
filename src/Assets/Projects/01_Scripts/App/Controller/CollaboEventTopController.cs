/*
 * Runs the top screen of a collaboration event. It loads the event, the player's progress, an
 * optional newly unlocked story and the released present stories, shows them, and drives the quiz
 * and story-unlock flow. onWillAppear stores the response in fields; onAppear draws the screen and
 * then either plays the unlock story view or asks the server for the next quiz. A correct quiz
 * answer replaces the cached progress and released stories, redraws the screen, and then shows the
 * unlocked story or chains another quiz while any remain. Buttons open the rules page, launch the
 * partner app or its store page, move to the present list or start quests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventTopController : AppPrefabController
{
    // Prefabのパス
    public static string PrefabDirPath { get { return "Prefabs/Campaign"; } }

    // Prefabの名前
    public static string PrefabName { get { return "CollaboEventTopController"; } }

    [SerializeField]
    CollaboEventViewModel viewModel = null;

    // アプリを起動するボタンのテキストに名前を入れる
    [SerializeField]
    NavigationButton openAppButton = null;

    [SerializeField]
    IconBadge iconBadge = null;

    // 取得した情報をローカルに保持する
    CollaboEvent collaboEvent;
    /// <summary>
    /// Source of ReceivablePresentCount for the badge; replaced after each correct quiz answer.
    /// </summary>
    CollaboEventUser collaboEventUser;

    /// <summary>
    /// Story unlocked by the last request, if any; when it is non-null, onAppear shows the unlock
    /// view instead of a quiz.
    /// </summary>
    Story unlockedStory;
    /// <summary>
    /// Released present stories; each entry with Readed false adds one to the badge count.
    /// </summary>
    List<UserReleasedStory> userReleasedPresentStories;
    Dictionary<string, Asset> assetMap;
    
    // ParameterKeys
    public class ParameterKey
    {
        /// <summary>
        /// Key shared with CollaboEventPresentListController, which reads the event id under this
        /// same key.
        /// </summary>
        public static readonly string CollaboEventId = "CollaboEventId";
    }

    // overrides

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        // イベントIDを受け取る
        int collaboEventId = controllerParameter.GetValue<int>(ParameterKey.CollaboEventId);

        // 通信を行う
        var request = new CollaboEventRequest(collaboEventId);

        CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
        {
            // CollaboEventResponseを受け取る
            var response = _response as CollaboEventResponse;

            // localに保持する
            collaboEvent = response.CollaboEvent;
            collaboEventUser = response.CollaboEventUser;
            unlockedStory = response.UnlockedStory;

            assetMap = response.AssetDictionary;
            userReleasedPresentStories = response.UserReleasedPresentStories;

            // 完了
            completion(GameKit.ControllerTransitionStatus.Completed);

        }, completion);
    }

    public override void onAppear()
    {
        // データセットと表示更新
        UpdateView();

        // ストーリー解放アニメーションの表示
        if (unlockedStory != null)
        {
            // No quiz is requested after an unlock view, since OnStoryComplete only marks stories
            // read and redraws.
            ShowUnlockStoryView(unlockedStory);
        }
        else
        {
            ShowNextQuiz();
        }
    }

    // private functions

    private void ShowUnlockStoryView(Story story)
    {
        UnlockStoryView unlockStoryView = this.PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab);
        // subtitle_textに読書を表示するためにchapterをここで渡す
        unlockStoryView.SetMainStory(story.Chapter, story);
        unlockStoryView.PlayAnimation();

        // 会話読了後ビューを閉じる直前に実行する
        unlockStoryView.OnStoryComplete = () => {

            // 開放したストーリーが配布リストに存在する場合はreadedをtrueに更新する
            foreach (var userReleasedPresentStory in userReleasedPresentStories)
            {
                // Every released entry whose StoryId equals the unlocked story is marked read, so
                // the badge drops by one per match on the following UpdateView.
                if (story.Id == userReleasedPresentStory.StoryId)
                {
                    userReleasedPresentStory.Readed = true;
                }
            }

            // 更新
            UpdateView();
        };
    }

    // 未回答のクイズがあれば出題し、正解で解放したストーリーを見せる
    private void ShowNextQuiz()
    {
        CommunicateServer(new CollaboEventNextQuizRequest(collaboEvent.Id), (ServerResponse _response) =>
        {
            var quiz = (_response as CollaboEventNextQuizResponse).CollaboEventQuiz;
            // A null quiz means none is pending, so nothing is shown.
            if (quiz == null)
            {
                return;
            }
            var quizView = PresentModalView<CollaboEventQuizView>(CollaboEventQuizView.Prefab, true);
            quizView.Initialize(collaboEvent, quiz, _response.AssetDictionary);
            quizView.PlayAnimation();
            quizView.AddOnCloseDelegate((_layer) =>
            {
                var answer = quizView.CollaboEventAnsweQuizResponse;
                // Closing without an answer, or with a wrong one, leaves the cached data and the
                // screen unchanged and ends the chain.
                if (answer == null || !answer.Corrected)
                {
                    return;
                }
                collaboEventUser = answer.CollaboEventUser;
                userReleasedPresentStories = answer.UserReleasedPresentStories;
                UpdateView();
                // An unlocked story takes priority over further quizzes. Otherwise the next quiz
                // is fetched only while RemainQuizCount is above zero, so this method repeats once
                // per correct answer.
                if (answer.UnlockedStory != null)
                {
                    ShowUnlockStoryView(answer.UnlockedStory);
                }
                else if (answer.RemainQuizCount > 0)
                {
                    ShowNextQuiz();
                }
            });
        });
    }

    private void UpdateView()
    {
        // Called on appear, after a story is read and after a correct answer, so it must rely only
        // on the cached fields.
        viewModel.BindEntityToView(assetMap, collaboEvent);

        // アプリ名が null or empty の場合はボタンを非表示にする
        if(!String.IsNullOrEmpty(collaboEvent.AppName))
        {
            GameKit.UIUtil.TrySetActive(openAppButton, true);
            // openAppButtonのLabelにコラボアプリの名前を表示する
            openAppButton.ChangeText(String.Format(AppLocalization.Dictionary.CollaboEventOpenApp, collaboEvent.AppName));
        }
        else
        {
            GameKit.UIUtil.TrySetActive(openAppButton, false);
        }

        // プレゼントボタン
        UpdatePresentButton();
    }

    // private functions

    // プレゼントボタンを更新する
    private void UpdatePresentButton()
    {
        // The badge value is the server-counted receivable presents plus the released stories not
        // yet read. Example: 2 receivable and 3 stories with one unread gives 3; a total of 0
        // clears the text.
        int receivablePresentCount = collaboEventUser.ReceivablePresentCount;
        foreach(var userReleasedPresentStory in userReleasedPresentStories)
        {
            if(!userReleasedPresentStory.Readed)
            {
                receivablePresentCount++;
            }
        }

        if (receivablePresentCount > 0)
        {
            iconBadge.Text = receivablePresentCount.ToString();
        }
        else
        {
            // バッヂを表示しない
            iconBadge.Text = string.Empty;
        }
    }

    // events

    // ルールページを開く
    public void OnClickAboutCollaboEvent()
    {
        // collaboEvent.Idを文字列としてURLを組む
        string ruleUrl = String.Format(AppLocalization.Dictionary.CollaboEventRuleURLFormat, collaboEvent.Id.ToString());

        // ブラウザを通して外部リンク（Website）を開く
        GameKit.Service<BrowserService>.SharedInstance.OpenURL(ruleUrl);
    }

    // アプリ名の部分が押された時の処理
    public void OnClickCollaboApplicationOpen()
    {
        // アプリを開く
        if(NativeUtil.CheckInstalled(collaboEvent.UrlSchema, collaboEvent.PackageName))
        {
            // The installed check uses both the URL scheme and the package name; when it fails,
            // the store page URL is opened instead.
            GameKit.Service<BrowserService>.SharedInstance.OpenURL(collaboEvent.UrlSchema);
        }
        else
        {
            GameKit.Service<BrowserService>.SharedInstance.OpenURL(collaboEvent.GooglePlayUrl);
        }
    }

    // 配布一覧ビューへ遷移する
    public void OnClickShowMissionList()
    {
        // controllerパラメータを作成
        var controllerParameter = CreateControllerParameterAddedReturnAction();

        // イベントのIdをセット
        controllerParameter.Add(ParameterKey.CollaboEventId, collaboEvent.Id);
     
        // 配布リストビューへ遷移する
        AppApplication.SwitchController<CollaboEventPresentListController>(controllerParameter);
    }

    // クエストボタンを押された時の処理
    public void OnClickQuest()
    {
        // クエストスタート情報のチェック
        CommunicateServer(new QuestCurrentRequest(), Loading.LoadingViewType.Mini, (ServerResponse _response) =>
        {
            // クエストカテゴリー
            if (_response.AppControllerName.Equals(typeof(QuestCategoryListController).Name))
            {
                // The event-category quest list opens with a return action back to this screen.
                var parameter = CreateControllerParameterAddedReturnAction();
                parameter[QuestCategoryListController.ParameterKey.CategoryType] = QuestCategory.CategoryType.Event;
                AppApplication.SwitchController<QuestCategoryListController>(parameter);
            }
            // クエストスタートへ
            else if (_response.AppControllerName.Equals(typeof(QuestController).Name))
            {
                // A QuestController answer is routed to QuestPrepareController with the opening
                // turned off, using a fresh parameter that has no return action.
                AppApplication.SwitchController<QuestPrepareController>(new GameKit.ControllerParameter() { { QuestController.ParameterKey.ShowOpening, false } });
            }
            // その他
            else
            {
                // Any other controller name is switched to by name.
                AppApplication.SwitchController(_response.AppControllerName);
            }
        });
    }
}
