/*
 * Shows a character's still images, either as a grid list or as a single still in a detail view.
 * onWillAppear fetches the stills for the given character id. onAppear gives all of them to the
 * detail view, then opens either the still whose id was passed in or the list. The list is built
 * once and kept, so switching only toggles the two root objects. Opening a detail view registers a
 * back-key action that returns to the list.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CharacterStillListController : AppPrefabController
{
    [SerializeField]
private VisibleChangeItemSizeListScrollView  scrollView;
[SerializeField]
private StillScrollViewItem  scrollViewItemPrefab;
[SerializeField]
private UILabel  titleText;
[SerializeField]
private UILabel  unlockedPercentagePointText;
[SerializeField]
private StillDetailScrollView  detailView;
[SerializeField]
private GameObject  listObjectsRoot;
[SerializeField]
private GameObject  detailObjectsRoot;

    private int characterId;
    /// <summary>
    /// A value above zero asks for that still's detail view to open directly.
    /// </summary>
    private int stillIdInControllerParameter;
    /// <summary>
    /// Guards ChangeToListView so the rows are created only on the first visit and never
    /// duplicated.
    /// </summary>
    private bool listViewInitialized;
    private CharacterStillListResponse response;

    public class ParameterKey
    {
        public static readonly string CharacterId = "character_id";
        public static readonly string StillId = "still_id";
    }

    public static string PrefabDirPath { get { return "Prefabs/Still"; } }
    public static string PrefabName { get { return "CharacterStillListController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // 遷移元から引き受けるパラメータ
        characterId = controllerParameter.GetValue<int>(ParameterKey.CharacterId);
        stillIdInControllerParameter = controllerParameter.GetValue<int>(ParameterKey.StillId);

        var request = new CharacterStillListRequest(characterId);
        CommunicateServerOnWillAppear(request, _response =>
        {
            response = (CharacterStillListResponse)_response;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        detailView.Initialize(response.Stills, response.AssetDictionary, response.StillIdUnlockedMap, response.StillIdStoryMap);
        UpdateView();
    }

    private void UpdateView()
    {
        SetEntityToViewModels();
    }

    private void SetEntityToViewModels()
    {
        if (stillIdInControllerParameter > 0)
        {
            // Stillの指定があったときはDetailViewを表示
            foreach (var v in response.Stills)
            {
                // If no still has the requested id, the loop ends and the list is shown instead.
                if (v.Id == stillIdInControllerParameter)
                {
                    ChangeToDetailView(v, response.StillIdStoryMap[v.Id]);
                    return;
                }
            }
        }

        // それ以外はListViewを表示
        ChangeToListView();
    }

    private void ChangeToDetailView(Still still, Story story)
    {
        UIUtil.TrySetActive(detailObjectsRoot, true);
        UIUtil.TrySetActive(listObjectsRoot, false);

        detailView.Show(still);

        // Each opening of a detail view adds one such entry to the back-key service.
        Service<BackKeyService>.SharedInstance.AddViewType(() => // ListViewに戻るためにBackKeyServiceに追加
        {
            ChangeToListView();
        });
    }

    private void ChangeToListView()
    {
        if (!listViewInitialized)
        {
            UIUtil.TrySetText(titleText, SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(characterId));

            // With zero stills it shows 0 rather than dividing by zero. For example, 7 unlocked of
            // 20 gives 35, while 1 of 8 gives 12.5, which Math.Round rounds to the even value 12.
            double percentage = response.Stills.Count == 0 ? 0 : Math.Round((float)response.UnlockedCount / response.Stills.Count * 100);
            UIUtil.TrySetText(unlockedPercentagePointText, percentage.ToString());

            List<UIWidget> widgets = new List<UIWidget>();
            // Each row item holds up to three stills. With 8 stills, rows start at 0, 3 and 6, and
            // the last row gets only stills 6 and 7.
            for (int i = 0; i < response.Stills.Count; i += 3)
            {
                var go = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
                var item = go.GetComponent<StillScrollViewItem>();
                List<Still> stillsForViewItem = new List<Still>(3);
                stillsForViewItem.Add(response.Stills[i]);
                if (response.Stills.Count > i + 1) stillsForViewItem.Add(response.Stills[i + 1]);
                if (response.Stills.Count > i + 2) stillsForViewItem.Add(response.Stills[i + 2]);
                item.Initialize(stillsForViewItem, response.AssetDictionary, (_still) =>
                {
                    ChangeToDetailView(_still, response.StillIdStoryMap[_still.Id]);
                });
                UIWidget widget = item.GetComponent<UIWidget>();
                widgets.Add(widget);
            }

            // The scroll view reports visibility changes per row, and each row item is told to
            // show or hide to match.
            scrollView.Initialize(widgets, null, (_widget, _state) =>
            {
                StillScrollViewItem _item = _widget.GetComponent<StillScrollViewItem>();
                _item.SetVisible(_state);
            });

            listViewInitialized = true;
        }

        UIUtil.TrySetActive(detailObjectsRoot, false);
        UIUtil.TrySetActive(listObjectsRoot, true);
    }

#region Button Event Handler

    public void OnClickedFullScreenStill()
    {
        // Runs the back-key service, so a full-screen tap takes the same path as the back key,
        // such as the return to the list that ChangeToDetailView added.
        Service<BackKeyService>.SharedInstance.Execute();
    }

#endregion
}
