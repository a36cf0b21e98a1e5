/*
 * News list screen. Initialize only stores a deferred setup that runs when the show tween ends; it
 * creates one item per Info from the scroll view's item prefab and hands the items to the scroll
 * view. Tapping an item opens a NewsDetailView modal. Under a MyPageController, the tap also sends
 * an InfoDetailRequest and turns the info button state off.
 */
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class NewsListView : TweenView
{
  #region Embedded class

  #endregion

  #region Serialize variables

  [SerializeField]
  private GKUIScrollView newsListScrollView;

  #endregion

  #region Property variables

  public static GameObject Prefab
  {
    get { return Resources.Load<GameObject>("Prefabs/MyPage/NewsListView"); }
  }
  #endregion

  // -------------------------------------------- Events

  #region Protected / Public methods

  public void Initialize(List<Info> infos)
  {
    // Assigning replaces any earlier deferred setup, and until the tween finishes the list stays
    // empty.
    this.OnFinishShowTween = () =>
    {
      SetupNewsListScrollView(infos);
    };
  }

  #endregion

  #region Protected / private methods

  private void SetupNewsListScrollView(List<Info> infos)
  {
    List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem>();
    foreach (var info in infos)
    {
      scrollViewItems.Add(CreateListItem(info));
    }

    newsListScrollView.Initialize(scrollViewItems, 10);
  }

  private ButtonScrollViewItem CreateListItem(Info info)
  {
    var prefab = newsListScrollView.ScrollViewItemPrefab;
    var go = GameObjectUtil.CreateGameObject(prefab, this.gameObject);

    var infoViewModel = ComponentUtil.GetComponent<InfoViewModel>(go);
    infoViewModel.Info = info;

    var BI = go.GetComponent<ButtonScrollViewItem>();
    // Reads the Info back from the tapped item's InfoViewModel, so the detail shows whatever that
    // view model currently holds.
    BI.onClick = (scrollViewItem) =>
    {
      var info2 = scrollViewItem.GetComponent<InfoViewModel>().Info;
      var view = this.ParentController().PresentModalView<NewsDetailView>(NewsDetailView.Prefab, LayerDefine.LayerDepth.ModalLayerL2, true, true);
      view.Initialize(info2);

      // Under any other controller the detail still opens, but no request is sent and the button
      // state is left alone.
      var controller = ((IController)this.ParentController()) as MyPageController;
      if (controller != null)
      {
        controller.CommunicateServer(new InfoDetailRequest(info2.Id), Loading.LoadingViewType.Mini, (ServerResponse response) =>
        {
        });

        controller.SetInfoButtonState(false);
      }
    };

    return BI;
  }

  #endregion

}
