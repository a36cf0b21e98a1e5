/*
 * Lists an event's distance bonuses page by page and lets the user claim them one at a time or a
 * page at a time. The first page comes from the request in onWillAppear. onAppear hands the view
 * three callbacks, so the view drives claiming and paging. After a single or whole-page claim,
 * either of the two extra callbacks reloads the current page so the list is fetched again from the
 * server.
 */
using UnityEngine;

public class YowapedaDistanceBonusListController : AppPrefabController
{
  // UI Elements

  [SerializeField]
  private PointBonusView pointBonusView;
  [SerializeField]
  private Header header;

  /// <summary>
  /// Set only in onWillAppear; the reload and claim handlers use locals instead. ReceiveAllItems
  /// still reads TotalPageCount and PageTitle from here, so those values come from the first load.
  /// </summary>
  private CollaboEventYowapedaDistanceBonusesResponse response;


  // Progress

  public static string PrefabDirPath { get { return "Prefabs/Yowapeda"; } }

  public static string PrefabName { get { return "YowapedaDistanceBonusListController"; } }

  public override void onWillAppear
    (
        GameKit.ControllerParameter controllerParameter,
        System.Action<GameKit.IControllerTransitionStatus> completion
    )
  {
    var request = new CollaboEventYowapedaDistanceBonusesRequest();
    CommunicateServerOnWillAppear(request, _response =>
    {
      response = _response as CollaboEventYowapedaDistanceBonusesResponse;
      completion(GameKit.ControllerTransitionStatus.Completed);
    }, completion);
  }

  public override void onAppear()
  {
    pointBonusView.ReceiveItem = ReceiveItem;
    pointBonusView.ReceiveAllItems = ReceiveAllItems;
    pointBonusView.ReloadPage = ReloadPage;
    pointBonusView.Initialize(response.CyclingDistance, response.ReceivedBonusMap, response.Bonuses, response.Page, response.TotalPageCount, response.ReceivableBonusCount,
                              response.PageTitle, response.AssetDictionary, AppLocalization.Dictionary.DistanceSuffix);
    header.SetTitle(AppLocalization.Dictionary.CollaboEventYowapedaDistanceBonusList);
    header.SetParentTitle(response.CollaboEvent.Name);
  }

  private void ReceiveItem(PointBonusScrollViewItem item)
  {
    // Claims the bonus identified by its point value.
    var request = new CollaboEventYowapedaReceiveDistanceBonusRequest(item.PointBonus.Point);
    CommunicateServer(request, Loading.LoadingViewType.Mini, _response =>
    {
      var response = _response as CollaboEventYowapedaReceiveDistanceBonusResponse;
      // Only the tapped row is re-initialized with the new received map. The other rows keep their
      // state until a page reload, while the receive-all button count is updated right away.
      item.Initialize(response.CyclingDistance, item.PointBonus, response.ReceivedBonusMap, this.response.AssetDictionary);
      pointBonusView.UpdateReceiveAllButton(response.ReceivableBonusCount);

      // A claim can unlock a story; when one comes back, its unlock modal is shown and animated.
      if (response.UnlockedStory != null)
      {
        var layerView = PresentModalView<UnlockStoryView>(UnlockStoryView.Prefab);
        layerView.SetMainStory(response.UnlockedStory.Chapter, response.UnlockedStory, false);
        layerView.PlayAnimation();
      }
    }, () =>
           {
             ReloadPage(pointBonusView.CurrentPage);
           }, _resonse =>
           {
             ReloadPage(pointBonusView.CurrentPage);
           });
  }

  private void ReceiveAllItems(int page)
  {
    // Only the page number is sent, and the response carries no page count or title, so those are
    // taken from the first response.
    var request = new CollaboEventYowapedaReceiveAllDistanceBonusesRequest(page);
    CommunicateServer(request, Loading.LoadingViewType.Normal, _response =>
    {
      var response = _response as CollaboEventYowapedaReceiveAllDistanceBonusesResponse;
      pointBonusView.Initialize(response.CyclingDistance, response.ReceivedBonusMap, response.Bonuses, page, this.response.TotalPageCount, response.ReceivableBonusCount, this.response.PageTitle,
                                response.AssetDictionary, AppLocalization.Dictionary.DistanceSuffix);
    }, () =>
           {
             ReloadPage(pointBonusView.CurrentPage);
           }, _resonse =>
           {
             ReloadPage(pointBonusView.CurrentPage);
           });
  }

  private void ReloadPage(int page)
  {
    var request = new CollaboEventYowapedaDistanceBonusesRequest(page);
    CommunicateServer(request, _response =>
    {
      var response = _response as CollaboEventYowapedaDistanceBonusesResponse;
      pointBonusView.Initialize(response.CyclingDistance, response.ReceivedBonusMap, response.Bonuses, response.Page, response.TotalPageCount, response.ReceivableBonusCount, response.PageTitle,
                                response.AssetDictionary, AppLocalization.Dictionary.DistanceSuffix);
      // Unused assets are released after the page is rebuilt with its new asset dictionary.
      Resources.UnloadUnusedAssets();
    });
  }
}
