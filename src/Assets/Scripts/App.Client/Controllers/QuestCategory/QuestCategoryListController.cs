/*
 * Shows the quest category list for one category type: Normal, Weekday or Event. onWillAppear uses
 * the type from the controller parameter, or Normal by default, and loads that type's categories,
 * user progress and assets. onAppear binds the list and user view, highlights the matching
 * side-menu button, unlocks quest achievements and may run the category tutorial. The side-menu
 * buttons fetch another type and rebind in place without leaving the screen. Choosing a category
 * or the settings button switches controllers with a back-key action that reopens this screen on
 * the type then current.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using GameKit;

/// <summary>
/// クエストのカテゴリ一覧画面
/// </summary>
public class QuestCategoryListController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string CategoryType = "categoryType";
    }

    /// <summary>
    /// Prefabのディレクトリパス
    /// </summary>
    public static string PrefabDirPath
    {
        get { return "Prefabs/QuestCategoryList"; }
    }

    /// <summary>
    /// Prefabの名前
    /// </summary>
    public static string PrefabName
    {
        get { return "QuestCategoryListController"; }
    }

	protected override string BGMAssetCode {
		get { return PreloadAssetCodes.BGMMain; }
	}

    [SerializeField]
    private UserViewModel userViewModel;

    [SerializeField]
    private QuestCategoryListView listView;

    [SerializeField]
    private QuestCategorySideMenu sideMenu;

    [SerializeField]
    private QuestCategoryScrollViewBackground scrollViewBackground;

    /// <summary>
    /// 現在のカテゴリタイプ
    /// </summary>
    private QuestCategory.CategoryType currentCategoryType = QuestCategory.CategoryType.Normal;

    /// <summary>
    /// クエストのカテゴリリスト
    /// </summary>
    private List<QuestCategory> questCategories;

    /// <summary>
    /// ユーザーのクエストカテゴリリスト
    /// </summary>
    private List<UserQuestCategory> userQuestCategories;

    /// <summary>
    /// アセット情報
    /// </summary>
    private Dictionary<string, Asset> assetDictionary;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        if ((controllerParameter != null) && controllerParameter.ContainsKey(QuestCategoryListController.ParameterKey.CategoryType))
        {
            // The stored object is cast straight to CategoryType. CreateBackKeyAction stores a
            // CategoryType under this key, so the cast matches what it puts there.
            currentCategoryType = (QuestCategory.CategoryType)controllerParameter[QuestCategoryListController.ParameterKey.CategoryType];
        }

        var request = new QuestCategoryListRequest(currentCategoryType);
        this.CommunicateServerOnWillAppear(request, (_response) =>
            {
                var response = _response as QuestCategoryListResponse;
                questCategories = response.QuestCategories;
                userQuestCategories = response.UserQuestCategories;
                assetDictionary = response.AssetDictionary;
                completion(ControllerTransitionStatus.Completed);
            }, completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();

		// チュートリアル完了後は戻るキーでマイページに遷移
		if (TutorialConductor.IsTutorialFinished())
		{
			BackKeyService.SharedInstance.AddControllerType(() => {
				AppApplication.SwitchController<MyPageController>();
			});
		}

        // UpdateView binds the list from the data loaded in onWillAppear, and UpdateActiveButton
        // then highlights the side-menu button for currentCategoryType.
        UpdateView();

        sideMenu.InitButtons();
        UpdateActiveButton();

        // 図鑑のクエスト系実績を解除
        RookieMissionAchievementConnector.UnlockQuestCategoryAchievements(userQuestCategories);

        // チュートリアル
		if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.Quest))
		{
            // The current item is captured for the tap guide, but the final click goes to
            // listView.CurrentItem as it is when the tap happens.
            var item = listView.CurrentItem;
			TutorialConductor.PlayTutorialAsObservable(TutorialConductor.TutorialType.QuestCategory1).SelectMany(_ => {
				return TutorialConductor.ViewTapGuideAsObservable(item);
			}).Subscribe(_ => listView.CurrentItem.OnClick());
		}
    }

    /// <summary>
    /// 表示系の更新
    /// </summary>
    private void UpdateView()
    {
        // OnClickCategory is handed to the list as the selection callback.
        listView.Initialize(this.questCategories, this.userQuestCategories, this.assetDictionary, this.OnClickCategory);
        userViewModel.BindEntityToView(Service<UserService>.SharedInstance.User);
    }

    /// <summary>
    /// クエストのカテゴリがクリックされた時のイベント
    /// </summary>
    /// <param name="questCategory">クエストのカテゴリ</param>
    /// <param name="userQuestCategory">ユーザーのクエストカテゴリ情報</param>
    private void OnClickCategory(QuestCategory questCategory, UserQuestCategory userQuestCategory)
    {
        var controllerParameter = new ControllerParameter();
        // The back-key action reads currentCategoryType when the key is pressed, not when the
        // action is created, so it reopens on the last selected type.
        controllerParameter.BackKeyAction = this.CreateBackKeyAction();
        controllerParameter.Add(QuestListController.ParameterKey.AssetDictionary, this.assetDictionary);
        controllerParameter.Add(QuestListController.ParameterKey.QuestCategory, questCategory);
        controllerParameter.Add(QuestListController.ParameterKey.UserQuestCategory, userQuestCategory);
        //音声を止めたくないので、このままで画面遷移する
        controllerParameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets,true);
        AppApplication.SwitchController<QuestListController>(controllerParameter);
    }

    private void OnClickSideMenuButton(QuestCategory.CategoryType categoryType)
    {
        // currentCategoryType and the data fields change only inside the success callback, so a
        // failed request leaves the previous type and list on screen.
        var request = new QuestCategoryListRequest(categoryType);
        CommunicateServer(request, (_response) =>
            {
                this.currentCategoryType = categoryType;
                var response = _response as QuestCategoryListResponse;
                this.questCategories = response.QuestCategories;
                this.userQuestCategories = response.UserQuestCategories;
                this.assetDictionary = response.AssetDictionary;
                UpdateView();
                UpdateActiveButton();
                // Runs after the rebind, so assets that only the previous category's list used are
                // no longer referenced and can be unloaded.
                UnityEngine.Resources.UnloadUnusedAssets();
            });
    }

    private void UpdateActiveButton()
    {
        // Any type other than these three leaves the side-menu highlight as it was.
        switch (this.currentCategoryType)
        {
            case QuestCategory.CategoryType.Normal:
                sideMenu.SetActiveNormalButton();
                break;
            case QuestCategory.CategoryType.Weekday:
                sideMenu.SetActiveWeekdayButton();
                break;
            case QuestCategory.CategoryType.Event:
                sideMenu.SetActiveEventButton();
                break;
        }
    }

    /// <summary>
    /// サイドメニューのノーマルボタン押下時のイベント
    /// </summary>
    public void OnClickSideMenuNormal()
    {
        OnClickSideMenuButton(QuestCategory.CategoryType.Normal);
    }

    /// <summary>
    /// サイドメニューのウィークデイボタン押下時のイベント
    /// </summary>
    public void OnClickSideMenuWeekdayEvent()
    {
        OnClickSideMenuButton(QuestCategory.CategoryType.Weekday);
    }

    /// <summary>
    /// サイドメニューのクエストイベントボタン押下時のイベント
    /// </summary>
    public void OnClickSideMenuEvent()
    {
        OnClickSideMenuButton(QuestCategory.CategoryType.Event);
    }

    /// <summary>
    /// 設定ボタン押下時のイベント
    /// </summary>
    public void OnClickSetting()
    {
        var controllerParameter = new ControllerParameter();
        controllerParameter.BackKeyAction = CreateBackKeyAction();
        // The settings screen receives FromQuestDetailScene set to true, with a back-key action
        // that returns to this list on the current type.
        controllerParameter.Add(AppSettingController.ParameterKey.FromQuestDetailScene, true);
        AppApplication.SwitchController<AppSettingController>(controllerParameter);
    }

    /// <summary>
    /// 戻るキーのイベントを生成
    /// </summary>
    /// <returns>戻るキーのイベント</returns>
    private Action CreateBackKeyAction()
    {
        return () =>
            {
                var backKeyControllerParameter = new ControllerParameter();
                // The type is passed back under this screen's own key, which onWillAppear reads to
                // restore the same category type.
                backKeyControllerParameter.Add(QuestCategoryListController.ParameterKey.CategoryType, currentCategoryType);
                AppApplication.SwitchController<QuestCategoryListController>(backKeyControllerParameter);
            };
    }
}
