/*
 * Shows the top screen of a collaboration event. onWillAppear fetches the event data without
 * parameters and stores the response, and onAppear builds the view from it. The view sets the
 * background, title, character button visibility and, when an end date is present, the period
 * label. It then fills the scroll view with one banner item per banner, and each banner's tap
 * action is chosen from its fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class SpecialAdamTopController : AppPrefabController
{
    [SerializeField]
    Header header;

    [SerializeField]
    ListScrollView scrollView;
    [SerializeField]
    SpecialAdamCampaignBannerScrollViewItem scrollViewItemPrefab;
    [SerializeField]
    UIButton characterButton;
    [SerializeField]
    UILabel periodLabel;
    CollaboEventAdamTopResponse response;

    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Special";
        }
    }
    
    public static string PrefabName
    {
        get
        {
            return "SpecialAdamTopController";
        }
    }
    
    protected override string BGMAssetCode
    {
        get
        {
            return PreloadAssetCodes.BGMMain;
        }
    }
    
    public override void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
    {
        var request = new CollaboEventAdamTopRequest();
        CommunicateServerOnWillAppear(request, delegate(ServerResponse _response) {
            response = _response as CollaboEventAdamTopResponse;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }
    
    public override void onAppear()
    {
        UpdateView();
    }

    /// <summary>
    /// A non-empty BgmAssetCode is played from the response's asset dictionary through
    /// CommonAudioPlayer. A null or empty code falls back to the base class BGM.
    /// </summary>
    public override void PlayBGM() {
		if (String.IsNullOrEmpty(response.BgmAssetCode)) {
			base.PlayBGM();
		} else {
			Dictionary<string, Asset> assetDictionary = response.AssetDictionary;
            CommonAudioPlayer.PlayBGM(response.BgmAssetCode, 1f, true, assetDictionary);
		}
	}

    private void UpdateView()
    {
        UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.BackgroundAssetCode);
        header.SetTitle(response.Title);
        UIUtil.TrySetActive(characterButton, response.CharacterButtonAvailable);
        UIUtil.TrySetActive(periodLabel, false);
        // default(DateTime) stands for no end date, in which case the label stays hidden.
        // Otherwise the end date and time are formatted into the localized end-date text.
        if (response.CampaignEndedAt != default(DateTime)) {
            UIUtil.TrySetText(periodLabel, string.Format(AppLocalization.Dictionary.EventEndDateFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(response.CampaignEndedAt), TextUtil.DateTimeFormatHHmmZeroFill(response.CampaignEndedAt)));
            UIUtil.TrySetActive(periodLabel, true);
        }
        SetUpScrollView();
    }
    
    void SetUpScrollView()
    {
        var newList = new List<UIWidget>();
        // Items are created in the response's banner order, and the scroll view receives them in
        // that order.
        foreach (var banner in response.Banners) {
            UIWidget newWidget = CreateScrollViewItem(banner);
            newList.Add(newWidget);
        }
        scrollView.Initialize(newList);
    }
    
    UIWidget CreateScrollViewItem(CollaboEventAdamTopResponse.Banner banner)
    {
        // Each item is instantiated as a child of the scroll view's game object.
        var itemObject = GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, scrollView.gameObject);
        var item = itemObject.GetComponent<SpecialAdamCampaignBannerScrollViewItem>();
        item.Initialize(banner, response.AssetDictionary, delegate() {
            // Tap priority: a non-empty Url opens externally; otherwise a nonzero SpecialListId
            // opens the special story list; otherwise a non-empty Message is shown in a dialog. A
            // banner with none of these does nothing.
            if (!String.IsNullOrEmpty(banner.Url)) {
                Application.OpenURL(banner.Url);
            } else if (banner.SpecialListId != 0) {
                var param = CreateControllerParameterAddedReturnAction();
                param[SpecialStoryListController.ParameterKey.SpecialListId] = banner.SpecialListId;
                AppApplication.SwitchController<SpecialStoryListController>(param);
            } else if (!String.IsNullOrEmpty(banner.Message)) {
                ShowDialogView(banner.Message);
            }
            return;
        });
        return itemObject.GetComponent<UIWidget>();
    }
    
    public void OnClickCharacters()
    {
        var param = CreateControllerParameterAddedReturnAction();
        var character = new Character();
        // The character list receives a Character whose only set field is YearTypeId, here 7.
        character.YearTypeId = 7;
        param.Add(CharacterListController.ParameterKey.Character, character);
        AppApplication.SwitchController<CharacterListOtherSchoolController>(param);
    }
}
