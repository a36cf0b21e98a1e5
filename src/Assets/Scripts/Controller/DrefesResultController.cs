/*
 * Displays the result of a finished card battle. onWillAppear reads the unit, rival and battle
 * process from the controller parameters and posts the win flag through BattleResultRequest. It
 * reports completion only after both the server reply and a preloaded background texture have
 * arrived. The reply's Drefes and Present are kept in fields that onAppear reads, so onAppear
 * relies on that completion having run first. onAppear sets up back-key navigation and shows the
 * win or lose label. It then fills each card slot in play order from TurnUserCards and
 * TurnRivalUserCards, tints the slots by each turn's outcome and opens a present notice when one
 * was returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

/// <summary>
/// 真理の扉：リザルトコントローラー
/// </summary>
public class DrefesResultController : AppPrefabController
{
    /// <summary>
    /// 結果表示用プレハブへのパス
    /// </summary>
    public static string PrefabDirPath { get { return "Prefabs/Drefes"; } }

    /// <summary>
    /// 結果表示用プレハブ名
    /// </summary>
    public static string PrefabName { get { return "DrefesResultController"; } }

    /// <summary>パラメータキー</summary>
    public class ParameterKey
    {
        /// <summary>
        /// Keys under which the caller must place the values onWillAppear reads; DrefesId is read
        /// as an int and AssetDictionary as a Dictionary&lt;string, Asset&gt;.
        /// </summary>
        public static readonly string DrefesId = "DrefesId";
        public static readonly string Unit = "Unit";
        public static readonly string RivalUser = "RivalUser";
        public static readonly string RivalUnit = "RivalUnit";
        public static readonly string BattleProcess = "BattleProcess";
        public static readonly string AssetDictionary = "AssetDictionary";
    }

    /// <summary>
    /// The per-slot lists below are indexed in onAppear for every index below
    /// UnitConstants.CardsCount, so each one needs at least that many entries.
    /// </summary>
    [SerializeField]
    private List<GameObject> turnLabelParents;
    [SerializeField]
    private List<UISprite> turnWinLabels;
    [SerializeField]
    private List<UISprite> turnLoseLabels;
    [SerializeField]
    private UISprite winLabel;
    [SerializeField]
    private UISprite loseLabel;
    [SerializeField]
    private List<UITexture> myUnitCardIcons;
    [SerializeField]
    private List<UITexture> rivalUnitCardIcons;

    /// <summary>
    /// Filled by onWillAppear from the parameters and the server response, then read by onAppear
    /// and by the two card-ordering helpers.
    /// </summary>
    private Unit unit;
    private Unit rivalUnit;
    private User rivalUser;
    private BattleProcess battleProcess;
    private Drefes drefes;
    private Present present;
    private Dictionary<string, Asset> assetDictionary;

    protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMLiveBackstage; }
    }

    public override void onWillAppear (GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        int drefesId = controllerParameter.GetValue<int>(ParameterKey.DrefesId);
        unit = controllerParameter.GetValue<Unit>(ParameterKey.Unit);
        rivalUser = controllerParameter.GetValue<User>(ParameterKey.RivalUser);
        rivalUnit = controllerParameter.GetValue<Unit>(ParameterKey.RivalUnit);
        battleProcess = controllerParameter.GetValue<BattleProcess>(ParameterKey.BattleProcess);
        assetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);

        // The win flag sent comes from battleProcess.IsWin(), and rivalUser must be set in the
        // parameters because its Id is read here.
        var request = new BattleResultRequest(drefesId, rivalUser.Id, battleProcess.IsWin());
        CommunicateServerOnWillAppear(request, response =>
        {
            //バックグラウンド用のテクスチャをあてる
            Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background28, (_asset) =>
            {
                // The texture is fetched inside the response callback, so completion fires only
                // once both the server reply and the background asset are available.
                SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());

                // The as cast yields null if the response is not a BattleResultResponse, and the
                // next line would then throw; BattleResultRequest.CreateResponse produces that
                // type.
                var battleResultResponse = response as BattleResultResponse;
                drefes = battleResultResponse.Drefes;
                present = battleResultResponse.Present;
                completion(ControllerTransitionStatus.Completed);
            });
        }, completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();
        // Two back-key handlers are registered: the first switches to the map, and the second
        // reopens the detail screen for the drefes id taken from the server response when it runs.
        Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            AppApplication.SwitchController<MapController>();
        });
        Service<BackKeyService>.SharedInstance.AddControllerType(() =>
        {
            var parameter = new ControllerParameter();
            parameter.Add(ParameterKey.DrefesId, drefes.Id);
            AppApplication.SwitchController<DrefesDetailController>(parameter);
        });
        // Both labels are driven by the same IsWin() result, so exactly one of them is active.
        winLabel.gameObject.SetActive(battleProcess.IsWin());
        loseLabel.gameObject.SetActive(!battleProcess.IsWin());
        // Both lists put played cards first in turn order, so index i lines up with TurnResults[i]
        // for every turn that happened.
        var myCards = TurnUserCards();
        var rivalCards = TurnRivalUserCards();
        for (int i = 0; i < UnitConstants.CardsCount; i++)
        {
            myUnitCardIcons[i].SetTextureFromAsset(assetDictionary, myCards[i].IconAssetCode);
            rivalUnitCardIcons[i].SetTextureFromAsset(assetDictionary, rivalCards[i].IconAssetCode);

            // For a slot with a turn result, the loser's icon is tinted half grey (0.5) and the
            // winner's stays white. Example: with results [win, lose], slot 0 dims the rival icon,
            // slot 1 dims the player's icon, and the slots from 2 up fall to the else branch.
            if (i < battleProcess.TurnResults.Count)
            {
                turnLabelParents[i].SetActive(true);
                if (battleProcess.TurnResults[i].Win)
                {
                    turnWinLabels[i].SetActive(true);

                    turnLoseLabels[i].SetActive(false);
                    rivalUnitCardIcons[i].color = new Color(0.5f, 0.5f, 0.5f);
                    myUnitCardIcons[i].color = new Color(1f, 1f, 1f);
                }
                else
                {
                    turnWinLabels[i].SetActive(false);
                    turnLoseLabels[i].SetActive(true);

                    myUnitCardIcons[i].color = new Color(0.5f, 0.5f, 0.5f);
                    rivalUnitCardIcons[i].color = new Color(1f, 1f, 1f);
                }
            }
            else
            {
                // A card that never played has no result, so both icons are dimmed and the slot's
                // turn label group is hidden.
                myUnitCardIcons[i].color = new Color(0.5f, 0.5f, 0.5f);
                rivalUnitCardIcons[i].color = new Color(0.5f, 0.5f, 0.5f);
                turnLabelParents[i].SetActive(false);
            }
        }

        // present is null when the response carried none; otherwise it is wrapped in a one-item
        // list because the notice view takes a list.
        if (present != null)
        {
            var presentList = new List<Present>() { present };
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
            var view = this.PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab,
                LayerDefine.LayerDepth.ModalLayerL1, true);
            view.Initialize(AppLocalization.Dictionary.DrefesPresentTitle, presentList, assetDictionary, true);
            view.AddOnCloseDelegate(_layer =>
            {

            });
        }
    }

    /// <summary>
    /// 動いた順にUserCardを並び替える
    /// </summary>
    /// <returns>動いた順にソートされたUserCardのリスト</returns>
    private List<UserCard> TurnUserCards()
    {
        // Played cards come first, in turn order. The rest of the unit's cards are appended only
        // when fewer than BattleConstants.MaxTurnCount turns were played, skipping any card
        // already listed (List.Contains). Example: turns played B then D, unit cards A, B, C, D, E
        // gives B, D, A, C, E.
        var userCards = new List<UserCard>();
        foreach (var turnResult in battleProcess.TurnResults)
        {
            userCards.Add(turnResult.UserCard);
        }

        if (userCards.Count < BattleConstants.MaxTurnCount)
        {
            foreach (var card in unit.UserCards)
            {
                if (!userCards.Contains(card))
                {
                    userCards.Add(card);
                }
            }
        }

        return userCards;
    }

    /// <summary>
    /// 動いた順に相手のUserCardを並び替える
    /// </summary>
    /// <returns>動いた順にソートされた相手のUserCardのリスト</returns>
    private List<UserCard> TurnRivalUserCards()
    {
        // Same ordering as TurnUserCards, but built from each turn's RivalUserCard and from
        // rivalUnit.
        var userCards = new List<UserCard>();
        foreach (var turnResult in battleProcess.TurnResults)
        {
            userCards.Add(turnResult.RivalUserCard);
        }

        if (userCards.Count < BattleConstants.MaxTurnCount)
        {
            foreach (var card in rivalUnit.UserCards)
            {
                if (!userCards.Contains(card))
                {
                    userCards.Add(card);
                }
            }
        }

        return userCards;
    }

    /// <summary>
    /// 「OK」ボタンをタップしたときのリアクション
    /// </summary>
    public void OnClickOkButton()
    {
        // OK runs the same path as the back action.
        OnClickBack();
    }

    /// <summary>
    /// 「スキル閲覧」ボタンをタップしたときのリアクション
    /// </summary>
    public void OnClickDetailButton()
    {

    }
}
