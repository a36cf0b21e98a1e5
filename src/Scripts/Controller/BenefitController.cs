/*
 * Drives the benefit menu screen. Before the screen appears, it fetches the campaign list from the
 * server, stores it, loads a preloaded background texture, and only then reports the transition
 * complete. When the screen appears, it builds one scroll item per stored benefit. Tapping an item
 * opens a text input modal; the entered code is sent with that benefit's id, and on success the
 * modal closes and a dialog reports the present-box message.
 */
using System;
using GameKit;
using System.Collections.Generic;
using UnityEngine;

public class BenefitController : AppPrefabController
{
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Menu";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "BenefitController";
        }
    }

    [SerializeField] private GKUIScrollView scrollView;

    private List<Benefit> benefits;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var request = new BenefitListRequest();

        CommunicateServerOnWillAppear(request, (_response) =>
        {
            var response = _response as BenefitListResponse;
            benefits = response.Benefits;

            // The transition completes inside the asset callback, so the screen waits for both the
            // server reply and the background texture.
            Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background18, (_asset) =>
            {
                SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
                completion(ControllerTransitionStatus.Completed);
            });
        }, completion);
    }

    public override void onAppear()
    {
        SetUpScrollView();
    }

    /// <summary>
    /// Reads benefits filled by onWillAppear, so it must run after that server call has succeeded.
    /// </summary>
    public void SetUpScrollView()
    {
        var scrollViewItems = new List<ScrollViewItem>();
        foreach (var benefit in benefits)
        {
            scrollViewItems.Add(CreateScrollViewItem(benefit));
        }

        scrollView.Initialize(scrollViewItems);
    }

    private ScrollViewItem CreateScrollViewItem(Benefit benefit)
    {
        var prefab = scrollView.ScrollViewItemPrefab;
        var item = GameObjectUtil.CreateGameObject(prefab, gameObject);

        var itemViewModel = item.GetComponent<BenefitViewModel>();
        itemViewModel.BindEntityToView(benefit);

        var component = item.GetComponent<ButtonScrollViewItem>();
        component.onClick = (_item) =>
        {
            var tapped = _item.GetComponent<BenefitViewModel>().Entity;

            var inputStringView = PresentModalView<InputStringView>(InputStringView.Prefab);
            // The modal stays open while the request runs and is closed only in the success
            // callback.
            inputStringView.Initialize(string.Empty, (_value) =>
            {
                var request = new BenefitReceiveRequest(tapped.Id, _value);

                CommunicateServer(request, (_response) =>
                {
                    inputStringView.Close();

                    var response = _response as BenefitReceiveResponse;
                    var present = response.UserPresent;

                    ShowDialogView(AppLocalization.Dictionary.SendPresentBoxMessage);
                });
            });
        };

        return component;
    }
}
